using System.Drawing;
using System.Windows.Forms;
using RenreLin.Cache;

namespace TalvaTix
{
    /// <summary>
    /// 数据浏览器窗体：按模块键（StockBrowser、China、Industry……）创建模块控件并承载
    /// </summary>
    public class MacroIndustryFrm : Form
    {
        public MacroIndustryFrm(string title, string key)
        {
            Text = title;
            Size = new Size(1000, 680);
            StartPosition = FormStartPosition.CenterScreen;
            Control module = ModulesContainer.CreateCommonModuleByKey(key) as Control;
            if (module != null)
            {
                module.Dock = DockStyle.Fill;
                Controls.Add(module);
                // 插入Excel：把模块提取的数据（ControlBase.ExcelValues，含表头）写到当前单元格起
                Button insert = new Button { Text = "插入Excel", Dock = DockStyle.Bottom, Height = 28 };
                insert.Click += delegate
                {
                    object[,] values = module is CyriTo.ControlBase ? ((CyriTo.ControlBase)module).ExcelValues : null;
                    RenreLin.Utils.ExcelHelper.FillRange(RenreLin.Utils.ExcelHelper.CreateActivateSingleCell(), values, true);
                    Close();
                };
                Controls.Add(insert);
            }
            else
            {
                Controls.Add(new Label { Text = "没有模块: " + key, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            }
        }
    }
}
