using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using LorreLio.Models;
using LorreLio.PopWindows;
using Newtonsoft.Json.Linq;

namespace LorreLio
{
    /// <summary>
    /// 资讯搜索页(主菜单 EM://InfoSearch?type=researchReport|news|laws|announcement|web)：
    /// 高级搜索的条件交给数据服务检索并列出结果；新增、编辑、管理订阅；收藏选中的一条，管理收藏夹
    /// (原来由网页调用这些窗口，网页在这里不能运行)
    /// </summary>
    public class InfoSearchPage : ControlBase
    {
        private string searchType = string.Empty;
        private string commandTypeKey = string.Empty;
        private string lastQuery;
        private readonly FlowLayoutPanel toolBar = new FlowLayoutPanel();
        private readonly Label lblResult = new Label();
        private readonly DataGridView gridResult = new DataGridView();

        public InfoSearchPage()
        {
            toolBar.Dock = DockStyle.Top;
            toolBar.Height = 32;
            toolBar.Padding = new Padding(4);
            AddButton("高级搜索", AdvancedSearch_Click);
            AddButton("新增订阅", AddSubscription_Click);
            AddButton("编辑订阅", EditSubscription_Click);
            AddButton("订阅管理", ManageSubscription_Click);
            AddButton("收藏", Collect_Click);
            AddButton("收藏夹管理", ManageFolders_Click);
            lblResult.AutoSize = true;
            lblResult.Margin = new Padding(12, 7, 0, 0);
            toolBar.Controls.Add(lblResult);

            gridResult.Dock = DockStyle.Fill;
            gridResult.ReadOnly = true;
            gridResult.AllowUserToAddRows = false;
            gridResult.AllowUserToDeleteRows = false;
            gridResult.RowHeadersVisible = false;
            gridResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridResult.MultiSelect = false;
            gridResult.BackgroundColor = Color.White;
            gridResult.Columns.Add("id", "编号");
            gridResult.Columns.Add("title", "标题");
            gridResult.Columns.Add("publishdate", "日期");
            gridResult.Columns.Add("securitycode", "证券");
            gridResult.Columns.Add("source", "来源");
            gridResult.Columns["id"].Visible = false;
            gridResult.Columns["title"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            this.Controls.Add(gridResult);
            this.Controls.Add(toolBar);
            this.LoadIn += new EventHandler(InfoSearchPage_LoadIn);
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
        /// 进入页面或换了类别(菜单参数type)时清空结果
        /// </summary>
        private void InfoSearchPage_LoadIn(object sender, EventArgs e)
        {
            string type = Parameters["type"] as string;
            if (string.IsNullOrEmpty(type))
            {
                type = "researchReport";
            }
            if (type == searchType)
            {
                return;
            }
            searchType = type;
            switch (searchType)
            {
                case "researchReport":
                    commandTypeKey = "H3";
                    break;
                case "news":
                    commandTypeKey = "H1";
                    break;
                case "laws":
                    commandTypeKey = "H4";
                    break;
                case "announcement":
                    commandTypeKey = "H2";
                    break;
                case "web":
                    commandTypeKey = "H0";
                    break;
                default:
                    commandTypeKey = string.Empty;
                    break;
            }
            lastQuery = null;
            gridResult.Rows.Clear();
            lblResult.Text = string.Empty;
        }

        public override void InitAsyncDataEnd()
        {
            if (string.IsNullOrEmpty(searchType))
            {
                InfoSearchPage_LoadIn(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 在对话框里显示高级搜索面板(搜索、新增或编辑订阅)，确定时返回true
        /// </summary>
        private bool ShowPanel(AdvancedSearchForm panel)
        {
            using (EMDialogForm host = new EMDialogForm())
            {
                host.ClientSize = panel.Size;
                host.FormBorderStyle = FormBorderStyle.FixedSingle;
                host.MaximizeBox = false;
                host.MinimizeBox = false;
                host.ShowInTaskbar = false;
                host.Controls.Add(panel);
                return host.ShowDialog(this.FindForm()) == DialogResult.OK;
            }
        }

        private void AdvancedSearch_Click(object sender, EventArgs e)
        {
            AdvancedSearchCallBackParametersClass parameters = new AdvancedSearchCallBackParametersClass();
            parameters.infoType = searchType;
            AdvancedSearchForm panel = new AdvancedSearchForm(parameters, string.Empty);
            if (ShowPanel(panel))
            {
                lastQuery = panel.GetData();
                Search();
            }
        }

        private void AddSubscription_Click(object sender, EventArgs e)
        {
            AddSubscriptionCallBackParameterClass parameters = new AddSubscriptionCallBackParameterClass();
            parameters.infoType = searchType;
            ShowPanel(new AdvancedSearchForm(parameters, string.Empty));
        }

        /// <summary>
        /// 从全部订阅中选一个编辑(可改名、改条件)
        /// </summary>
        private void EditSubscription_Click(object sender, EventArgs e)
        {
            string id;
            using (MoreFavorit more = new MoreFavorit(searchType, App.DataQuery))
            {
                if (more.ShowDialog(this.FindForm()) != DialogResult.OK)
                {
                    return;
                }
                id = more.ID;
            }
            string reply = App.DataQuery.QueryIndex("{\"request\":\"getQuery\",\"cid\":\"" + Authentication.UserID + "\",\"h\":\"" + commandTypeKey + "\",\"id\":\"" + id + "\"}").ToString();
            EditSubscriptionCallBackParameterClass parameters = new EditSubscriptionCallBackParameterClass();
            parameters.infoType = searchType;
            parameters.subscriptionId = id;
            parameters.subscriptionname = HttpUtility.UrlEncode((string)JObject.Parse(reply)["name"]);
            ShowPanel(new AdvancedSearchForm(parameters, string.Empty));
        }

        private void ManageSubscription_Click(object sender, EventArgs e)
        {
            ConfigMySubscriptionsParameterClass parameters = new ConfigMySubscriptionsParameterClass();
            parameters.infoType = searchType;
            parameters.callBackFunName = string.Empty;
            using (FavoritManagment form = new FavoritManagment(string.Empty, parameters))
            {
                form.ShowDialog(this.FindForm());
            }
        }

        /// <summary>
        /// 收藏选中的一条结果
        /// </summary>
        private void Collect_Click(object sender, EventArgs e)
        {
            if (gridResult.CurrentRow == null)
            {
                Commons.Show("请先选择要收藏的资讯");
                return;
            }
            string id = Convert.ToString(gridResult.CurrentRow.Cells["id"].Value);
            string title = Convert.ToString(gridResult.CurrentRow.Cells["title"].Value);
            using (CollectReportForm form = new CollectReportForm(id, title, commandTypeKey))
            {
                form.ShowDialog(this.FindForm());
            }
        }

        private void ManageFolders_Click(object sender, EventArgs e)
        {
            using (FavMenuManageForm form = new FavMenuManageForm())
            {
                form.ShowDialog(this.FindForm());
            }
        }

        /// <summary>
        /// 按高级搜索的条件(GetData的json)检索并列出结果
        /// </summary>
        private void Search()
        {
            gridResult.Rows.Clear();
            try
            {
                string command = "{\"request\":\"search\",\"cid\":\"" + Authentication.UserID + "\",\"h\":\"" + commandTypeKey + "\",\"query\":" + lastQuery + "}";
                JObject reply = JObject.Parse(App.DataQuery.QueryIndex(command).ToString());
                foreach (JObject record in (JArray)reply["records"])
                {
                    string source = (string)record["orgname"] ?? (string)record["source"] ?? string.Empty;
                    gridResult.Rows.Add((string)record["id"], (string)record["title"], (string)record["publishdate"], (string)record["securitycode"], source);
                }
                lblResult.Text = "共" + (int)reply["total"] + "条";
            }
            catch (Exception ex)
            {
                LogWriter.Write("资讯搜索", "检索出现异常:" + ex.Message, LogScope.Error);
                lblResult.Text = "检索失败:" + ex.Message;
            }
        }
    }
}
