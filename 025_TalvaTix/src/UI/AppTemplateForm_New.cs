using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalraNix.Const;
using GalraNix.Globals;
using TalvaTix.CommandBars;

namespace TalvaTix
{
    /// <summary>
    /// 应用模型：列出随程序安装的Excel模板（&lt;AppDir&gt;\Office\Template\Excel\），双击打开所选模板
    /// </summary>
    public class AppTemplateForm_New : Form
    {
        public enum em_TemplateType
        {
            we_Template
        }

        private readonly ListView templates = new ListView { Dock = DockStyle.Fill, View = View.List };

        public static AppTemplateForm_New CreateForm(em_TemplateType type)
        {
            return new AppTemplateForm_New();
        }

        private AppTemplateForm_New()
        {
            Text = "应用模型";
            Size = new Size(420, 360);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(templates);
            string dir = Path.Combine(AppGlobal.App.AppDir, ConstPath.OfficeSystemTemplate);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*.xls*"))
                {
                    templates.Items.Add(Path.GetFileName(file));
                }
            }
            templates.ItemActivate += delegate
            {
                if (templates.SelectedItems.Count == 1)
                {
                    CommandBarsEvents.btnExcelTemplate_Click(templates.SelectedItems[0].Text);
                }
            };
        }
    }
}
