/*
 * Shows two grids, one docked at the top and one filling the rest, both configured from a single
 * TabGrid. SetGridState copies the same settings into both. The only differences are the column
 * captions, where "a/b" captions give the top grid "a" and the lower grid "b", and a suffixed
 * statistics name for the lower grid. Filters received through IRecFilter are forwarded to both
 * grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using TalreRo.BaseControls;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.Controls
{
    public class SCTwoGridSControl : XtraUserControl, IRecFilter
    {
        public SCTwoGridSControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// grid1 is the top-docked grid and grid2 the filling one; callers see them only as
        /// IGridControl.
        /// </summary>
        public IGridControl GridControlTop
        {
            get { return grid1; }
        }

        public IGridControl GridControlFill
        {
            get { return grid2; }
        }

        /// <summary>
        /// value must not be null. A null form leaves each grid's MainForm as it was.
        /// </summary>
        public void SetGridState(TabGrid value, IForm form)
        {
            if (form != null)
            {
                grid2.MainForm = form;
            }

            if (form != null)
            {
                grid1.MainForm = form;
            }

            grid1.DataSourceName = value.DataSourceName;
            grid1.GridColumns = GetGridGridColumns(value.GridColumns,0);
            grid1.FilterRespond = value.FilterRespond;
            grid1.NativeRespond = value.NativeRespond;
            grid1.NeedToGroup = value.NeedToGroup;
            grid1.BlnOverCaption = value.BlnOverCaption;

            grid1.NeedToSendNativeMsg = value.NeedToSendNativeMsg;
            grid1.NeedToInitSendNativeMsg = value.NeedToInitSendNativeMsg;
            grid1.NeedToSendStatic = value.NeedToSendStatic;
            grid1.NeedToSendTable = value.NeedToSendTable;
            grid1.Block = value.Block;
            grid1.BlockColumnName = value.BlockColumnName;
            grid1.BlnRemoteFilterBlock = value.BlnRemoteFilterBlock;//过滤列块号范围外的数据
            grid1.BlnRemoteFilterForComp = value.BlnRemoteFilterForComp;//筛选列块号

            if (form != null)
            {
                grid1.MainForm = form;
            }

            grid1.StatisticsEngName = value.StatisticsEngName;
            grid1.ColumnsAsc = value.ColumnsAsc;

            grid2.DataSourceName = value.DataSourceName;
            grid2.GridColumns = GetGridGridColumns(value.GridColumns, 1);
            grid2.FilterRespond = value.FilterRespond;
            grid2.NativeRespond = value.NativeRespond;
            grid2.NeedToGroup = value.NeedToGroup;
            grid2.BlnOverCaption = value.BlnOverCaption;

            grid2.NeedToSendNativeMsg = value.NeedToSendNativeMsg;
            grid2.NeedToInitSendNativeMsg = value.NeedToInitSendNativeMsg;
            grid2.NeedToSendStatic = value.NeedToSendStatic;
            grid2.NeedToSendTable = value.NeedToSendTable;
            grid2.Block = value.Block;
            grid2.BlockColumnName = value.BlockColumnName;
            grid2.BlnRemoteFilterBlock = value.BlnRemoteFilterBlock;//过滤列块号范围外的数据
            grid2.BlnRemoteFilterForComp = value.BlnRemoteFilterForComp;//筛选列块号

            // The lower grid gets "1" appended to the statistics name, so "Stat" becomes "Stat1"
            // and differs from the top grid's name.
            grid2.StatisticsEngName = string.Format("{0}1", value.StatisticsEngName);
            grid2.ColumnsAsc = value.ColumnsAsc;
        }

        public GridColumn[] GetGridGridColumns(GridColumn[] columns ,int pos)
        {
            // Captions are rewritten on the list that CommonService.Clone returns, and the array
            // built from that list is returned.
            List<GridColumn> cs = CommonService.Clone(columns);
            char[] sper = "/".ToCharArray();
            foreach (GridColumn c in cs)
            {
                // Caption must not be null. Only a caption that splits into exactly two non-empty
                // parts changes: "Buy/Sell" gives "Buy" for pos 0 and "Sell" for pos 1, while
                // "Price", "/Sell" and "A/B/C" stay as they are.
                var s = c.Caption.Split(sper, System.StringSplitOptions.RemoveEmptyEntries);
                if (s.Length == 2)
                {
                    c.Caption = s[pos];
                }
            }
            return cs.ToArray();
        }
        public object ReceiveFilter(object obj)
        {
            // Forwards the filter with isFirst set to false.
            return ReceiveFilter(obj, false);
        }
        public object ReceiveFilter(object obj, bool isFirst)
        {
            // The same filter object goes to the top grid first, then to the lower one. Their
            // results are ignored, and null is always returned.
            grid1.ReceiveFilter(obj, isFirst);
            grid2.ReceiveFilter(obj, isFirst);
            return null;
        }

        public event BindCompleted Completed
        {
            add
            {
                _completed += value;
            }
            remove
            {
                _completed -= value;
            }
        }
        /// <summary>
        /// The Completed accessors combine handlers into this delegate.
        /// </summary>
        private BindCompleted _completed;
        private IContainer components = null;
        private SCGridGontrol grid1;
        private SCGridGontrol grid2;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (grid1 != null)
                    grid1.Dispose();
                if (grid2 != null)
                    grid2.Dispose();
                if (disposing && (components != null))
                    components.Dispose();
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// grid2 is added before grid1, so grid1 is docked first and takes the top strip, and grid2
        /// fills what remains. UniqueID is 0 for grid1 and 1 for grid2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (SCTwoGridSControl));
            this.grid1 = new TalreRo.Controls.SCGridGontrol();
            this.grid2 = new TalreRo.Controls.SCGridGontrol();
            ((ISupportInitialize) (this.grid1)).BeginInit();
            ((ISupportInitialize) (this.grid2)).BeginInit();
            this.SuspendLayout();
            // 
            // grid1
            // 
            this.grid1.BlnFirst = true;
            this.grid1.BlnNativing = false;
            this.grid1.BlnOverCaption = false;
            this.grid1.BlnRemoteFilterBlock = false;
            this.grid1.BlnRemoteFilterForComp = false;
            this.grid1.BlnStarColor = false;
            this.grid1.Block = true;
            this.grid1.BlockColumnName = "SECURITYCODE";
            this.grid1.ColumnsAsc = false;
            this.grid1.DataSourceName = null;
            this.grid1.Dock = System.Windows.Forms.DockStyle.Top;
            this.grid1.EMName = null;
            this.grid1.FilterRespond = true;
            this.grid1.FundRemoteCode = null;
            this.grid1.GridColumns = null;
            this.grid1.IntAverage = 0;
            this.grid1.Location = new System.Drawing.Point(0, 0);
            this.grid1.MainForm = null;
            this.grid1.Name = "grid1";
            this.grid1.NativeRespond = false;
            this.grid1.NeedToGroup = false;
            this.grid1.NeedToInitSendNativeMsg = true;
            this.grid1.NeedToSendMsg = false;
            this.grid1.NeedToSendNativeMsg = true;
            this.grid1.NeedToSendStatic = true;
            this.grid1.NeedToSendTable = true;
            this.grid1.SerialName = null;
            this.grid1.Size = new System.Drawing.Size(995, 60);
            this.grid1.SquenceNumber = 0;
            this.grid1.State = false;
            this.grid1.StatisticsEngName = null;
            this.grid1.StrAverName = null;
            this.grid1.StrOrderValue = null;
            this.grid1.TabIndex = 0;
            this.grid1.TogetherBandCaption = null;
            this.grid1.TogetherName = null;
            this.grid1.UniqueID = 0;
            this.grid1.XmlHeight = 0D;
            this.grid1.XmlWidth = 0D;
            this.grid1.XmlX = 0D;
            this.grid1.XmlY = 0D;
            // 
            // grid2
            // 
            this.grid2.BlnFirst = true;
            this.grid2.BlnNativing = false;
            this.grid2.BlnOverCaption = false;
            this.grid2.BlnRemoteFilterBlock = false;
            this.grid2.BlnRemoteFilterForComp = false;
            this.grid2.BlnStarColor = false;
            this.grid2.Block = true;
            this.grid2.BlockColumnName = "SECURITYCODE";
            this.grid2.ColumnsAsc = false;
            this.grid2.DataSourceName = null;
            this.grid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid2.EMName = null;
            this.grid2.FilterRespond = true;
            this.grid2.FundRemoteCode = null;
            this.grid2.GridColumns = null;
            this.grid2.IntAverage = 0;
            this.grid2.Location = new System.Drawing.Point(0, 46);
            this.grid2.MainForm = null;
            this.grid2.Name = "grid2";
            this.grid2.NativeRespond = false;
            this.grid2.NeedToGroup = false;
            this.grid2.NeedToInitSendNativeMsg = true;
            this.grid2.NeedToSendMsg = false;
            this.grid2.NeedToSendNativeMsg = true;
            this.grid2.NeedToSendStatic = true;
            this.grid2.NeedToSendTable = true;
            this.grid2.SerialName = null;
            this.grid2.Size = new System.Drawing.Size(995, 237);
            this.grid2.SquenceNumber = 0;
            this.grid2.State = false;
            this.grid2.StatisticsEngName = null;
            this.grid2.StrAverName = null;
            this.grid2.StrOrderValue = null;
            this.grid2.TabIndex = 1;
            this.grid2.TogetherBandCaption = null;
            this.grid2.TogetherName = null;
            this.grid2.UniqueID = 1;
            this.grid2.XmlHeight = 0D;
            this.grid2.XmlWidth = 0D;
            this.grid2.XmlX = 0D;
            this.grid2.XmlY = 0D;
            // 
            // SCTwoGridSControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid2);
            this.Controls.Add(this.grid1);
            this.Name = "SCTwoGridSControl";
            this.Size = new System.Drawing.Size(995, 283);
            ((ISupportInitialize) (this.grid1)).EndInit();
            ((ISupportInitialize) (this.grid2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
