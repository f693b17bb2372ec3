using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 行情图自定义颜色(首次提交缺少此窗体，按 QuotesChart 的调用写成)：
    /// hsColor 的键为指标序号字符串，值为 OLE 颜色整数的字符串；双击一项选择新颜色
    /// </summary>
    public class CustomColor : Form
    {
        public static Hashtable hsColor = new Hashtable();

        private readonly ListBox lstColor = new ListBox();

        public CustomColor()
        {
            this.Text = "自定义颜色";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Size = new Size(260, 320);
            lstColor.Dock = DockStyle.Fill;
            lstColor.DrawMode = DrawMode.OwnerDrawFixed;
            lstColor.DrawItem += new DrawItemEventHandler(lstColor_DrawItem);
            lstColor.DoubleClick += new EventHandler(lstColor_DoubleClick);
            this.Controls.Add(lstColor);
            if (hsColor == null)
            {
                hsColor = new Hashtable();
            }
            ArrayList keys = new ArrayList(hsColor.Keys);
            keys.Sort();
            foreach (object key in keys)
            {
                lstColor.Items.Add(key);
            }
        }

        private void lstColor_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            e.DrawBackground();
            object key = lstColor.Items[e.Index];
            Color color = ColorTranslator.FromOle(Convert.ToInt32(hsColor[key]));
            using (Brush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, e.Bounds.X + 2, e.Bounds.Y + 2, 30, e.Bounds.Height - 4);
            }
            TextRenderer.DrawText(e.Graphics, key.ToString(), e.Font, new Point(e.Bounds.X + 40, e.Bounds.Y), e.ForeColor);
        }

        private void lstColor_DoubleClick(object sender, EventArgs e)
        {
            if (lstColor.SelectedItem == null) return;
            object key = lstColor.SelectedItem;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = ColorTranslator.FromOle(Convert.ToInt32(hsColor[key]));
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    hsColor[key] = ColorTranslator.ToOle(dialog.Color).ToString();
                    lstColor.Invalidate();
                }
            }
        }
    }
}
