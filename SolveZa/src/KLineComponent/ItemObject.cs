/*
 * Pairs a display text with a KLINEPERIOD value; ToString returns the text, so anything that shows
 * the object by its string form shows the text while the period stays available through Value.
 */
using LorreNor;

namespace SolveZa.KLineComponent
{
    public class ItemObject
    {
        private string _text;
        private KLINEPERIOD _value;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public KLINEPERIOD Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public ItemObject(string text, KLINEPERIOD value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
