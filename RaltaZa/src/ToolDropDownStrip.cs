/*
 * Wraps an RSSAlternativeButton as a ToolStrip item. The constructor creates the hosted button,
 * RSSButton exposes it with its own type, and focus changes repaint the item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaZa
{
    public class ToolDropDownStrip : ToolStripControlHost
    {
        private IContainer components;

        #region Constructor
        public ToolDropDownStrip() : base(new RSSAlternativeButton())
        {
            InitializeComponent();
            // mono's ToolStripControlHost does not raise Click for a click on the hosted control
            if (Type.GetType("Mono.Runtime") != null) Control.Click += delegate(object sender, EventArgs e) { OnClick(e); };
        }
        #endregion

        #region Properties
        // Gets the control associated with the ToolStripControlHost.
        public RSSAlternativeButton RSSButton
        {
            // Control is the button passed to the base constructor, so the as cast returns that
            // button.
            get { return Control as RSSAlternativeButton; }
        }
        #endregion

        #region Event Handlers
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Repaints so the item's appearance follows the focus change; OnGotFocus below does
            // the same.
            this.Invalidate();
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }
        #endregion

        #region IDispose Members
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
