using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalvaTix
{
    /// <summary>
    /// 公式转换结果：列出转换时的提示（未能转换的函数等）
    /// </summary>
    public class ConvertResultForm : Form
    {
        private readonly ListBox resultBox = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };

        public ConvertResultForm()
        {
            Text = "公式转换结果";
            Size = new Size(480, 320);
            StartPosition = FormStartPosition.CenterScreen;
            Button close = new Button { Text = "关闭", Dock = DockStyle.Bottom };
            close.Click += delegate { Close(); };
            Controls.Add(resultBox);
            Controls.Add(close);
        }

        public List<string> ResultList
        {
            get
            {
                List<string> list = new List<string>();
                foreach (object item in resultBox.Items) list.Add(item.ToString());
                return list;
            }
            set
            {
                resultBox.Items.Clear();
                if (value != null) resultBox.Items.AddRange(value.ToArray());
            }
        }
    }
}
