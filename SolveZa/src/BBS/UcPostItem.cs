/*
 * A user control that paints one forum post (its title, its wrapped body, its author and time, and
 * a bottom divider) and turns clicks on its three vote buttons into reply text for whoever set
 * OnReplyClick. GetHeightByContent wraps Content to the current width and stores the result in
 * rowstring, which DrawContent paints. It also returns the height the item needs, so it has to run
 * before any body text can appear. Pressing Escape on any of the buttons closes the form that
 * hosts the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.BBS
{
    public partial class UcPostItem : UserControl
    {
        private string _postId = string.Empty;

        private string _title = string.Empty;

        private string _content = string.Empty;

        private string _auth = string.Empty;

        private string _postTime = string.Empty;

        
        /// <summary>
        /// Content with extra line breaks inserted by GetHeightByContent. It stays empty until that
        /// method has run, so until then no body text is painted.
        /// </summary>
        private string rowstring="";

        public UcPostItem(string postid, string title, string content, string auth, string posttime, string floor)
        {
            // Must come first because it creates the three buttons; hooking their KeyDown events
            // below would fail on null fields otherwise.
            InitializeComponent();
            PostId = postid;
            Title = title;
            Content = content;
            Auth = auth;
            PostTime = posttime;
            Floor = floor;
            btnAgainst.KeyDown += new KeyEventHandler(btn_KeyDown);
            btnNoWord.KeyDown += new KeyEventHandler(btn_KeyDown);
            btnVote.KeyDown+=new KeyEventHandler(btn_KeyDown);
        }

        void btn_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is handled. When the control sits on no form, ParentForm is null and the
            // key is ignored.
            if (e.KeyData == Keys.Escape)
            {
                if (ParentForm != null)
                {
                    ParentForm.Close();
                }
            }
        }

        /// <summary>
        /// Left x offset shared by the title, the body and the author line.
        /// </summary>
        private const int MarginWidth = 15;

        #region 委托声明
        public delegate void ReplyClickHandler(string context);

        /// <summary>
        /// Receives the reply text built by the three button handlers. While it is null the buttons
        /// do nothing.
        /// </summary>
        public ReplyClickHandler OnReplyClick;
        #endregion

        #region 绘画至页面
        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawTitle(e.Graphics);
            this.DrawContent(e.Graphics);
            this.DrawAuthorAndTime(e.Graphics);
            // Divider one pixel above the bottom edge, inset 5 pixels from each side.
            e.Graphics.DrawLine(QuoteDrawService.PenBBSSplitLineColor, this.ClientRectangle.X + 5,
                this.ClientRectangle.Y + this.ClientRectangle.Height - 1,
                this.ClientRectangle.X + this.ClientRectangle.Width - 5,
                this.ClientRectangle.Y + this.ClientRectangle.Height - 1);
        }
        #endregion

        #region 绘制标题
        private void DrawTitle(Graphics graphics)
        {
            SolidBrush brush = new SolidBrush(Color.FromArgb(0, 51, 102));
            graphics.DrawString(Title, QuoteFontManager.CurrentQuoteFont.Font10, brush, MarginWidth, 10);
            brush.Dispose();
        }
        #endregion

        #region 绘制正文
        private void DrawContent(Graphics graphics)
        {
            // Starts below the title row, at 20 pixels plus one Font10 line height from the top.
            graphics.DrawString(rowstring, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorBackGround, MarginWidth,
                20 + QuoteFontManager.CurrentQuoteFont.Font10.Height, QuoteDrawService.StringFormat_VTop_HLeft);
        }
        #endregion

        #region 属性
       
        public string PostId
        {
            get { return _postId; }
            set { _postId = value; }
        }

        public string Floor
        {
            get { return _floor; }
            set { _floor = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        ///正文内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set
            {
                _content = value;
            }
        }

        /// <summary>
        /// 发帖人
        /// </summary>
        public string Auth
        {
            get { return _auth; }
            set { _auth = value; }
        }

        /// <summary>
        /// 发帖时间
        /// </summary>
        public string PostTime
        {
            get { return _postTime; }
            set { _postTime = value; }
        }

        #endregion

        #region 绘制发贴人和日期
        private void DrawAuthorAndTime(Graphics graphics)
        {
            // The author's width is measured in Font10 although the name is drawn in Font8, so the
            // gap before the time is sized by the larger font, and 10 more pixels are added after
            // it.
            float width = graphics.MeasureString(Auth, QuoteFontManager.CurrentQuoteFont.Font10).Width;
            // Author and time share one line, placed one Font10 height plus 5 pixels above the
            // bottom edge.
            graphics.DrawString(Auth, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorGray, MarginWidth,
                this.ClientRectangle.Y + this.ClientRectangle.Height - QuoteFontManager.CurrentQuoteFont.Font10.Height - 5);
            graphics.DrawString(PostTime, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorGray,
                MarginWidth + 10 + width,
                this.ClientRectangle.Y + this.ClientRectangle.Height - QuoteFontManager.CurrentQuoteFont.Font10.Height - 5);
        }
        #endregion

        #region 按钮点击事件

        private void BtnVoteClick(object sender, EventArgs e)
        {
            if (OnReplyClick != null)
            {
                // Floor "1" gets a fixed text with no number; any other floor is embedded, so
                // Floor "3" yields "支持3楼". Floor must be non-null here because Equals is called on
                // it.
                if (Floor.Equals("1"))
                {
                    OnReplyClick("支持楼主");
                }
                else
                {
                    OnReplyClick("支持" + Floor + "楼");
                }
            }
        }

        private void BtnNoWordClick(object sender, EventArgs e)
        {
            if (OnReplyClick != null)
            {
                if (Floor.Equals("1"))
                {
                    OnReplyClick("不好说");
                }
                else
                {
                    OnReplyClick(Floor + "楼不好说");
                }
            }
        }

        private void BtnAgainstClick(object sender, EventArgs e)
        {
            if (OnReplyClick != null)
            {
                if (Floor.Equals("1"))
                {
                    OnReplyClick("反对楼主");
                }
                else
                {
                    OnReplyClick("反对" + Floor + "楼");
                }
            }
        }
        #endregion

        /// <summary>
        /// 根据该条内容计算需要高度
        /// </summary>
        /// <returns></returns>
        public int GetHeightByContent()
        {
            Graphics g = this.CreateGraphics();
            int sum = 0;
            // Each '\n'-separated line counts as one row, plus one more row for every break
            // inserted to keep it within Width minus 65 pixels.
            string[] tempstr = Content.Split('\n');
            string tmp = "";
            foreach (string sb2 in tempstr)
            {
                sum++;
                string sb = sb2;
                int start = 0;
                int indenc = 0;
                for (int loop = 0; loop < sb2.Length; loop++)
                {
                    // Measures the run from start through loop. Once it exceeds the limit, a break
                    // goes before character loop and that character starts the next run.
                    if ((int)g.MeasureString(sb2.Substring(start, loop - start + 1), QuoteFontManager.CurrentQuoteFont.Font10).Width > this.Width - 15 - 50)
                    {
                        // indenc counts the breaks already inserted into sb, which shifts each new
                        // insert position past them.
                        sb = sb.Insert(loop + indenc, "\n");
                        start = loop;
                        indenc++;
                    }
                }
                tmp += sb + "\n";
                sum += indenc;
            }
            rowstring = tmp;
            // Five rows are added beyond the text rows; for example, two lines with one wrap give
            // sum 3 and a height of 8 Font10 line heights.
            return (sum + 5) * QuoteFontManager.CurrentQuoteFont.Font10.Height;
        }

        /// <summary>
        /// 大小变更是重绘内容
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {

            // Only repaints; rowstring keeps its old breaks until GetHeightByContent runs again.
            this.Invalidate();
            base.OnSizeChanged(e);
        }
    }
}
