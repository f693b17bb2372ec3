/*
 * Dialog for entering annotation text together with its colour and pixel size. The constructor
 * applies the incoming colour, size and text. Pressing OK raises ConfirmBtnClicked with the text,
 * InputSize and the colour swatch's BackColor, then closes. Cancel and Escape close without
 * raising it. The size combo offers 8 to 24 pixels in steps of 2. Selecting a size and picking a
 * colour both restyle the text box at once, so it works as a live preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 绘制文本内容的配置界面
    /// </summary>
    public class DrawTextConfigForm : EMBaseForm
    {
        #region
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 输入内容框
        /// </summary>
        public TextBox InputTextBox;
        # endregion
        #region
        /// <summary>
        /// 标记颜色配置的文本
        /// </summary>
        private Label label1;
        /// <summary>
        /// 标记文字大小配置的文本
        /// </summary>
        private Label label2;
        /// <summary>
        /// 确定按钮
        /// </summary>
        private Button button1;
        /// <summary>
        /// 取消按钮
        /// </summary>
        private Button button2;
        /// <summary>
        /// 字号选择框
        /// </summary>
        private ComboBox comboBoxFontSize;
        /// <summary>
        /// 颜色选择框
        /// </summary>
        private ComboBox comboBoxColor;
        /// <summary>
        /// 颜色选择控件
        /// </summary>
        private ColorDialog _colorDialog;
        # endregion
        /// <summary>
        /// 大小
        /// </summary>
        private int _inputSize;
        /// <summary>
        /// 文本框初始字体像素
        /// </summary>
        private readonly object[] _fontsizeArray = new object[] {
                                   "8像素","10像素","12像素",
                                   "14像素","16像素","18像素",
                                   "20像素","22像素","24像素"};
        /// <summary>
        /// 判断确认按钮是否被点击，并将三个参数传递出去
        /// </summary>
        public delegate void ConfirmBtnDelegate(string message, int fontsize, Color color);
        /// <summary>
        /// Backing delegate for ConfirmBtnClicked; it is invoked only from button1_Click.
        /// </summary>
        private ConfirmBtnDelegate cf;

        /// <summary>
        /// 传入颜色，字号和文本3个参数，生成对话框
        /// </summary>
        public DrawTextConfigForm(Color color, int fontsize = 12, string str = "")
        {
            InitializeComponent();
            ShowInTaskbar = false;
            ShowIcon = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            _colorDialog = new ColorDialog();
            comboBoxFontSize.Items.AddRange(_fontsizeArray);
            comboBoxFontSize.SelectedIndex = 2;//默认选择12像素
            // The handler is attached before InputSize is set, so a size that changes the selected
            // item also updates the text box font through it.
            comboBoxFontSize.SelectedIndexChanged += new EventHandler(comboBoxFontSize_SelectedIndexChanged);
            // Example: fontsize 16 selects "16像素" (index 4), and the handler applies 16. Fontsize
            // 13 has no entry, so the combo stays at 12 while _inputSize becomes 13, and the next
            // line still uses 13.
            InputSize = fontsize;
            InputTextBox.Font = new Font("微软雅黑", InputSize);
            comboBoxColor.BackColor = color;
            comboBoxColor.BackColorChanged += new EventHandler(comboBoxColor_BackColorChanged);
            // comboBoxColor acts only as a colour swatch: DropDownHeight is 1 and clicking it
            // opens the ColorDialog, so its BackColor is the chosen colour.
            comboBoxColor.ForeColor = Color.Transparent;
            InputTextBox.ForeColor = comboBoxColor.BackColor;
            if (!string.IsNullOrEmpty(str))
            {
                InputTextBox.Text = str;
            }
        }

        /// <summary>
        /// 初始化各个控件
        /// </summary>
        private void InitializeComponent()
        {
            this.InputTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
            this.comboBoxColor = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // InputTextBox
            // 
            this.InputTextBox.Location = new System.Drawing.Point(1, 12);
            this.InputTextBox.Multiline = true;
            this.InputTextBox.Name = "InputTextBox";
            this.InputTextBox.Size = new System.Drawing.Size(383, 127);
            this.InputTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 146);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "颜色";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(131, 146);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "大小";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(258, 141);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(55, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(319, 141);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(55, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Location = new System.Drawing.Point(166, 141);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(71, 20);
            this.comboBoxFontSize.TabIndex = 5;
            // 
            // comboBoxColor
            // 
            this.comboBoxColor.DropDownHeight = 1;
            this.comboBoxColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxColor.FormattingEnabled = true;
            this.comboBoxColor.IntegralHeight = false;
            this.comboBoxColor.Location = new System.Drawing.Point(47, 141);
            this.comboBoxColor.Name = "comboBoxColor";
            this.comboBoxColor.Size = new System.Drawing.Size(65, 20);
            this.comboBoxColor.TabIndex = 6;
            this.comboBoxColor.Click += new System.EventHandler(this.comboBox2_Click);
            // 
            // DrawTextConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(386, 169);
            this.Controls.Add(this.comboBoxColor);
            this.Controls.Add(this.comboBoxFontSize);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.InputTextBox);
            this.Name = "DrawTextConfigForm";
            this.Text = "文字属性配置框";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// 取消
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 接受大小参数，，同时改变文字框的字体
        /// </summary>
        public int InputSize
        {
            get
            {
                return _inputSize;
            }
            set
            {
                // GetFontSize first overwrites _inputSize with the combo's current size. The
                // comparison is therefore against the displayed size, and the combo moves only
                // when the value differs and has a matching entry. The final assignment keeps the
                // requested value even when it has no entry.
                if (GetFontSize())
                {
                    if (value != _inputSize)
                    {
                        int index = comboBoxFontSize.Items.IndexOf(value + "像素");
                        if (index >= 0)
                        {
                            comboBoxFontSize.SelectedIndex = index;
                        }
                    }
                }
                _inputSize = value;
            }
        }

        /// <summary>
        /// 确认按钮被点击触发的事件
        /// </summary>
        public event ConfirmBtnDelegate ConfirmBtnClicked
        {
            add
            {
                // Lock-free subscribe: it retries CompareExchange until cf is unchanged between
                // the read and the swap, so concurrent add or remove calls are not lost. The
                // remove accessor below uses the same loop.
                ConfirmBtnDelegate temp = cf;
                ConfirmBtnDelegate comparand;
                do
                {
                    comparand = temp;
                    temp = System.Threading.Interlocked.CompareExchange(ref cf, (ConfirmBtnDelegate)Delegate.Combine(comparand, value), comparand);
                }
                while (temp != comparand);
            }
            remove
            {
                ConfirmBtnDelegate temp = cf;
                ConfirmBtnDelegate comparand;
                do
                {
                    comparand = temp;
                    temp = System.Threading.Interlocked.CompareExchange(ref cf, (ConfirmBtnDelegate)Delegate.Remove(comparand, value), comparand);
                }
                while (temp != comparand);
            }
        }

        /// <summary>
        /// 获取Form里combo控件返回的大小
        /// </summary>
        private bool GetFontSize()
        {
            // Strips the unit suffix from the shown item and writes the parsed number straight
            // into _inputSize. On failure TryParse stores 0 and returns false.
            string s = comboBoxFontSize.Text.Replace("像素", "");
            return int.TryParse(s, out _inputSize);
        }

        /// <summary>
        /// 颜色改变时触发
        /// </summary>
        private void comboBoxColor_BackColorChanged(object sender, EventArgs e)
        {
            InputTextBox.ForeColor = comboBoxColor.BackColor;
        }

        /// <summary>
        /// 选择颜色并改变文本框的颜色
        /// </summary>
        private void comboBox2_Click(object sender, EventArgs e)
        {
            // The colour is applied only when the dialog is confirmed with OK.
            if (this._colorDialog.ShowDialog() == DialogResult.OK)
                comboBoxColor.BackColor = _colorDialog.Color;
        }

        /// <summary>
        /// 当字号改变时同时改变下面的样例字体
        /// </summary>
        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GetFontSize())
            {
                // The font is rebuilt only when the selected text parses as a number.
                InputTextBox.Font = new Font("微软雅黑", _inputSize);
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (cf != null)
            {
                // Subscribers receive the current text, InputSize and the swatch colour; with no
                // subscribers the form simply closes.
                cf(InputTextBox.Text, InputSize, comboBoxColor.BackColor);
            }
            this.Close();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Escape closes the dialog like Cancel, without raising ConfirmBtnClicked.
            if (e.KeyData == Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
