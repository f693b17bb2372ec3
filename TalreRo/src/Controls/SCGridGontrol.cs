/*
 * Grid control that also stores a position and size as four doubles for the IPosition interface.
 * The constructor runs the designer setup, creates its GridView and then calls InitGridView.
 * Dispose tears down in a fixed order: it detaches the data source, clears the view's columns and
 * disposes the view, disposes the source, paging-result and remote data tables, drops MainView,
 * and finally disposes the designer components and the base control.
 */
using TalreRo.BaseControls.Grid;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.Controls
{
    /// <summary>
    /// SCGridGontrol
    /// </summary>
    [Block]
    [GridColumns]
    [SC]
    public class SCGridGontrol : IGridControl, IPosition
    {
        private double _xmlX;

        private double _xmlY;

        private double _xmlWidth;

        private double _xmlHeight;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SCGridGontrol()
        {
            InitializeComponent();
            // The view object must exist before InitGridView runs and before Dispose, which uses
            // _mGridView.
            _mGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            InitGridView();
        }

        /// <summary>
        /// 坐标X
        /// </summary>
        public double XmlX
        {
            // XmlX, XmlY, XmlWidth and XmlHeight are stored as given, with no range check and no
            // link to the control's actual Location or Size.
            get { return _xmlX; }
            set { _xmlX = value; }
        }

        /// <summary>
        /// 坐标Y
        /// </summary>
        public double XmlY
        {
            get { return _xmlY; }
            set { _xmlY = value; }
        }

        /// <summary>
        /// 控件宽度
        /// </summary>
        public double XmlWidth
        {
            get { return _xmlWidth; }
            set { _xmlWidth = value; }
        }

        /// <summary>
        /// 控件高度
        /// </summary>
        public double XmlHeight
        {
            get { return _xmlHeight; }
            set { _xmlHeight = value; }
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_mGridView != null)
                {
                    // The data source is cleared first, so the view no longer holds the data while
                    // its columns are removed and it is disposed.
                    DataSource = null;
                    _mGridView.Columns.Clear();
                    _mGridView.Dispose();
                }
                if (SourceDataTable != null)
                {
                    CommonService.DisposeDataTable(SourceDataTable);
                    SourceDataTable = null;
                }

                if (PagingData != null && PagingData.ResultData != null)
                {
                    // The paging result table is emptied before it is disposed, and the PagingData
                    // holder itself is kept.
                    PagingData.ResultData.Clear();
                    PagingData.ResultData.Dispose();
                }

                if (FundRemoteDataTable != null)
                {
                    CommonService.DisposeDataTable(FundRemoteDataTable);
                }

                MainView = null;
                _mGridView.Appearance.Dispose();

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                // Any failure in the teardown is logged and not passed on to the caller of
                // Dispose.
                CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // SCGridGontrol
            // 
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
