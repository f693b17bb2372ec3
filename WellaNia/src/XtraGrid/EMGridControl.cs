/*
 * Extends the DevExpress GridControl with an EMName string, empty IEMComponenet members and its
 * own creation of the embedded navigator. The navigator is built on the first read of
 * EmbeddedNavigator, which calls CreateEmbeddedNavigator, caches the result and adds it to the
 * grid's child controls. DoubleBufferOpen sets the double-buffering styles and then pushes them to
 * the live window.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.XtraGrid;
using System.Windows.Forms;
using LanraVel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace WellaNia.XtraGrid
{
    [Description("GridControl")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.Data")]
    public class EMGridControl : GridControl, IEMComponenet
    {
        /// <summary>
        /// Holds the lazily created navigator. It stays null until EmbeddedNavigator is first read
        /// and never changes afterwards.
        /// </summary>
        private ControlNavigator embeddedNavigator;
        #region IEMComponenet 成员

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }
        private string emName;

        public string EMName
        {
            get { return emName; }
            set { emName = value; }
        }
        #endregion
        public EMGridControl()
            : base()
        {
        
        }

        public override DevExpress.XtraEditors.ControlNavigator EmbeddedNavigator
        {
            get
            {
                // Creating the navigator only while the field is null means every later read
                // returns the same instance, and Controls never receives a second navigator.
                if (embeddedNavigator == null)
                {
                    embeddedNavigator = CreateEmbeddedNavigator();
                    // Adding the navigator to Controls makes it a child of the grid, so it is
                    // parented to and disposed with the grid.
                    Controls.Add(embeddedNavigator);
                }
                return embeddedNavigator;
            }
        }
        protected override ControlNavigator CreateEmbeddedNavigator()
        {
            // The navigator is bound to this grid. Its SizeChanged event goes to
            // OnEmbeddedNavigator_SizeChanged, which this class inherits from the grid base rather
            // than declaring itself.
            GridControlNavigator navigator = new GridControlNavigator(this);
            navigator.SizeChanged += new EventHandler(OnEmbeddedNavigator_SizeChanged);
            return navigator;
        }
        public void DoubleBufferOpen()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            // UpdateStyles reapplies the changed style bits to the existing window, so they take
            // effect without recreating the handle.
            UpdateStyles();
        }
    }
}
