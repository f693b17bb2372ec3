using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using LanraVel;
using DraviNix;
using ZenraBex;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace RenmeDor
{
    public partial class ConvertibleBondAnalysisBalanceWarn
    {
        private const string ProcessBarColumnCaptions = "进度条,余额占比";
        //行情色(进度条显示)

        RepositoryItemProgressBar  m_RepositoryProgressBar;
        private IContainer components = null;        
        private UCGridTableView ucGridWarn;
        /// <summary> 
        /// 执行初始化设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
            this.ucGridWarn = new UCGridTableView();
            this.SuspendLayout();
            // 
            // ucGridWarn
            // 
            this.ucGridWarn.Dock = DockStyle.Fill;
            this.ucGridWarn.GridShowIndicator = true;
            this.ucGridWarn.Location = new Point(0, 0);
            this.ucGridWarn.Name = "ucGridWarn";
            this.ucGridWarn.Size = new Size(340, 150);
            this.ucGridWarn.TabIndex = 0;
            this.ucGridWarn.GridCustomColumnDisplayText += new UCGridTableView.GridCustomColumnDisplayTextHandler(this.ucGridWarn_GridCustomColumnDisplayText);
            this.ucGridWarn.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(this.ucGridWarn_GridPopupMenuShowing);
            this.ucGridWarn.Load += new EventHandler(this.ucGridWarn_Load);
            // 
            // ConvertibleBondAnalysisBalanceWarn
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ucGridWarn);
            this.Name = "ConvertibleBondAnalysisBalanceWarn";
            this.Size = new Size(340, 150);
            this.ResumeLayout(false);
        }
        void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == null || e.CellValue == null)
            {
                return;
            }
            double intCellValue =0;
            string str = e.CellValue.ToString();//存储cell的值
            if (!double.TryParse(str, out intCellValue))
            {
                return;
            }
            if (ProcessBarColumnCaptions.Contains(e.Column.Caption)) //进度条特殊处理
            {

                e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                e.Appearance.ForeColor = Color.Black;
                GridView objView = sender as GridView;
                bool isFocuse = e.RowHandle == objView.FocusedRowHandle;

                LinearGradientBrush objBrush = new LinearGradientBrush(e.Bounds, Color.Gray, Color.Red, 0.0F);

                int x = e.Bounds.X + 3;
                int y = e.Bounds.Y + 2;
                int width = e.Bounds.Width - 6;
                int height = e.Bounds.Height - 4;
                Brush backBrush = new SolidBrush(Color.FromArgb(214, 230, 242));

                e.Graphics.FillRectangle(backBrush, x, y, width, height);

                double w = width *(intCellValue/100.0);
                int intwidth = (int)Math.Round(w, 0);
                string strPrice = ((int)Math.Round(intCellValue, 0)).ToString()+"%";
                e.DisplayText = strPrice;
                if (intwidth == 0 && w > 0)
                {
                    intwidth = 1;
                }
                if (intwidth == 0)
                {
                    return;
                }
                Rectangle rc1 = new Rectangle(new Point(x, y), new Size(intwidth, height));


                if (isFocuse)
                {
                    objBrush = new LinearGradientBrush(rc1, Color.FromArgb(240, 156, 86), Color.FromArgb(219, 125, 51), 90F);

                }
                else
                {
                    objBrush = new LinearGradientBrush(rc1, Color.FromArgb(137, 194, 241), Color.FromArgb(116, 178, 229), 90F);
                }

                e.Graphics.FillRectangle(objBrush, rc1);

                rc1 = new Rectangle(new Point(x + 1, y + 1), new Size((intwidth - 2) == 0 ? 1 : (intwidth - 2), (height - 2) == 0 ? 1 : (height - 2)));

                if (isFocuse)
                {
                    objBrush = new LinearGradientBrush(rc1, Color.FromArgb(252, 171, 108), Color.FromArgb(226, 129, 52), 90F);

                }
                else
                {
                    objBrush = new LinearGradientBrush(rc1, Color.FromArgb(150, 204, 249), Color.FromArgb(117, 180, 233), 90F);
                }

                e.Graphics.FillRectangle(objBrush, rc1);

                if (isFocuse)
                {
                    Pen objPen = new Pen(Color.FromArgb(253, 189, 139));

                    e.Graphics.DrawLine(objPen, new Point(x + 1, y + 1), new Point(x + intwidth - 2, y + 1));
                }
                else
                {
                    Pen objPen = new Pen(Color.FromArgb(169, 213, 249));

                    e.Graphics.DrawLine(objPen, new Point(x + 1, y + 1), new Point(x + intwidth - 2, y + 1));
                }
            }
            else //其他单位保留4位小数
            {
                if (e.Column!=null&&e.Column.Caption!="")
                {
                    //单位4位小数
                    e.DisplayText = intCellValue.ToString("N4");
                    if (e.CellValue.ToString() == Single.MaxValue.ToString())
                    {
                        e.DisplayText = "--";
                    }
                    if (e.CellValue.ToString() == Double.MaxValue.ToString())
                    {
                        e.DisplayText = "--";
                        return;
                    }
                }
                
            }
            
        }
        /// <summary>
        /// 数据绑定完成后，回传解析
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindDataForBindataForucGridWarn(DataTable dtSource)
        {
            if (dtSource == null)
                return;

            ucGridWarn.GridRefreshDataSource(dtSource);
        }
        /// <summary>
        /// 显示右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridWarn_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("刷新数据",
                    new System.EventHandler(ucGridWarn_RefreshGridData)));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("导出Excel",
                    new System.EventHandler(ucGridWarn_ExportExcel)));
            }         

        }
        /// <summary>
        /// 菜单刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridWarn_RefreshGridData(object sender, EventArgs e)
        {
            string strVariable = "rpt name=BalanceRemind";
            Requestor.AsyncBindDataSource<DataTable>(strVariable, BindDataForBindataForucGridWarn,
                "Bond", null, "--", "f4");
        }
        /// <summary>
        /// Excel导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridWarn_ExportExcel(object sender, EventArgs e)
        {
            if (ucGridWarn.GridDataRowCount() > 0)
            {
                string strvariable = "余额提醒_" + System.DateTime.Now.ToString("yyyyMMdd");

                string strName = strvariable + ".xls";
                strName = CommonHelper.ReName(strName);
                ucGridWarn.GridGetGridView.Name = strName;
                ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridWarn.GridGetGridView,
                    strName);
            }

        }

        private void ucGridWarn_GridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            int s = e.Column.ColumnHandle;
            if (s == 2||s==3||s==4||s==5||s==6)
            {
                e.DisplayText =
                CommonHelper.DoubleTryParser(e.Value, "f4");
            }
        }


        #region 组件设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_RepositoryProgressBar != null)
                {
                    m_RepositoryProgressBar.Dispose();
                    
                    m_RepositoryProgressBar = null;
                }
                if (ucGridWarn!=null)
                {
                    ucGridWarn.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" +
                                ex.StackTrace, LogScope.Error);
            }
        }
        #endregion
    }
}   
