/*
 * Shows a borderless dialog where the user edits a comma-separated list of tag names. Existing
 * tags are drawn above the text box, and clicking one toggles it in the list. The text box and the
 * public articlesOfTag list are kept in step both ways. Every text change reparses the text into
 * the list, and every click on a drawn tag edits the list and then rewrites the text through
 * LoadTagNames. Painting goes through OnPaint into a cached BufferedGraphics, which also rebuilds
 * the tag rectangles that the mouse handlers hit-test; articlesOfTag is cleared in Dispose, so it
 * has to be read before then.
 */
using System;
using LorreLio;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LanraVel;
using CyriTo;

namespace RaltaZa
{
    public class CustomTagManager:EMBaseForm
    {
        #region 绘图方面

        private IContainer components;
        /// <summary>
        /// Where the background picture is drawn; Initialize sets it each paint from the current
        /// form Size.
        /// </summary>
        private Rectangle winBackgroundPictureRegion;
        private readonly ImgHelper imgHelper;
        private Image winBackgroundPicture;
        /// <summary>
        /// Vertical offset shared by Adjust, which uses it as the amount the window grows, and
        /// Draw, which sets it to the height taken by the tag rows before placing the entry label.
        /// </summary>
        private int moveY;
        public TextBox customTagName;
        public  RSSButton rssButtonOK;
        public  RSSButton rssButtonCancel;
        /// <summary>
        /// Tags to draw; the constructor replaces this with the caller's list itself, not a copy.
        /// </summary>
        List<NodeBase> tags = new List<NodeBase>();
        Font commonFont = new Font("宋体", 10f);
        private const int tagMargin = 20;
        /// <summary>
        /// Display name to drawn rectangle, rebuilt on every Draw and read by the MouseMove hit
        /// test; tags sharing a display name share one entry.
        /// </summary>
        Dictionary<string, Rectangle> stringRectangles = new Dictionary<string, Rectangle>();
        /// <summary>
        /// A click counts only when the left button is released at exactly this point.
        /// </summary>
        private Point mouseDownLocation;
        /// <summary>
        /// Name of the tag under the cursor, or null; updated only while no mouse button is held.
        /// </summary>
        private string tagName;
        /// <summary>
        /// Scratch builder shared by the text parser and LoadTagNames; each empties it before use.
        /// </summary>
        StringBuilder tagNameOfText=new StringBuilder ();
        /// <summary>
        /// Tag names currently entered, in text order, possibly with duplicates if the text repeats
        /// a name.
        /// </summary>
        public List<string> articlesOfTag = new List<string>();

        #region GDI创建的资源，一定要对其进行资源的释放
        /// <summary>
        /// A single pen and brush are reused by GetPen and GetBrush and released in Dispose.
        /// </summary>
        private Pen pen;
        private SolidBrush brush;
        /// <summary>
        /// Size the current buffer was allocated for; a different form Size makes MyBuffer
        /// reallocate.
        /// </summary>
        private Size bufferSize;
        private BufferedGraphics myBuffer;
        private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
        #endregion


        /// <summary>
        /// The value "无" means no existing tags; any other value goes into the text box, whose
        /// TextChanged handler (wired in InitializeComponent, which must run first) splits it into
        /// articlesOfTag. Mouse handlers and window growth are set up only when at least one tag is
        /// given, so with an empty list clicks do nothing and the layout keeps its designer size.
        /// </summary>
        public CustomTagManager(List<NodeBase> tags, string articlesOfTag, ImgHelper imgHelper)
        {
            InitializeComponent();
            this.imgHelper = imgHelper;
            if(articlesOfTag !="无")
            {
                customTagName.Text = articlesOfTag;
            }

            if (tags.Count != 0)
            {

                this.MouseMove += CustomTagManager_MouseMove;
                this.MouseDown += CustomTagManager_MouseDown;
                this.MouseUp += CustomTagManager_MouseUp;

                this.tags = tags;
                Adjust();
            }
            InitializeImg();
            
            
        }

