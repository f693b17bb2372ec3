using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using LorreLio.BLL;
using LorreLio.Models;
using LorreLio.PopWindows;
using Newtonsoft.Json.Linq;

namespace LorreLio
{
    /// <summary>
    /// 我的资讯收藏(主菜单 EM://InfoFavorite)：左边收藏夹目录，右边所选目录里收藏的资讯；
    /// 选中的资讯可更改目录，目录可管理(原来由网页调用这些窗口，网页在这里不能运行)
    /// </summary>
    public class InfoFavoritePage : ControlBase
    {
        private readonly ListBox listMenus = new ListBox();
        private readonly DataGridView gridItems = new DataGridView();
        private readonly FlowLayoutPanel toolBar = new FlowLayoutPanel();
        private List<BindingType> menus = new List<BindingType>();

        public InfoFavoritePage()
        {
            toolBar.Dock = DockStyle.Top;
            toolBar.Height = 32;
            toolBar.Padding = new Padding(4);
            AddButton("更改目录", ChangeMenu_Click);
            AddButton("收藏夹管理", ManageFolders_Click);
            AddButton("刷新", delegate { LoadMenus(); });

            listMenus.Dock = DockStyle.Left;
            listMenus.Width = 160;
            listMenus.IntegralHeight = false;
            listMenus.SelectedIndexChanged += delegate { LoadItems(); };

            gridItems.Dock = DockStyle.Fill;
            gridItems.ReadOnly = true;
            gridItems.AllowUserToAddRows = false;
            gridItems.AllowUserToDeleteRows = false;
            gridItems.RowHeadersVisible = false;
            gridItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridItems.BackgroundColor = Color.White;
            gridItems.Columns.Add("id", "编号");
            gridItems.Columns.Add("infotype", "类别");
            gridItems.Columns.Add("title", "标题");
            gridItems.Columns.Add("date", "日期");
            gridItems.Columns["id"].Visible = false;
            gridItems.Columns["infotype"].Visible = false;
            gridItems.Columns["title"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            this.Controls.Add(gridItems);
            this.Controls.Add(listMenus);
            this.Controls.Add(toolBar);
            this.LoadIn += delegate { LoadMenus(); };
        }

        private void AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            button.Click += click;
            toolBar.Controls.Add(button);
        }

        /// <summary>
        /// 重新取收藏夹目录，尽量保持原来选中的目录
        /// </summary>
        private void LoadMenus()
        {
            string selected = SelectedMenuId;
            Commons.DicMenuList.Clear();
            menus = FavCMD.GetLatestMenu() ?? new List<BindingType>();
            listMenus.Items.Clear();
            int index = 0;
            for (int i = 0; i < menus.Count; i++)
            {
                listMenus.Items.Add(menus[i].Name);
                if (menus[i].ID == selected)
                {
                    index = i;
                }
            }
            if (menus.Count > 0)
            {
                listMenus.SelectedIndex = index;
            }
            LoadItems();
        }

        private string SelectedMenuId
        {
            get { return listMenus.SelectedIndex < 0 || listMenus.SelectedIndex >= menus.Count ? null : menus[listMenus.SelectedIndex].ID; }
        }

        /// <summary>
        /// 所选目录里收藏的资讯
        /// </summary>
        private void LoadItems()
        {
            gridItems.Rows.Clear();
            if (SelectedMenuId == null)
            {
                return;
            }
            try
            {
                string reply = App.DataQuery.QueryIndex("{\"request\":\"getFavRpt\",\"cid\":\"" + Authentication.UserID + "\",\"menuId\":\"" + SelectedMenuId + "\"}").ToString();
                foreach (JObject record in (JArray)JObject.Parse(reply)["records"])
                {
                    gridItems.Rows.Add((string)record["id"], (string)record["infotype"], (string)record["title"], (string)record["date"]);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("资讯收藏", "读取收藏的资讯出现异常:" + ex.Message, LogScope.Error);
            }
        }

        /// <summary>
        /// 把选中的资讯移到另一个目录
        /// </summary>
        private void ChangeMenu_Click(object sender, EventArgs e)
        {
            List<Rpt> rpts = new List<Rpt>();
            foreach (DataGridViewRow row in gridItems.SelectedRows)
            {
                rpts.Add(new Rpt(Convert.ToString(row.Cells["id"].Value), Convert.ToString(row.Cells["infotype"].Value)));
            }
            if (rpts.Count == 0)
            {
                Commons.Show("请先选择要更改目录的资讯");
                return;
            }
            using (CollectReportForm form = new CollectReportForm(SelectedMenuId, rpts))
            {
                form.ShowDialog(this.FindForm());
            }
            LoadItems();
        }

        private void ManageFolders_Click(object sender, EventArgs e)
        {
            using (FavMenuManageForm form = new FavMenuManageForm())
            {
                form.ShowDialog(this.FindForm());
            }
            LoadMenus();
        }
    }
}
