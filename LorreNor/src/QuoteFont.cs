/*
 * Groups the fonts and measured text sizes for one named font plan, so drawing code can pick them
 * up from a single object. The only behaviour is the constructor, which records the plan name.
 * Every Font field starts as null and every SizeF field starts at zero width and height until some
 * other code assigns it, so anything reading a member has to run after that assignment.
 */
using System.Drawing;

namespace LorreNor
{
    public class QuoteFont
    {
        #region Members and Accessors

        private string _fontPlan;
        /// <summary>
        /// Plain pass-through to the plan name given to the constructor; nothing in this class
        /// reacts when it changes.
        /// </summary>
        public string FontPlan
        {
            get { return _fontPlan; }
            set { _fontPlan = value; }
        }

        /// <summary>
        /// Public fields, one per point size given in the name; the names with a trailing B or U
        /// are further entries at the same size.
        /// </summary>
        public Font Font7;
        public Font Font7B;
        public Font Font8;
        public Font Font8B;
        public Font Font9;
        public Font Font9B;
        public Font Font10;
        public Font Font10B;
        public Font Font10U;
        public Font Font11;
        public Font Font11B;
        public Font Font12;
        public Font Font12U;
        public Font Font12B;
        public Font Font14;        
        public Font Font16;
        public Font Font16B;
        public Font Font18;
        public Font Font20;
        public Font Font22;
        public Font Font24;
        /// <summary>
        /// A second set of fonts at sizes 13 through 32, each with a B entry; like the others they
        /// are null until assigned.
        /// </summary>
        public Font YhFont13;
        public Font YhFont13B;
        public Font YhFont14;
        public Font YhFont14B;
        public Font YhFont15;
        public Font YhFont15B;
        public Font YhFont16;
        public Font YhFont16B;
        public Font YhFont17;
        public Font YhFont17B;
        public Font YhFont18;
        public Font YhFont18B;
        public Font YhFont19;
        public Font YhFont19B;
        public Font YhFont20;
        public Font YhFont20B;
        public Font YhFont21;
        public Font YhFont21B;
        public Font YhFont22;
        public Font YhFont22B;
        public Font YhFont23;
        public Font YhFont23B;
        public Font YhFont24;
        public Font YhFont24B;
        public Font YhFont25;
        public Font YhFont25B;
        public Font YhFont26;
        public Font YhFont26B;
        public Font YhFont27;
        public Font YhFont27B;
        public Font YhFont28;
        public Font YhFont28B;
        public Font YhFont29;
        public Font YhFont29B;
        public Font YhFont30;
        public Font YhFont30B;
        public Font YhFont31;
        public Font YhFont31B;
        public Font YhFont32;
        public Font YhFont32B;

        /// <summary>
        /// Arial-named set covering a smaller range of sizes than the groups above.
        /// </summary>
        public Font FontArial7;
        public Font FontArial7B;
        public Font FontArial8;
        public Font FontArial8B;
        public Font FontArial9;
        public Font FontArial9B;
        public Font FontArial10;
        public Font FontArial10B;
        public Font FontArial11;
        public Font FontArial11B;
        public Font FontArial12;
        public Font FontArial12B;
        public Font FontArial16;
        public Font FontArial16B;
        public Font FontArial18;
        public Font FontArial20;

        /// <summary>
        /// Measured sizes paired with the fonts by the number in their names, in Char and Chs
        /// forms; as structs they default to a zero-sized SizeF.
        /// </summary>
        public SizeF SzCharFont7;
        public SizeF SzChsFont7;
        public SizeF SzCharFont7B;
        public SizeF SzChsFont7B;
        public SizeF SzCharFont8;
        public SizeF SzChsFont8;
        public SizeF SzCharFont8B;
        public SizeF SzChsFont8B;
        public SizeF SzCharFont9;
        public SizeF SzChsFont9;
        public SizeF SzCharFont9B;
        public SizeF SzChsFont9B;
        public SizeF SzCharFont10;
        public SizeF SzChsFont10;
        public SizeF SzCharFont10B;
        public SizeF SzChsFont10B;
        public SizeF SzCharFont11;
        public SizeF SzChsFont11;
        public SizeF SzCharFont11B;
        public SizeF SzChsFont11B;
        public SizeF SzChsFont12;
        public SizeF SzChsFont12B;
        public SizeF SzCharFont12;
        public SizeF SzCharFont12B;
        public SizeF SzCharFont16;
        public SizeF SzChsFont16;
        public SizeF SzCharFont16B;
        public SizeF SzChsFont16B;
        public SizeF SzCharFont18;
        public SizeF SzChsFont18;
        public SizeF SzCharFont20;
        public SizeF SzChsFont20;

        #endregion

        #region Constructors

        /// <summary>
        /// Only the plan name is stored here, and no font or size is created.
        /// </summary>
        public QuoteFont(string fontPlan)
        {
            FontPlan = fontPlan;
        }



        #endregion
    }
}
