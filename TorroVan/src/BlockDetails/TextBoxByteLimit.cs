/*
 * A TextBox that limits input by encoded byte count instead of character count. WndProc intercepts
 * typed characters and paste messages and drops any whose result would pass MaxByteLength,
 * deciding through CheckByteLengthFlow, which measures text with GetByteLength. RealText returns
 * the current text cut down to the byte limit. A MaxByteLength of 0 turns all of this off.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LanraVel;

namespace TorroVan.BlockDetails
{
    [ToolboxItem(true)]
    public class TextBoxByteLimit : System.Windows.Forms.TextBox
    {
        const int WM_CONTEXTMENU = 0x7B;
        const int WM_CHAR = 0x0102;
        const int WM_CUT = 0x0300;
        const int WM_COPY = 0x0301;
        const int WM_PASTE = 0x0302;
        const int WM_CLEAR = 0x0303;
        const int WM_UNDO = 0x0304;

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        } 
        #endregion

        /// <summary>
        /// 0 means unlimited. The setter does not trim text already in the box, so RealText is the
        /// way to read a value that fits.
        /// </summary>
        private int _maxByteLength = 0;
        /// <summary>
        /// 获取或设置用户可在文本框控件中键入或粘贴的最大字节数。0 为允许无限长度。
        /// </summary>
        [Description("获取或设置用户可在文本框控件中键入或粘贴的最大字节数。0 为允许无限长度。"), ]
        public int MaxByteLength
        {
            get { return _maxByteLength; }
            set { _maxByteLength = value; }
        }
        [Browsable(false)]
        public string RealText
        {
            get 
            {
                if (_maxByteLength == 0)
                    return this.Text;
                if (_maxByteLength >= GetByteLength(this.Text))
                    return this.Text;
                string tmpstring = this.Text;
                if (string.IsNullOrEmpty(tmpstring))
                    return tmpstring;
                char[] realchar = tmpstring.ToCharArray();
                StringBuilder str=new StringBuilder ();
                int bytes=0;
                // bytes only grows, so once a character pushes the total past the limit, every
                // later character is skipped too. Example: with a limit of 5 and three characters
                // of 2 bytes each, the totals are 2, 4 and 6, so only the first two characters are
                // kept.
                for (int i=0;i<realchar.Length ;i++)
                {
                    bytes = bytes + GetByteLength(realchar[i].ToString());
                    if (_maxByteLength>=bytes)
                    {
                        str.Append (realchar [i]);
                    }
                }
                return str.ToString();
            }
        }
        public TextBoxByteLimit()
            : base()
        {
            InitializeComponent();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (_maxByteLength == 0)
            {
                base.WndProc(ref m);
                return;
            }
            switch (m.Msg)
            {
                case WM_CHAR:
                    int KeyInput = (int)m.WParam;
                    // Backspace and the Ctrl+H, Ctrl+X, Ctrl+V, Ctrl+Z and Ctrl+C control codes
                    // pass through unmeasured, so editing keys keep working.
                    bool isBackSpace = KeyInput == 0x08;
                    bool isCutCopyPaste = KeyInput == 0x18 || KeyInput == 0x16 || KeyInput == 0x1A || KeyInput == 0x03;
                    if (!isBackSpace && !isCutCopyPaste)
                    {
                        char newChar = (char)KeyInput;
                        if (CheckByteLengthFlow(newChar.ToString()))
                        {
                            // Returning without calling base.WndProc discards the message, so the
                            // character never reaches the box.
                            return;
                        }
                    }
                    base.WndProc(ref m);
                    break;

                case WM_PASTE:
                    IDataObject iData = Clipboard.GetDataObject();
                    // Clipboard content that is not text skips the check and goes straight to the
                    // default handler.
                    if (iData.GetDataPresent(DataFormats.Text))
                    {
                        string newString = (string)iData.GetData(DataFormats.Text);
                        if (CheckByteLengthFlow(newString))
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                    }
                    base.WndProc(ref m);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// 检查当前输入的byte数，是否满足ＭａｘByteLength
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool CheckByteLengthFlow(string text)
        {
            int newBytes = GetByteLength(text);
            int oldBytes = GetByteLength(this.Text);
            int selBytes = GetByteLength(this.SelectedText);
            // True means overflow. The selection is subtracted because typed or pasted text
            // replaces it. Example: with a limit of 10, 8 bytes of text, 2 of them selected, and a
            // 1-byte character, the result is 8 - 2 + 1 = 7, which is allowed.
            return (_maxByteLength < (oldBytes - selBytes + newBytes));
        }

        /// <summary>
        /// 获取byte数
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int GetByteLength(string text)
        {
            // Counts depend on Encoding.Default, the platform default encoding, so the same
            // character can measure differently on different systems.
            return Encoding.Default.GetBytes(text).Length;
        }
    }
}
