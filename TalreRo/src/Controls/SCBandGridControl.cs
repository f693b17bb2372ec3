/*
 * A banded-header grid control that builds a DevExpress BandedGridView on construction and stops
 * the user from dragging its bands. It stores a reference to a hosting form and a position and
 * size held as doubles. On disposal it detaches the data source, clears the view's columns and
 * bands, and releases its data tables before the base class runs its own disposal.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Drawing;
using TalreRo.SpecialCommon;
using System.Collections.Generic;
using TalreRo.SpecialEntity;
using TalreRo.SpecialAttribute;
using CyriTo.Interface;
using TalreRo.BaseControls;

namespace TalreRo.Controls
{
    /// <summary>
    /// 扩展的带成组表头的GridControl
    /// </summary>
    [Block,SC,GridColumns]
    public class SCBandGridControl : IGridControl, SpecialEntity.Interface.IPosition
    {
        private IContainer components;

        /// <summary>
        /// Raw position and size values behind the XmlX, XmlY, XmlWidth and XmlHeight properties,
        /// stored without validation or conversion.
        /// </summary>
        private double _xmlX;
        private double _xmlY;
        private double _xmlWidth;
        private double _xmlHeight;
        private int _visibleIndex;

        private TalreRo.BaseControls.IForm _mainControl;


        /// <summary>
        /// The steps run inside one try block, so an exception in any step is logged and the later
        /// steps, including base.Dispose, do not run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_mGridView != null)
                {
                    // The data source is detached first, so the view is no longer bound to rows
                    // when its columns and bands are removed.
                    DataSource = null;
                    _mGridView.Columns.Clear();
                    (_mGridView as DevExpress.XtraGrid.Views.BandedGrid.BandedGridView).Bands.Clear();
                    _mGridView.Dispose();
                }
                if (this.SourceDataTable != null)
                {
                    CommonService.DisposeDataTable(this.SourceDataTable);
                    this.SourceDataTable = null;
                }
                if (this.PagingData != null && this.PagingData.ResultData != null)
                {
                    this.PagingData.ResultData.Clear();
                    this.PagingData.ResultData.Dispose();
                }
                if (FundRemoteDataTable != null)
                {
                    CommonService.DisposeDataTable(FundRemoteDataTable);
                }
                // Empties the band list; the GridBand objects themselves are not disposed here.
                _gridBandList.Clear();
                this.MainView = null; //Explicitly set MainView to null to clear references to the view.
                if (_mGridView != null)
                {                
               //释放外观                          
               _mGridView.Appearance.Dispose();
                }
                // The designer container is released only on an explicit Dispose call, not from a
                // finalizer path.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
                            
            }
            catch (System.Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            
        }
        public TalreRo.BaseControls.IForm MainControl
        {
            get { return _mainControl; }
            set { _mainControl = value; }
        }

        #endregion

        /// <summary>
        /// Holds GridBand objects for this control; Dispose empties it.
        /// </summary>
        private readonly List<GridBand> _gridBandList = new List<GridBand>();
        public SCBandGridControl()
        {

            InitializeComponent();
            // The view must exist before InitGridView runs, and the cast to BandedGridView on the
            // next line relies on this concrete type.
            _mGridView =new BandedGridView();       
            InitGridView();
            //禁用表格多表头拖动
            (_mGridView as DevExpress.XtraGrid.Views.BandedGrid.BandedGridView).OptionsCustomization.AllowBandMoving = false;
            
        }

        /// <summary>
        /// Draws text at (x, y) with the control's Font, creating a new SolidBrush on every call.
        /// </summary>
        public void DrawString(Graphics g, Color starColor, float x, float y, string text)
        {
            g.DrawString(text, this.Font, new SolidBrush(starColor), new PointF(x, y));
        }
        /// <summary>
        /// Plain stored value with no range check; the other XML position and size properties work
        /// the same way.
        /// </summary>
        public double XmlX
        {
            get { return _xmlX; }
            set { _xmlX = value; }
        }

        public double XmlY
        {
            get { return _xmlY; }
            set { _xmlY = value; }
        }

        public double XmlWidth
        {
            get { return _xmlWidth; }
            set { _xmlWidth = value; }
        }

        public double XmlHeight
        {
            get { return _xmlHeight; }
            set { _xmlHeight = value; }
        }
    }
}
