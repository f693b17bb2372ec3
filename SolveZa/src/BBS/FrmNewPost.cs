/*
 * Builds a four-character captcha with a cryptographic random generator, draws it into picCode,
 * and checks the typed answer before the form passes the stock code, title and content to
 * BBSManager.NewPost. The expected answer lives in _randomCode and is replaced whenever
 * GenerRandomCode runs: on construction, on a wrong answer, on clear, and on the refresh link.
 * Input is compared in lower case, so the answer is case-insensitive. On success the form closes
 * with DialogResult.OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;

namespace SolveZa.BBS
{
    /// <summary>
    /// 发表新主题窗体
    /// </summary>
    public partial class FrmNewPost : Form
    {
        #region 成员变量
        /// <summary>
        /// 股票代码
        /// </summary>
        private string _code;
        /// <summary>
        /// 随机验证码字符串
        /// </summary>
        private string _randomCode;
        #endregion

        #region 构造函数
       
        public FrmNewPost()
        {
            // InitializeComponent must run first, because GenerRandomCode draws into picCode,
            // which it creates.
            InitializeComponent();
            GenerRandomCode();
        }
        #endregion

        #region 属性
        /// <summary>
        /// The stock code is passed unchanged as the first argument of BBSManager.NewPost.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        private string RandomCode{
            get { return _randomCode; }
            set { _randomCode = value; }
        }

        #endregion 
        #region 公共方法
        /// <summary>
        /// 生成验证码随机字符串
        /// </summary>
        private void GenerRandomCode()
        {
            // Reset before appending, so each call yields exactly four characters.
            _randomCode = string.Empty;
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    rng.GetBytes(buffer);
                    // Masking with int.MaxValue clears the sign bit, so number is never negative
                    // and the modulo results below stay in 0..9 and 0..25.
                    int number = BitConverter.ToInt32(buffer, 0) & int.MaxValue;

                    // The parity of the same random value picks digit or letter. Example: 14 is
                    // even, so the character is '0' + 4 = '4'; 37 is odd, so it is 'A' + 11 = 'L'.
                    if (number % 2 == 0)
                    {
                        _randomCode += (char)('0' + (char)(number % 10));
                    }
                    else
                    {
                        _randomCode += (char)('A' + (char)(number % 26));
                    }
                }
            }
            // Lowercasing the stored answer matches the ToLower applied to the typed text in
            // btnPost_Click.
            _randomCode = _randomCode.ToLower();
            CreateCheckCodeImage(RandomCode);
        }

        /// <summary>
        ///  画图片，验证码 
        /// </summary>
        /// <param name="checkCode">数字字母0-9,A-Z</param>
        private void CreateCheckCodeImage(string checkCode)
        {
            if (checkCode == null || checkCode.Trim() == String.Empty)
                return;
            //末尾加2.5个字符的宽度是为了防止生成的验证码图片的宽度，不能显示完整。保证图片的正常显示
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(Convert.ToInt32(Math.Ceiling(checkCode.Length * 12.5)), 22);
            Graphics g = Graphics.FromImage(image);

            try
            {
                //生成随机生成器
                Random random = new Random();
                //清空图片背景色
                g.Clear(Color.White);

                //画图片的背景噪音线
                for (int i = 0; i < 25; i++)
                {
                    int x1 = random.Next(image.Width);
                    int x2 = random.Next(image.Width);
                    int y1 = random.Next(image.Height);
                    int y2 = random.Next(image.Height);

                    g.DrawLine(new Pen(Color.Silver), x1, y1, x2, y2);
                }

                Font font = new System.Drawing.Font("Arial", 12, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
                System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height),
                 Color.Blue, Color.DarkRed, 1.2f, true);
                g.DrawString(checkCode, font, brush, 2, 2);

                //画图片的前景噪音点
                for (int i = 0; i < 100; i++)
                {
                    int x = random.Next(image.Width);
                    int y = random.Next(image.Height);

                    image.SetPixel(x, y, Color.FromArgb(random.Next()));
                }

                //画图片的边框线
                g.DrawRectangle(new Pen(Color.Silver), 0, 0, image.Width - 1, image.Height - 1);

                //保存图片数据
                MemoryStream stream = new MemoryStream();
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
               
                // The GIF bytes in the stream are decoded into a new Image, so the displayed
                // picture does not depend on the bitmap disposed in finally.
                this.picCode.Image = Image.FromStream(stream);
            }
            finally
            {
                g.Dispose();
                image.Dispose();
            }

        }
        
        #endregion 
        #region 事件处理
        private void btnPost_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtTitle.Text))
            {
                MessageBox.Show("标题不能为空");
                return;
            }
            if (string.IsNullOrEmpty(this.txtContent.Text))
            {
                MessageBox.Show("内容不能为空");
                return;
            }
            // The typed text is lowercased before comparing, so "A1B2" matches the stored "a1b2".
            // A wrong answer clears the box and draws a new code, so each code allows one try.
            if (string.IsNullOrEmpty(this.txtCode.Text) || !this.txtCode.Text.ToLower().Equals(this.RandomCode))
            {
                MessageBox.Show("验证码不正确");
                this.txtCode.Text =string.Empty;
                GenerRandomCode();
                return;
            }
            // The status label is shown before NewPost runs and is hidden again only on failure,
            // since a successful post closes the form.
            this.lblStatus.Visible = true;
            bool success = BBSManager.NewPost(Code, this.txtContent.Text, this.txtTitle.Text);
            if (success)
            {
                if (MessageBox.Show("发送成功，请稍候刷新查看", "提示", MessageBoxButtons.OK) == DialogResult.OK)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                this.lblStatus.Visible = false;
                MessageBox.Show("发生错误，稍候再试", "提示", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Unlike a wrong answer, this also clears the title and content before drawing a new code.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.txtTitle.Text = string.Empty;
            this.txtContent.Text = string.Empty;
            this.txtCode.Text = string.Empty;
            GenerRandomCode();
        }

        private void llblRefreshCode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GenerRandomCode();
        }

        #endregion
    }
}
