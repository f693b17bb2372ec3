using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using LordeRex.Entity;

namespace LordeRex.ParameterForm
{
    /// <summary>
    /// 单个指标的参数设置对话框：参数面板（FrmDataParamUC）+ 确定/取消。
    /// 确定后 CurrentList、CurrentUnitCodeItem 为修改后的参数与单位，多报告期时 MultiReportList 为按年度、季度展开的报告期参数。
    /// </summary>
    public class DataParamFrm : EMBaseForm
    {
        private Panel pnlParam;
        private Panel pnlBottom;
        private FrmDataParamUC frmDataParamUC;
        private ConfirmFrm confirmFrm;
        private List<ObjectParamter> multiReportList;

        public DataParamFrm()
            : base(false)
        {
            InitializeComponent();
            Load += new EventHandler(DataParamFrm_Load);
        }

        private void InitializeComponent()
        {
            this.pnlParam = new Panel();
            this.pnlBottom = new Panel();
            this.frmDataParamUC = new FrmDataParamUC();
            this.confirmFrm = new ConfirmFrm();
            this.pnlParam.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlParam
            // 
            this.pnlParam.Controls.Add(this.frmDataParamUC);
            this.pnlParam.Dock = DockStyle.Fill;
            this.pnlParam.Name = "pnlParam";
            // 
            // frmDataParamUC
            // 
            this.frmDataParamUC.Name = "frmDataParamUC";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.confirmFrm);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Height = 39;
            this.pnlBottom.Name = "pnlBottom";
            // 
            // confirmFrm
            // 
            this.confirmFrm.Dock = DockStyle.Fill;
            this.confirmFrm.Name = "confirmFrm";
            this.confirmFrm.OnSaveParameter += new EventHandler(this.confirmFrm_OnSaveParameter);
            this.confirmFrm.OnCloseParameter += new EventHandler(this.confirmFrm_OnCloseParameter);
            // 
            // DataParamFrm
            // 
            // 参数控件的 SetOkButtonFocus 经五层父控件找到本窗体，其第二个子控件的第一个子控件即确认按钮
            this.ClientSize = new Size(466, 120);
            this.Controls.Add(this.pnlParam);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataParamFrm";
            this.ShowInTaskbar = false;
            this.Text = "参数设置";
            this.pnlParam.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void DataParamFrm_Load(object sender, EventArgs e)
        {
            // 添加统一的渲染
            AppRender.AddToRender(this, true);
        }

        /// <summary>
        /// 按参数列表与单位生成参数面板，窗口随面板大小
        /// </summary>
        public void InitParamFrmSetting(List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem)
        {
            frmDataParamUC.InitParamFrmSetting(objParaList, unitCodeItem);
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            this.ClientSize = new Size(Math.Max(frmDataParamUC.Width + 16, 466),
                Math.Min(frmDataParamUC.Height + pnlBottom.Height + 8, screen.Height - 80));
            frmDataParamUC.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 修改后的参数列表
        /// </summary>
        public List<ObjectParamter> CurrentList
        {
            get { return frmDataParamUC.CurrentList; }
        }

        /// <summary>
        /// 修改后的单位
        /// </summary>
        public UnitCodeItem CurrentUnitCodeItem
        {
            get { return frmDataParamUC.UnitCodeItem; }
        }

        /// <summary>
        /// 多报告期展开后的报告期参数；没有多报告期时为null
        /// </summary>
        public List<ObjectParamter> MultiReportList
        {
            get { return multiReportList; }
        }

        /// <summary>
        /// 多选的年份区间参数(类型 312)；参数面板只提供单选，没有多选时为null
        /// </summary>
        public List<ObjectParamter> MultiTimeInterval { get; private set; }

        private void confirmFrm_OnSaveParameter(object sender, EventArgs e)
        {
            ParamSettingItem item = new ParamSettingItem();
            item.FrmDataParamUC = frmDataParamUC;
            // 多报告期未选季度时提示并留在窗口
            if (!item.SaveParameter())
            {
                return;
            }
            multiReportList = item.MultiReportList;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void confirmFrm_OnCloseParameter(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