        #region Gdi资源创建
        /// <summary>
        /// 获取画笔实例
        /// </summary>
        /// <param name="color">色彩颜色</param>
        /// <returns></returns>
        public Pen GetPen(Color color)
        {
            // One pen is created on first use and only recolored afterward, so a pen returned
            // earlier takes the color of the latest call.
            if (pen == null) { pen = new Pen(color); }
            pen.Color = color;
            return pen;
        }
        /// <summary>
        /// 获取画刷实例。
        /// </summary>
        /// <param name="color">画刷颜色</param>
        /// <returns></returns>
        public SolidBrush GetBrush(Color color)
        {
            // Same caching as GetPen: the returned brush is shared, so draw with it before asking
            // for another color.
            if (brush == null) { brush = new SolidBrush(color); }
            brush.Color = color;
            return brush;
        }
        /// <summary>
        /// 内存绘图
        /// </summary>
        public BufferedGraphics MyBuffer
        {
            get
            {
                // After a resize the old buffer no longer matches, so it is disposed; a new one is
                // then allocated over a fresh Graphics for the form, covering 0,0 to the current
                // Size.
                if ((bufferSize != Size) && (myBuffer != null))
                {
                    myBuffer.Dispose();
                    myBuffer = null;
                }
                bufferSize = Size;
                if (myBuffer == null) myBuffer = currentContext.Allocate(this.CreateGraphics(), new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));

                return myBuffer;
            }
        }
        #endregion

        

        #endregion

        private void CustomTagManager_Load(object sender, EventArgs e)
        {
            // Rewrites the text box from articlesOfTag once the form loads; the rewritten text
            // ends with a comma, which the parser ignores.
            LoadTagNames();
        }


        private void rssButtonOK_Click(object sender, EventArgs e)
        {
            // For a form shown with ShowDialog, setting DialogResult ends the dialog; Cancel also
            // calls Close.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void rssButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The background picture is fetched again before every paint, then the whole form is
            // redrawn into the buffer.
            Initialize();
            Draw();
        }

        private void CustomTagManager_MouseMove(object sender, MouseEventArgs e)
        {
            // Hit testing runs only while no button is held, so tagName stays fixed between a
            // press and its release.
            if (e.Button == MouseButtons.None)
            {
                bool isInStringRectangles = false;
                foreach (KeyValuePair<string, Rectangle> item in stringRectangles)
                {
                    if (item.Value.Contains(e.Location))
                    {
                        isInStringRectangles = true;
                        tagName = item.Key;
                        break;
                    }

                }
                if (isInStringRectangles)
                {
                    Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                    tagName = null;
                }
            }
        }

