/*
 * Hosts one MultiStockListContainer, registering it in the base ControlBases list and forwarding
 * sector choice, keyboard input, sizing and activation to it. The control keeps its own copy of
 * the sort field and mode so that a block-service update for the shown sector can re-apply that
 * sector with the same ordering. Activation hooks the Cm receive handler, then requests and
 * subscribes data; deactivation unhooks it and cancels the subscription. The block-service handler
 * is attached in the constructor and removed in Dispose.
 */
namespace SolveZa.Controls
{
    using LanraVel;
    using LorreNor;
    using SolveZa.Base;
    using SolveZa.CommonControls;
    using DalsaVexDataIO;
    using DalsaVexDataCore;
    using EmQTCP;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CtrlMultiStockList : CtrlCommon
    {
        private IContainer components;
        private MultiStockListContainer _multiStockListContainer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (this._multiStockListContainer != null)
            {
                this._multiStockListContainer.Dispose();
            }
            // Removing the handler attached in the constructor stops the block service from
            // holding a reference to this control through its event.
            this._blockService.OnBlockElementUpdated -= new BlockElementUpdateEventHandle(this.OnCustomBlockElementUpdated);
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        public string SectorID
        {
            get => 
                this._multiStockListContainer.SectorID;
            set
            {
                this._multiStockListContainer.SectorID = value;
            }
        }

        public FieldIndex SortFieldIndex =>
            this._multiStockListContainer.SortFieldIndex;

        public SortMode SortMode =>
            this._multiStockListContainer.SortMode;

        public CtrlMultiStockList()
        {
            this._multiStockListContainer = new MultiStockListContainer();
            this._multiStockListContainer.ParentControl = this;
            base.ControlBases.Add(this._multiStockListContainer);
            this._blockService.OnBlockElementUpdated += new BlockElementUpdateEventHandle(this.OnCustomBlockElementUpdated);
        }

        public void SetSector(string sectorid, FieldIndex sortFieldIndex, SortMode sortMode, bool invalidate)
        {
            // Reloading happens only if the sector, sort field or sort mode differs, so repeating
            // the same triple does nothing; for example, changing only Asc to Desc on the same
            // sector still reloads.
            if (((sectorid != this.SectorID) || (this._sortFieldIndex != sortFieldIndex)) || (this._sortMode != sortMode))
            {
                this._sortFieldIndex = sortFieldIndex;
                this._sortMode = sortMode;
                this._multiStockListContainer.SetSector(sectorid, sortFieldIndex, sortMode);
                // An inactive control skips the request here and fetches its data through OnActive
                // when it becomes active.
                if (base.Active)
                {
                    base.RequestAll();
                }
            }
        }

        protected override void OnActive()
        {
            this._multiStockListContainer.SetActive();
            Cm.DoCMReceiveData += new EventHandler<CMRecvDataEventArgs>(this.Cm_DoCMReceiveData);
            base.RequestData();
            base.SubscribeData();
        }

        protected override void OnDeactive()
        {
            this._multiStockListContainer.SetDeactive();
            Cm.DoCMReceiveData -= new EventHandler<CMRecvDataEventArgs>(this.Cm_DoCMReceiveData);
            base.CancelSubscribeData();
        }

        public void SetInputCode(int code)
        {
            this._multiStockListContainer.SetInputCode(code);
        }

        public override bool DoCtrlCommonOnKeyDown(KeyEventArgs e)
        {
            if (this._multiStockListContainer.DoCtrlCommon_OnKeyDown(e))
            {
                return true;
            }
            return false;
        }

        public override bool DoCtrlCommonOnKeyUp(KeyEventArgs e)
        {
            return (this._multiStockListContainer.DoCtrlCommon_OnKeyUp(e) || false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Rectangle clientRectangle = base.ClientRectangle;
            // A zero width or height, as when the window is minimized, leaves the container with
            // its last non-empty rectangle.
            if (((clientRectangle.Width != 0) && (base.ClientRectangle.Height != 0)) && (this._multiStockListContainer != null))
            {
                this._multiStockListContainer.ClientRectangle = base.ClientRectangle;
            }
        }

        protected override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Updates for other blocks are ignored, and a matching block is reloaded with the
            // stored sort rather than the container's own.
            if (this.SectorID == blockId)
            {
                this._multiStockListContainer.SetSector(blockId, this._sortFieldIndex, this._sortMode);
            }
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        /// <summary>
        /// These defaults, speed descending, apply until SetSector first changes them and also
        /// drive block-update reloads.
        /// </summary>
        private FieldIndex _sortFieldIndex = FieldIndex.STOCK_SPEED;
        private SortMode _sortMode = SortMode.Desc;
    }
}
