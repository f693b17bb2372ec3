/*
 * Hosts one news list with stock name and info type, title and date-time columns, and passes a
 * stock code or block ID plus info type filters to it. The constructor makes this control the
 * list's parent and registers it as the current control base. Resizes copy the client area to the
 * list, and custom-block notifications re-resolve or rebind the stored block ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.Controls
{
    public class CtrlNewsListView : SolveZa.Base.CtrlCommon
    {
        private IContainer components;
        /// <summary>
        /// Empty means no block has been set; both block-update handlers then do nothing.
        /// </summary>
        private string _BlockID = string.Empty;

        SolveZa.NewsReport.NewsListMoreViewContainer _NewsListMoreViewContainer = null;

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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        public CtrlNewsListView()
        {
            InitializeComponent();
            _NewsListMoreViewContainer = new NewsReport.NewsListMoreViewContainer(SolveZa.NewsReport.NewsListColumn.StockNameWithInfoType, SolveZa.NewsReport.NewsListColumn.Title, SolveZa.NewsReport.NewsListColumn.DateTime);
            _NewsListMoreViewContainer.ParentControl = this;
            ControlBases.Add(this._NewsListMoreViewContainer);
            this.CurrentControlBase = _NewsListMoreViewContainer;
        }

        /// <summary>
        /// _BlockID is not cleared here, so block-update events still act on any block set earlier.
        /// </summary>
        public void SetCode(int code, List<LorreNor.InfoMineOrg> infoMineTyps)
        {
            _NewsListMoreViewContainer.SetCode(code,false);
            _NewsListMoreViewContainer.InfoMineTypes = infoMineTyps;
        }

        public void SetBlockID(string blockID, List<LorreNor.InfoMineOrg> infoMineTyps)
        {
            _BlockID = blockID;
            // The second argument tells the list whether the ID is a customer block.
            _NewsListMoreViewContainer.SetBlockID(_BlockID, DalsaVexDataCore.DataCenterCore.IsCustomerBlock(_BlockID),true);
            _NewsListMoreViewContainer.InfoMineTypes = infoMineTyps;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            // A zero-sized client area or missing list returns early and also skips
            // base.OnSizeChanged, so SizeChanged is not raised.
            if (rect.Width == 0 || this.ClientRectangle.Height == 0 || _NewsListMoreViewContainer == null)
                return;
            _NewsListMoreViewContainer.ClientRectangle = this.ClientRectangle;
            base.OnSizeChanged(e);
        }

        protected override void OnCustomBlockUpdated()
        {
            if (!String.IsNullOrEmpty(_BlockID) && DalsaVexDataCore.DataCenterCore.IsCustomerBlock(_BlockID))
            {
                string newID = Dc.CheckCustomerBlockID(_BlockID);
                // An empty or unchanged result keeps the current ID; only a new non-empty ID is
                // stored and rebound.
                if (!string.IsNullOrEmpty(newID) && !String.Equals(_BlockID, newID))
                {
                    _BlockID = newID;
                    _NewsListMoreViewContainer.SetBlockID(_BlockID, false, Active);
                }
            }
            base.OnCustomBlockUpdated();
        }

        protected override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Element changes in other blocks are ignored; only the shown block is rebound.
            if (!String.IsNullOrEmpty(_BlockID) && _BlockID == blockId)
            {
                _NewsListMoreViewContainer.SetBlockID(_BlockID, true, Active);
            }
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }
    }
}
