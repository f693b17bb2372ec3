using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TalreRo.Controls.Items.Favorites
{
    /// <summary>
    /// 添加到收藏夹: the body of the "add to favourites" dialog (CollectionReport) - the name of the entry, the
    /// folder picker and the buttons 新建文件夹 (button1), 确定 (button2) and 取消 (button3).
    /// </summary>
    public class Add2Favorites : UserControl
    {
        private LabelControl labelName;
        private LabelControl labelFolder;
        public TextEdit textBox1;
        public ItemsCombobox itemsCombobox1;
        public SimpleButton button1;
        public SimpleButton button2;
        public SimpleButton button3;

        public Add2Favorites()
        {
            labelName = new LabelControl { Text = "名称:", Location = new Point(12, 15), AutoSize = true };
            textBox1 = new TextEdit { Location = new Point(70, 12), Width = 330, Name = "textBox1" };
            labelFolder = new LabelControl { Text = "创建位置:", Location = new Point(12, 50), AutoSize = true };
            itemsCombobox1 = new ItemsCombobox { Location = new Point(70, 45), Size = new Size(330, 26), Name = "itemsCombobox1" };
            button1 = new SimpleButton { Text = "新建文件夹", Location = new Point(12, 100), Size = new Size(90, 25), Name = "button1" };
            button2 = new SimpleButton { Text = "确定", Location = new Point(230, 100), Size = new Size(80, 25), Name = "button2" };
            button3 = new SimpleButton { Text = "取消", Location = new Point(320, 100), Size = new Size(80, 25), Name = "button3" };
            Controls.AddRange(new Control[] { labelName, textBox1, labelFolder, itemsCombobox1, button1, button2, button3 });
            Size = new Size(419, 142);
        }
    }
}
