/*
 * Collects the parameters for indexing an indicator (base period, base point and base-period
 * length) and returns them as an IndexFormula, and separately provides a flat button that draws
 * its background from slices of one sprite image. The dialog is built either from a view's current
 * selection or from an existing formula. Both paths run the parameterless constructor first, so
 * the controls exist before they are filled. Confirm reads the controls, copies the stored date
 * range, format and frequency into a new formula, sets ReturnFormula and closes. ImageButton keeps
 * a state field that its mouse and focus handlers move between up, focus and down, redrawing the
 * image each time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Utility;
using SimpleButton = DevExpress.XtraEditors.SimpleButton;
using TextEdit = DevExpress.XtraEditors.TextEdit;

namespace ZalroVo.Uctrol.PopupWindow
{
    public  class IndexWindow : ExtendXtraFrom
    {
        public override SimpleButton BtnCancel
        {
            get { return this.btnCancel; }
        }

        public override SimpleButton BtnOption
        {
            get { return this.btnOption; }

        }

        public override DevExpress.XtraEditors.SimpleButton BtnConfirm
        {
            get { return this.btnConfirm; }
        }

        /// <summary>
        /// Set by either constructor and copied unchanged into the formula on confirm, so a
        /// re-opened formula keeps the range and format it was created with.
        /// </summary>
        private DateTime _minDate;
        private DateTime _maxDate;
        private string _dateFormat=string.Empty;
        private DataFrequency _frequency;
        private MacroIndicator _operatedIndicator;

        private IContainer components;
        private Panel panel1;
        private SimpleButton btnOption;
        private SimpleButton btnCancel;
        private SimpleButton btnConfirm;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        /// <summary>
        /// spinEdit1 is a plain TextEdit holding the base-period length (starts at 1, disabled);
        /// textEdit1 is the SpinEdit holding the base point, limited to 1 through 1000.
        /// </summary>
        private TextEdit spinEdit1;
        private LabelControl lblUnit;
        private SpinEdit textEdit1;
        private SetCustomSpin customSpin1;

        public IndexWindow()
        {
            InitializeComponent();
            this.BaseInit();
        }

        /// <summary>
        /// Uses the same bracket format as FormulaExpress in btnConfirm_Click, so the two stay in
        /// step; for example, a display of "2010" with base point 100 gives "[2010值设为100]".
        /// </summary>
        public override void RenameIndicator()
        {
            SuffixName = new StringBuilder().AppendFormat("[{0}值设为{1}]", customSpin1.DisplayText,
                                                          textEdit1.Text).ToString();
        }
        
        public IndexWindow(MacroIndustryView macroIndustry)
            : this()
        {
            ///指数化默认的时间格式来自于源数据

            OwnerControl = macroIndustry;
            // Only the last selected indicator is used; an empty selection makes index -1 and the
            // list indexer throws ArgumentOutOfRangeException.
            List<MacroIndicator> list = OwnerControl.GetCurrSelectedIndicators();
            int index = list.Count - 1;
            _operatedIndicator = list[index];
            lblUnit.Text = _operatedIndicator.CurrentFrequencyText;//指数化默认的时间单位按照该指标的时间单位.来自于源数据.
            // The date format is looked up by the indicator's frequency; a frequency missing from
            // the dictionary throws KeyNotFoundException.
            _dateFormat = UtilityDataHelp.DicDataFrequencyDateFormateStr[list[index].CurrFrequency];
            _frequency = _operatedIndicator.CurrFrequency;

            // The indicator's start and end strings, parsed with that format, bound the base-time
            // picker, and the base time initially defaults to the earliest date.
            _minDate = DateTimeHelper.DateTimeSmartConvet(_operatedIndicator.StartDate, _dateFormat);
            _maxDate = DateTimeHelper.DateTimeSmartConvet(_operatedIndicator.EndDate, _dateFormat);
            this.customSpin1.ReSetCustomSpin(_minDate, _dateFormat, _minDate, _maxDate);
        }

        /// <summary>
        /// Restores a saved formula for editing; unlike the other constructor, the unit label comes
        /// from the frequency-name dictionary rather than from an indicator.
        /// </summary>
        public IndexWindow(IndexFormula formula):this()
        {
            //指数化
        _frequency = formula.Frequency;
        _minDate = formula.MinDate;
        _maxDate = formula.MaxDate;
        _dateFormat = formula.DateFormat;
        this.customSpin1.ReSetCustomSpin(formula.Basetime, _dateFormat, _minDate, _maxDate);
        // BasePoint is a double, so it is cast to decimal for the SpinEdit value.
        textEdit1.Value = (decimal)formula.BasePoint;
        spinEdit1.Text = formula.LengthOfBasetime.ToString();
        lblUnit.Text = ConstValues.DataFrequencyNamesDic[formula.Frequency];
        }
        
       

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            // Only an empty base time is rejected; the message box is shown and the dialog stays
            // open with ReturnFormula unchanged.
            if(string.IsNullOrEmpty(customSpin1.DisplayText))
            { ConstValues.App.ShowMessageBox("错误", "请输入基期时间", 
                    CyriTo.MessageBoxButtonType.OK,CyriTo.MessageBoxFormType.error); return; }
            IndexFormula arg = new IndexFormula();
            arg.Basetime = customSpin1.SelectValue;
            // Parsing uses the editors' text; text that is not a number throws FormatException
            // here, before any field of the formula reaches ReturnFormula.
            arg.BasePoint = double.Parse(textEdit1.Text); 
            arg.LengthOfBasetime = decimal.Parse(spinEdit1.Text);
            arg.FormulaExpress = string.Format("[{0}值设为{1}]", customSpin1.DisplayText, textEdit1.Text);
            arg.MaxDate = _maxDate;
            arg.MinDate = _minDate;
            arg.DateFormat = _dateFormat;
            arg.Frequency = _frequency;
            // ReturnFormula is assigned before Close so the caller can read it once the dialog has
            // closed.
            ReturnFormula = arg;
            this.Close();
        }

        /// <summary>
        /// Child controls are disposed whatever the disposing flag, while the designer container is
        /// released only when disposing is true, then the base form finishes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (panel1 != null)
            {
                panel1.Dispose();
            }
            if (btnOption != null)
            {
                btnOption.Dispose();
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (btnConfirm != null)
            {
                btnConfirm.Dispose();
            }
            if (labelControl1 != null)
            {
                labelControl1.Dispose();
            }
            if (labelControl2 != null)
            {
                labelControl2.Dispose();
            }
            if (labelControl3 != null)
            {
                labelControl3.Dispose();
            }
            if (labelControl4 != null)
            {
                labelControl4.Dispose();
            }
            if (spinEdit1 != null)
            {
                spinEdit1.Dispose();
            }
            if (lblUnit != null)
            {
                lblUnit.Dispose();
            }
            if (textEdit1 != null)
            {
                textEdit1.Dispose();
            }
            if (customSpin1 != null)
            {
                customSpin1.Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the panel of inputs and the three buttons; BeginInit/EndInit bracket the
        /// editors' property changes so they are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IndexWindow));
            this.panel1 = new Panel();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.spinEdit1 = new TextEdit();
            this.lblUnit = new LabelControl();
            this.textEdit1 = new SpinEdit();
            this.customSpin1 = new SetCustomSpin();
            this.btnOption = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnConfirm = new SimpleButton();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.labelControl1);
            this.panel1.Controls.Add(this.labelControl2);
            this.panel1.Controls.Add(this.labelControl3);
            this.panel1.Controls.Add(this.labelControl4);
            this.panel1.Controls.Add(this.spinEdit1);
            this.panel1.Controls.Add(this.lblUnit);
            this.panel1.Controls.Add(this.textEdit1);
            this.panel1.Controls.Add(this.customSpin1);
            this.panel1.Location = new Point(33, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(351, 132);
            this.panel1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = AnchorStyles.None;
            this.labelControl1.Location = new Point(20, 29);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(24, 14);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "基期";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = AnchorStyles.Bottom;
            this.labelControl2.Location = new Point(195, 39);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(24, 14);
            this.labelControl2.TabIndex = 10;
            this.labelControl2.Text = "基点\r\n";
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = AnchorStyles.Top;
            this.labelControl3.Location = new Point(187, 23);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(49, 14);
            this.labelControl3.TabIndex = 12;
            this.labelControl3.Text = "(1-1000)";
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelControl4.Location = new Point(20, 89);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(48, 14);
            this.labelControl4.TabIndex = 13;
            this.labelControl4.Text = "基期长度";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinEdit1.Location = new Point(72, 86);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Size = new Size(94, 20);
            this.spinEdit1.TabIndex = 14;
            this.spinEdit1.Enabled = false;
            // 
            // lblUnit
            // 
            this.lblUnit.Location = new Point(172, 89);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new Size(12, 14);
            this.lblUnit.TabIndex = 15;
            this.lblUnit.Text = "季";
            // 
            // textEdit1
            // 
            this.textEdit1.Anchor = AnchorStyles.Bottom;
            this.textEdit1.EditValue = new decimal(new int[] { 100, 0, 0, 0 });
            this.textEdit1.Location = new Point(252, 33);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.textEdit1.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.textEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.textEdit1.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            this.textEdit1.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.textEdit1.Size = new Size(78, 20);
            this.textEdit1.TabIndex = 11;
            // 
            // customSpin1
            // 
            this.customSpin1.Anchor = AnchorStyles.Bottom;
            this.customSpin1.Location = new Point(72, 32);
            this.customSpin1.Margin = new Padding(0);
            this.customSpin1.Name = "customSpin1";
            this.customSpin1.DisplayText = "";
            this.customSpin1.Size = new Size(89, 21);
            this.customSpin1.TabIndex = 16;
            // 
            // btnOption
            // 
            this.btnOption.Location = new Point(270, 198);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new Size(91, 20);
            this.btnOption.TabIndex = 7;
            this.btnOption.Text = "选项";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(163, 198);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(91, 20);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new Point(56, 198);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(91, 20);
            this.btnConfirm.TabIndex = 5;
            this.btnConfirm.Text = "确定";
            // 
            // IndexWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(417, 236);
            this.Controls.Add(this.btnOption);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IndexWindow";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Tag = "指数化";
            this.Text = "指数化";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }


    /// <summary>
    /// Flat, borderless button whose look comes from BackgroundImage, not from the standard button
    /// drawing.
    /// </summary>
    public class ImageButton : Button
    {
        private ButtonState btnState;

        private bool _btnEnabled = true;

        public ImageButton()
        {
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = FlatStyle.Flat;
            this.ForeColor = Color.Black;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
            // BindEvent subscribes this same handler, so after ButtonEnabled is set to true it is
            // attached once more.
            this.EnabledChanged += new EventHandler(ImageButton_EnabledChanged);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Draws the image for the current state; until this or a mouse handler runs,
            // BackgroundImage stays unset.
            ChangeBackgroundImage();
        }

        public ButtonState ButtonState
        {
            get
            {
                return btnState;
            }
            set
            {
                // Refresh runs only when the state actually changes; the background image itself
                // is swapped only by ChangeBackgroundImage.
                if (btnState != value)
                {
                    btnState = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Writes btnState directly, so no Refresh occurs, and adds or removes the mouse and focus
        /// handlers so a disabled button ignores hover and clicks.
        /// </summary>
        public bool ButtonEnabled
        {
            get
            {
                return _btnEnabled;
            }
            set
            {
                if (!value)
                {
                    _btnEnabled = false;
                    btnState = ButtonState.Button_Disabled;
                    DisBindEvent();
                }
                else
                {
                    _btnEnabled = true;
                    btnState = ButtonState.Button_UP;
                    BindEvent();
                }
            }
        }

        private void BindEvent()
        {
            MouseLeave += new EventHandler(imgButton_MouseLeave);
            LostFocus += new EventHandler(imgButton_LostFocus);
            MouseHover += new EventHandler(imgButton_MouseHover);
            MouseUp += new MouseEventHandler(imgButton_MouseUP);
            MouseDown += new MouseEventHandler(imgButton_MouseDown);
            EnabledChanged += new EventHandler(ImageButton_EnabledChanged);
        }
        private void DisBindEvent()
        {
            // Removal with new delegate instances works because delegates compare equal by target
            // and method.
            MouseLeave -= new EventHandler(imgButton_MouseLeave);
            LostFocus -= new EventHandler(imgButton_LostFocus);
            MouseHover -= new EventHandler(imgButton_MouseHover);
            MouseUp -= new MouseEventHandler(imgButton_MouseUP);
            MouseDown -= new MouseEventHandler(imgButton_MouseDown);
            EnabledChanged -= new EventHandler(ImageButton_EnabledChanged);
        }


        /// <summary>
        /// Leaving the button or losing focus returns it to the up image; hover and mouse-up show
        /// focus; mouse-down shows the pressed image.
        /// </summary>
        private void imgButton_MouseLeave(object sender, EventArgs e)
        {
            this.ButtonState = ButtonState.Button_UP;
            ChangeBackgroundImage();
        }

        private void imgButton_LostFocus(object sender, EventArgs e)
        {
            this.ButtonState = ButtonState.Button_UP;
            ChangeBackgroundImage();
        }

        private void imgButton_MouseHover(object sender, EventArgs e)
        {
            this.ButtonState = ButtonState.Button_Focus;
            ChangeBackgroundImage();
        }

        private void imgButton_MouseUP(object sender, MouseEventArgs e)
        {
            this.ButtonState = ButtonState.Button_Focus;
            ChangeBackgroundImage();

        }

        private void imgButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.ButtonState = ButtonState.Button_Down;
            ChangeBackgroundImage();

        }

        /// <summary>
        /// Only the state is changed and the control invalidated; ChangeBackgroundImage is not
        /// called, so the image stays whatever was last drawn.
        /// </summary>
        private void ImageButton_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.ButtonState = ButtonState.Button_UP;
                this.Invalidate();
            }
            else
            {
                this.ButtonState = ButtonState.Button_Disabled;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 改变背景图片
        /// </summary>
        private void ChangeBackgroundImage()
        {
            // The sprite stacks 88x24 slices vertically: up at y 0, focus at y 24, down at y 48;
            // any other state, including disabled, falls to the default case and reuses the y 0
            // slice.
            Size size = new Size(88, 24);
            switch (this.ButtonState)
            {
                case ButtonState.Button_UP:
                    this.BackgroundImage = CommonHelper.GetImage("msgbtn.png", new Point(0, 0), size);
                    break;
                case ButtonState.Button_Focus:
                    this.BackgroundImage = CommonHelper.GetImage("msgbtn.png", new Point(0, 24), size);
                    break;
                case ButtonState.Button_Down:
                    this.BackgroundImage = CommonHelper.GetImage("msgbtn.png", new Point(0, 48), size);
                    break;
                default:
                    this.BackgroundImage = CommonHelper.GetImage("msgbtn.png", new Point(0, 0), size);
                    break;
            }

            this.Invalidate();
        }
    }
}