        private void CustomTagManager_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDownLocation = e.Location;
            }
        }

        private void CustomTagManager_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A drag, where the release point differs by even one pixel, is ignored.
                if (mouseDownLocation == e.Location)
                {
                    bool isAddTag = true;
                    if (!string.IsNullOrEmpty(tagName))
                    {
                        // Toggle: a name already in the list has its first occurrence removed,
                        // otherwise it is appended; the text box is then rewritten, which triggers
                        // a reparse.
                        foreach (string str in articlesOfTag)
                        {
                            if (str == tagName)
                            {
                                isAddTag = false;
                                break;
                            }

                        }

                        if (isAddTag)
                        {
                            articlesOfTag.Add(tagName);
                        }
                        else
                        {
                            articlesOfTag.Remove(tagName);
                        }
                        LoadTagNames();
                    }



                }
            }

        }

        private void customTagName_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds articlesOfTag from scratch on every edit. The trimmed text is split on
            // ASCII and full-width commas, empty pieces are dropped, and inner spaces stay part of
            // a name. Example: "a,,b，c " trims to "a,,b，c" and gives [a, b, c]; "x, y" gives [x, "
            // y"].
            articlesOfTag.Clear();
            tagNameOfText.Length = 0;

            TextBox textBox = sender as TextBox;
            string text = textBox.Text.Trim();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i].ToString() == "," || text[i].ToString() == "，")
                {
                    if (tagNameOfText.Length != 0)
                    {
                        articlesOfTag.Add(tagNameOfText.ToString());
                        tagNameOfText.Length = 0;
                    }
                }
                else
                {
                    tagNameOfText.Append(text[i]);
                    // The last piece has no comma after it, so it is added when the final
                    // character is reached.
                    if (i == text.Length - 1)
                    {
                        articlesOfTag.Add(tagNameOfText.ToString());
                    }

                }
            }
            
        }
        void LoadTagNames()
        {
            // Writes each name followed by a comma, e.g. [a, b] becomes "a,b,"; setting Text then
            // fires the parser, which reparses that text into articlesOfTag.
            tagNameOfText.Length = 0;
            foreach (string str in articlesOfTag)
            {
                tagNameOfText.Append(str);
                tagNameOfText.Append(",");
            }
            customTagName.Text = tagNameOfText.ToString();
        }

        #region 窗体绘图
        private void Draw()
        {
           
            // Reset so that with no tags the entry label sits at y 10.
            moveY = 0;
            BufferedGraphics buffer = MyBuffer;
            Graphics g = buffer.Graphics;
            g.Clear(this.BackColor);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;


            if (winBackgroundPicture != null)
                g.DrawImage(winBackgroundPicture, winBackgroundPictureRegion);
            stringRectangles.Clear();
            int count;
            if ((count = tags.Count) != 0)
            {
                g.DrawString("已有的标签:", commonFont, GetBrush(Color.Black), new Rectangle(new Point(15, 10), new Size(80, 12)));
                //繪圖
                int moveX = 0;
                int moveY = 0;
                Size currentTagSize;
                // Tags flow left to right from x 15, y 30; each tag starts after the previous
                // tag's measured width, and when that running x passes the client width minus 20
                // the row advances by the previous tag's height. Example: in a 292-wide client the
                // limit is 272; after tags 100 and 120 wide the third starts at x 235, and if it
                // is 60 wide the running x reaches 280, so the fourth starts a new row at x 15.
                for (int i = 0; i < count; i++)
                {
                    if (i != 0)
                    {
                        SizeF size;
                        size = g.MeasureString(tags[i - 1].DisplayName, commonFont);
                        currentTagSize = size.ToSize();
                        moveX += currentTagSize.Width;
                        if (moveX > this.ClientSize.Width - 20)
                        {
                            moveY += currentTagSize.Height;
                            moveX = 0;
                        }
                    }

                    string str = tags[i].DisplayName;
                    Rectangle rectangle;
                    // The rectangle is one pixel larger than the measured text in each dimension
                    // and doubles as the click target.
                    rectangle = new Rectangle(new Point(15 + moveX, 30 + moveY), g.MeasureString(str, commonFont).ToSize() + new Size(1, 1));
                    // A later tag with the same DisplayName replaces the earlier rectangle.
                    stringRectangles[str] = rectangle;
                    g.DrawString(str, commonFont, GetBrush(Color.Blue), rectangle);

                }
                // Places the label below the last row: the row offset plus tagMargin plus 30, so a
                // single row gives 50 and the label lands at y 60.
                this.moveY = moveY + tagMargin + 30;

            }
            g.DrawString("请输入标签名称，用逗号分隔:", commonFont, GetBrush(Color.Black), new Rectangle(new Point(15, 10 + this.moveY), new Size(200, 12)));
            

            
            buffer.Render();
        }
        private void Initialize()
        {
            winBackgroundPicture = imgHelper.WinBackgroundPicture;
           // Starts 2 pixels past the top and left edges; adding 2 to each dimension keeps the
           // right and bottom edges at the form's size.
           winBackgroundPictureRegion = new Rectangle(new Point(-2, -2), new Size(this.Size.Width + 2, this.Size.Height + 2));


        }

        private void Adjust()
        {
            // Estimates the tag rows before the first paint with a temporary Graphics. Each tag
            // adds its width plus tagMargin, and a row is added when the total passes the form
            // width; the starting 55 (tagMargin + 35) reserves room for the heading. The client
            // area grows by the result, and the text box and both buttons move down by the same
            // amount, keeping their spacing.
            using (Graphics g = this.CreateGraphics())
            {
                moveY = tagMargin + 35;
                Size currentTagSize;
                int moveX = 0;

                foreach (NodeBase tag in tags)
                {

                    currentTagSize = g.MeasureString(tag.DisplayName, commonFont).ToSize();
                    moveX += currentTagSize.Width + tagMargin;
                    if (moveX > this.Size.Width)
                    {
                        moveY += currentTagSize.Height;
                        moveX = 0;
                    }

                }
                this.ClientSize = new Size(ClientSize.Width, ClientSize.Height + moveY);
                customTagName.Location = new Point (customTagName.Location.X, customTagName.Location.Y + moveY);
                rssButtonCancel.Location = new Point(rssButtonCancel.Location.X, rssButtonCancel.Location.Y + moveY);
                rssButtonOK.Location = new Point(rssButtonOK.Location.X, rssButtonOK.Location.Y + moveY);
            }
        }
        private void InitializeImg()
        {
            // Both buttons use the same image set; the Normal image serves both the resting and
            // the mouse-left states.
            rssButtonOK.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
            rssButtonOK.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
            rssButtonOK.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
            rssButtonOK.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];

            rssButtonCancel.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
            rssButtonCancel.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
            rssButtonCancel.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
            rssButtonCancel.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
        }
        #endregion

        #region 资源的释放
        protected override void Dispose(bool disposing)
        {
            try
            {

             

                #region 释放GDI的资源
                // Resources are released and collections cleared regardless of disposing; any
                // exception is logged locally so the designer components and the base form are
                // still disposed.
                if (myBuffer != null) myBuffer.Dispose();


                if (pen != null) pen.Dispose();

                if (brush != null) brush.Dispose();
                #endregion

                // tags is the list the constructor received, so this empties the caller's list
                // too.
                if (this.tags != null) this.tags.Clear();

                if (stringRectangles != null) stringRectangles.Clear();
                if (articlesOfTag != null) articlesOfTag.Clear();
             
            }
            catch (Exception ex)
            {
                LogWriter.Write("阅读器CustomTagManager", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Local);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }

        #endregion


        #region 窗体自动生成代码
        /// <summary>
        /// Designer layout: the text box sits at y 25 and the buttons at y 54, positions that
        /// Adjust shifts down; TextChanged is wired here, before the constructor sets the initial
        /// text.
        /// </summary>
        private void InitializeComponent()
        {
            this.customTagName = new System.Windows.Forms.TextBox();
            this.rssButtonCancel = new RaltaZa.RSSButton();
            this.rssButtonOK = new RaltaZa.RSSButton();
            this.SuspendLayout();
            // 
            // newFeedName
            // 
            this.customTagName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.customTagName.Location = new System.Drawing.Point(15, 25);
            this.customTagName.Name = "newFeedName";
            this.customTagName.Size = new System.Drawing.Size(260, 21);
            this.customTagName.TabIndex = 1;
            this.customTagName.TextChanged += new System.EventHandler(this.customTagName_TextChanged);
            // 
            // rssButtonCancel
            // 
            this.rssButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.rssButtonCancel.Font = new System.Drawing.Font("宋体", 9F);
            this.rssButtonCancel.Location = new System.Drawing.Point(153, 54);
            this.rssButtonCancel.Name = "rssButtonCancel";
            this.rssButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.rssButtonCancel.TabIndex = 3;
            this.rssButtonCancel.Text = "取消";
            this.rssButtonCancel.Click += new System.EventHandler(this.rssButtonCancel_Click);
            // 
            // rssButtonOK
            // 
            this.rssButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.rssButtonOK.Font = new System.Drawing.Font("宋体", 9F);
            this.rssButtonOK.Location = new System.Drawing.Point(72, 54);
            this.rssButtonOK.Name = "rssButtonOK";
            this.rssButtonOK.Size = new System.Drawing.Size(75, 23);
            this.rssButtonOK.TabIndex = 2;
            this.rssButtonOK.Text = "确定";
            this.rssButtonOK.Click += new System.EventHandler(this.rssButtonOK_Click);
            // 
            // CustomTagManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 95);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Load += new System.EventHandler(this.CustomTagManager_Load);
            this.Controls.Add(this.rssButtonCancel);
            this.Controls.Add(this.rssButtonOK);
            this.Controls.Add(this.customTagName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomTagManager";
            this.Text = "标签管理";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
