using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using DorsaTec;
using LanraVel;

namespace LorreLio
{
    /// <summary>
    /// 全部订阅：列出该类别已保存的全部搜索条件，选一个确定后ID为其编号
    /// </summary>
    public class MoreFavorit : EMBaseForm
    {
        private readonly string commandTypeKey;
        private readonly DataQuery dataQuery;
        private AllFavorteDataClassList records;
        private ListBox listFavorit;
        private Button btnOK;
        private Button btnCancel;
        private string id = string.Empty;

        /// <param name="searchType">researchReport / news / laws / announcement / web</param>
        public MoreFavorit(string searchType, DataQuery dataQuery)
            : base(false)
        {
            this.dataQuery = dataQuery;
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
            InitializeComponent();
            this.Load += new EventHandler(MoreFavorit_Load);
        }

        /// <summary>
        /// 选中的订阅编号
        /// </summary>
        public string ID
        {
            get { return id; }
        }

        private void MoreFavorit_Load(object sender, EventArgs e)
        {
            string command = "{\"request\":\"getQueryList\",\"cid\":\"" + Authentication.UserID + "\",\"h\":\"" + commandTypeKey + "\",\"limit\":\"\"}";
            try
            {
                records = JSONHelper.DeserializeObject<AllFavorteDataClassList>(dataQuery.QueryIndex(command).ToString());
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "执行QueryIndex查询全部订阅时出现异常,异常信息:" + ex.ToString(), LogScope.Error);
            }
            listFavorit.Items.Clear();
            if (records != null && records.records != null)
            {
                foreach (AllFavorteDataClass data in records.records)
                {
                    listFavorit.Items.Add(data.name);
                }
            }
            btnOK.Enabled = listFavorit.Items.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (listFavorit.SelectedIndex < 0)
            {
                return;
            }
            id = records.records[listFavorit.SelectedIndex].id;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.listFavorit = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // listFavorit
            // 
            this.listFavorit.Location = new Point(12, 12);
            this.listFavorit.Size = new Size(260, 184);
            this.listFavorit.DoubleClick += new EventHandler(this.btnOK_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(116, 206);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 206);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "取消";
            // 
            // MoreFavorit
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 240);
            this.Controls.Add(this.listFavorit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("SimSun", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = "全部订阅";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
