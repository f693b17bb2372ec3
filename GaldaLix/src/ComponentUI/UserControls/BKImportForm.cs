using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using TorroVan.BlockDetails;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 批量导入证券：板块选择控件的对话框，确定后由 importControl.CurrentSectorView 取已选证券
    /// </summary>
    public class BKImportForm : CyriTo.EMBaseForm
    {
        public ImportByManualControl importControl;

        public BKImportForm()
        {
            // 板块树用的板块服务：插件进程里没有主程序替它登记
            if (CyriTo.ServiceHelper.GetService<CyriTo.IBlockService>() == null) CyriTo.ServiceHelper.Register<CyriTo.IBlockService>(new TorroVan.Service.BlockService());
            importControl = new ImportByManualControl();
            importControl.Dock = DockStyle.Fill;
            importControl.Name = "importControl";
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Size = new Size(710, 435);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Text = "批量导入";
            this.Controls.Add(importControl);
        }

        /// <summary>
        /// 可选的板块类别
        /// </summary>
        public List<EBlockCategory> BlockCategoryList
        {
            get { return importControl.LstEBlockCategoryCode; }
            set { importControl.LstEBlockCategoryCode = value; }
        }
    }
}
