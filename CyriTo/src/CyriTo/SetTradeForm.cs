using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 交易设置第一步：从券商列表(config\TradeSetting\TradeSoftware.txt)选券商，下一步进入安装方式
    /// </summary>
    public class SetTradeForm : UserControl
    {
        private readonly KDrawingBoard kDrawingBoard = new KDrawingBoard();
        private readonly Label label1 = new Label();
        private readonly ListBox listBox = new ListBox();
        private readonly List<SetTradeDataClass> software;
        private IApp app = ServiceHelper.GetService<IApp>();

        public SetTradeForm()
        {
            this.Size = new Size(676, 546);
            this.Dock = DockStyle.Fill;

            label1.AutoSize = true;
            label1.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, 134);
            label1.Location = new Point(31, 13);
            label1.Text = "请选择您的券商：";

            listBox.Location = new Point(33, 40);
            listBox.Size = new Size(610, 420);
            listBox.DisplayMember = "Name";

            kDrawingBoard.Dock = DockStyle.Fill;
            this.Controls.Add(listBox);
            this.Controls.Add(label1);
            this.Controls.Add(kDrawingBoard);

            KLine line = new KLine();
            line.FirstPoint = new Point(0, 475);
            line.SecondPoint = new Point(this.Width, 475);
            kDrawingBoard.AddControl(line);

            KButton nextButton = new KButton();
            nextButton.Text = "下一步";
            nextButton.Rectangle = new Rectangle(460, 490, 80, 23);
            nextButton.Click += new ObjectMouseEventHandle(nextButton_Click);
            kDrawingBoard.AddControl(nextButton);

            KButton cancelButton = new KButton();
            cancelButton.Text = "取消";
            cancelButton.Rectangle = new Rectangle(560, 490, 80, 23);
            cancelButton.Click += new ObjectMouseEventHandle(cancelButton_Click);
            kDrawingBoard.AddControl(cancelButton);

            string listFile = Path.Combine(app.ConfigDir, "TradeSetting\\TradeSoftware.txt").Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(listFile))
            {
                software = JSONHelper.DeserializeObject<List<SetTradeDataClass>>(File.ReadAllText(listFile));
            }
            if (software != null)
            {
                foreach (SetTradeDataClass s in software)
                {
                    listBox.Items.Add(s);
                }
                if (listBox.Items.Count > 0)
                {
                    listBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>选中的券商</summary>
        public SetTradeDataClass SelectedItem
        {
            get { return listBox.SelectedItem as SetTradeDataClass; }
        }

        private void nextButton_Click(object sender, ObjectMouseEventArgs e)
        {
            EMBaseForm baseForm = this.Parent as EMBaseForm;
            if (SelectedItem == null || baseForm == null)
            {
                return;
            }
            baseForm.Controls.Remove(this);
            TradeSetupMode setupMode = new TradeSetupMode(this);
            setupMode.DealerName = SelectedItem.Name;
            setupMode.Dock = DockStyle.Fill;
            baseForm.ClientSize = setupMode.Size;
            baseForm.Controls.Add(setupMode);
        }

        private void cancelButton_Click(object sender, ObjectMouseEventArgs e)
        {
            Form form = this.FindForm();
            if (form != null)
            {
                form.Close();
            }
        }
    }
}
