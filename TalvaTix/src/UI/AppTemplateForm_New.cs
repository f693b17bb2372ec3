using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GaldaLix.OfficeTemplate;
using GalraNix.Const;
using GalraNix.Globals;
using RenreLin.UI.Forms;
using TalvaTix.CommandBars;

namespace TalvaTix
{
    /// <summary>
    /// 应用模型：列出随程序安装的Excel模板（&lt;AppDir&gt;\Office\Template\Excel\），双击打开所选模板；
    /// 下方按钮打开我的收藏夹（AppContentManage）：添加所选模板（按服务器上的模板记录下载）或管理收藏夹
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
            var favorites = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            Controls.Add(favorites);
            var btnAddFavorite = new Button { Text = "添加到我的收藏夹", Width = 130 };
            btnAddFavorite.Click += delegate
            {
                TreeNode record = templates.SelectedItems.Count == 1 ? TemplateRecord(templates.SelectedItems[0].Text) : null;
                if (record != null) ShowFavorites(record);
            };
            var btnManageFavorites = new Button { Text = "管理我的收藏夹", Width = 130 };
            btnManageFavorites.Click += delegate { ShowFavorites(null); };
            favorites.Controls.AddRange(new Control[] { btnAddFavorite, btnManageFavorites });
        }

        private static void ShowFavorites(TreeNode template)
        {
            using (var manage = new AppContentManage { SelectNode = template, currentTemplateType = "Excel" }) manage.ShowDialog();
        }

        /// <summary>
        /// 服务器上的模板记录，按 AppContentManage 读取的位置：[0]文件名 [2]模板ID [4]图片 [6]下载地址 [7]版本；服务器无此模板时为 null
        /// </summary>
        private static TreeNode TemplateRecord(string fileName)
        {
            DataTable dt = OfficeTemplateBLL.GetTemplateByName("Excel", fileName).Tables[0];
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            return new TreeNode(fileName) { Tag = new object[] { fileName, r["CHINAME"], r["EID"], r["TEMPNUM"], DBNull.Value, r["CATEGORYCODE"], JobConst.FTPAddress + r["RELATIVEPATH"], r["VERNUM"] } };
        }
    }
}
