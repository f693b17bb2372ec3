using System.Drawing;
using System.Windows.Forms;

namespace ZalroVo.Uctrol.SaveTemplateList
{
    /// <summary>
    /// 收藏模板的输入面板：名称、保存目录、确定/取消
    /// </summary>
    public class Add2Favorites : UserControl
    {
        public TextBox textBox1;
        public TreeCombox itemsCombobox1;
        public Button button2;
        public Button button3;
        private Label lblName;
        private Label lblFolder;
        private Label lblWarning;

        public Add2Favorites()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 名称中含有特殊字符时显示提示
        /// </summary>
        public bool SpecilCharWarning
        {
            get { return lblWarning.Visible; }
            set { lblWarning.Visible = value; }
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.textBox1 = new TextBox();
            this.lblFolder = new Label();
            this.itemsCombobox1 = new TreeCombox();
            this.lblWarning = new Label();
            this.button2 = new Button();
            this.button3 = new Button();
            this.SuspendLayout();
            this.lblName.Text = "名称：";
            this.lblName.Location = new Point(12, 14);
            this.lblName.Size = new Size(60, 20);
            this.textBox1.Location = new Point(78, 10);
            this.textBox1.Size = new Size(240, 21);
            this.lblFolder.Text = "保存到：";
            this.lblFolder.Location = new Point(12, 46);
            this.lblFolder.Size = new Size(60, 20);
            this.itemsCombobox1.Location = new Point(78, 42);
            this.itemsCombobox1.Size = new Size(240, 22);
            this.lblWarning.Text = "名称不能含有 & | , : # $";
            this.lblWarning.ForeColor = Color.Red;
            this.lblWarning.Location = new Point(78, 72);
            this.lblWarning.Size = new Size(240, 18);
            this.lblWarning.Visible = false;
            this.button2.Text = "确定";
            this.button2.Enabled = false;
            this.button2.Location = new Point(162, 100);
            this.button2.Size = new Size(75, 25);
            this.button3.Text = "取消";
            this.button3.Location = new Point(243, 100);
            this.button3.Size = new Size(75, 25);
            this.Controls.AddRange(new Control[] { lblName, textBox1, lblFolder, itemsCombobox1, lblWarning, button2, button3 });
            this.Size = new Size(336, 137);
            this.ResumeLayout(false);
        }
    }
}
