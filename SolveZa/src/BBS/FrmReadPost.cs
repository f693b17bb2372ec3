using System.Windows.Forms;

namespace SolveZa.BBS
{
    /// <summary>
    /// 阅读帖子的窗口：显示 BBSManager.ReadPost 取回的帖子内容
    /// </summary>
    public class FrmReadPost : Form
    {
        private readonly TextBox _content;

        public FrmReadPost()
        {
            Text = "阅读帖子";
            StartPosition = FormStartPosition.CenterScreen;
            _content = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            Controls.Add(_content);
        }

        /// <summary>取回并显示某帖的第 pageIndex 页</summary>
        public void ShowPost(string code, string postId, int pageIndex)
        {
            _content.Text = BBSManager.ReadPost(code, postId, pageIndex);
        }
    }
}
