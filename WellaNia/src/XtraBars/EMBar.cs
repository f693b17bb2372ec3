/*
 * Subclasses the DevExpress Bar so a toolbar can appear in the toolbox and also be treated as an
 * IEMComponenet. Each constructor passes its arguments unchanged to the Bar constructor with the
 * same parameter list, so all docking, layout, color and indent behaviour comes from the base
 * class. The class adds only the EMName string and two interface members that leave the bar as it
 * is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraBars;
using LanraVel;

namespace WellaNia.XtraBars {
    /// <summary>
    /// Bar类扩展
    /// </summary>
    [Description("EMBar")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    public class EMBar : Bar, IEMComponenet {

        /// <summary>
        /// Holds the EMName value; it is null until assigned, and nothing checks what is stored.
        /// </summary>
        private String iEMName;

        /// <summary>
        /// Creates a bar without passing a BarManager, leaving every setting to the base class
        /// defaults.
        /// </summary>
        public EMBar()
        {
        }

        public EMBar(BarManager manager)
            : base(manager)
        {
        }

        /// <summary>
        /// The name argument goes to Bar's own constructor and is separate from EMName, which this
        /// constructor leaves null.
        /// </summary>
        public EMBar(BarManager manager, string name)
            : base(manager, name)
        {
        }

        public EMBar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo)
            : base(manager, name, barDockStyle, barOption, floatRect, linksInfo)
        {
        }

        public EMBar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset)
            : base(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset)
        {
        }

        public EMBar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle)
            : base(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle)
        {
        }

        public EMBar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor)
            : base(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle, backColor)
        {
        }

        public EMBar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor, Image backImage)
            : base(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle, backColor, backImage)
        {
        }

        /// <summary>
        /// This overload takes a background color and item indents but no background image; the
        /// next one takes all three.
        /// </summary>
        public EMBar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor, int barItemHorzindent, int barItemvertindent)
            : base(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle, backColor, barItemHorzindent, barItemvertindent)
        {
        }

        public EMBar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor, Image backImage, int barItemHorzindent, int barItemvertindent)
            : base(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle, backColor, backImage, barItemHorzindent, barItemvertindent)
        {
        }

        /// <summary>
        /// As an explicit implementation it is reachable only through an IEMComponenet reference,
        /// and its empty body leaves the bar unchanged for any view.
        /// </summary>
        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(String url)
        {
            // Returns null for every url, so callers get no behavior object back from a bar.
            return null;
        }

        public string EMName
        {
            get { return iEMName; }
            set { iEMName = value; }
        }
    }
}
