/*
 * Builds a custom message box form from the controls that InitializeComponent creates in the
 * designer half of this partial class. Each constructor chooses which of three buttons are shown
 * and what DialogResult each returns. It also sets which button Enter, Esc and initial focus go
 * to, the icon bitmap, and the caption and message text. PreDisplayConfiguration then reads that
 * state (the icon image, the title text and the message length) to size and place the header and
 * the form, swap fonts on newer systems and raise the window. A click on a visible button copies
 * its DialogResult to the form and closes it, and each later size change recomputes a corner
 * radius and clips the window to a rounded Region.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace WellaNia.XtraMessageBox
{
    public partial class EMMessageBoxDialog : Form
    {
        /// <summary>
        /// Builds a single-OK dialog with no caption and no icon.
        /// </summary>
        public EMMessageBoxDialog(string text)
        {
            // InitializeComponent must run first because every Configure step below writes to
            // controls it creates. PreDisplayConfiguration must come after ConfigureIcon and
            // ConfigureText, since it reads picIcon.Image, lblTitle.Text and
            // AdditionalInformation, and AdditionalInformation is still null before ConfigureText
            // runs.
            InitializeComponent();
            ConfigureButtons(ExtendMessageBoxButton.OK);
            ConfigureDefaultButton(ExtendMessageBoxButton.OK);
            ConfigureEnterAndEscapeButtons(ExtendMessageBoxButton.OK);
            ConfigureIcon(ExtendedMessageBoxIcon.None);
            // With only the message supplied, the caption is empty, so PreDisplayConfiguration
            // collapses the header panel to zero height and starts from a 470 by 176 form.
            ConfigureText(text);

            PreDisplayConfiguration();
            // The handler is attached after PreDisplayConfiguration, so the size changes made
            // there do not run SetRound or Round; only a later size change sets the rounded
            // Region.
            this.SizeChanged += new System.EventHandler(this.BaseForm_SizeChanged);
        }
        public EMMessageBoxDialog(string text, string caption)
        {
            InitializeComponent();
            ConfigureButtons(ExtendMessageBoxButton.OK);
            ConfigureDefaultButton(ExtendMessageBoxButton.OK);
            ConfigureEnterAndEscapeButtons(ExtendMessageBoxButton.OK);
            ConfigureIcon(ExtendedMessageBoxIcon.None);
            // The caption fills lblTitle, so the header panel keeps its height and the form starts
            // at 470 by 240.
            ConfigureText(caption, text);

            PreDisplayConfiguration();
            this.SizeChanged += new System.EventHandler(this.BaseForm_SizeChanged);
        }
        /// <summary>
        /// The button set drives all three button steps, while the icon stays None, so picIcon is
        /// hidden and the title moves left.
        /// </summary>
        public EMMessageBoxDialog(string text, string caption, ExtendMessageBoxButton buttons)
        {
            InitializeComponent();
            ConfigureButtons(buttons);
            ConfigureDefaultButton(buttons);
            ConfigureEnterAndEscapeButtons(buttons);
            ConfigureIcon(ExtendedMessageBoxIcon.None);
            ConfigureText(caption, text);

            PreDisplayConfiguration();
            this.SizeChanged += new System.EventHandler(this.BaseForm_SizeChanged);
        }
        public EMMessageBoxDialog(string text, string caption, ExtendMessageBoxButton buttons, ExtendedMessageBoxIcon icon)
        {
            InitializeComponent();
            ConfigureButtons(buttons);
            ConfigureDefaultButton(buttons);
            ConfigureEnterAndEscapeButtons(buttons);
            ConfigureIcon(icon);
            ConfigureText(caption, text);

            PreDisplayConfiguration();
            this.SizeChanged += new System.EventHandler(this.BaseForm_SizeChanged);
        }
        /// <summary>
        /// Only this constructor takes a default button. It uses the two-argument
        /// ConfigureDefaultButton, which picks focus by position, while Enter and Esc still follow
        /// the button set alone.
        /// </summary>
        public EMMessageBoxDialog(string text, string caption, ExtendMessageBoxButton buttons, ExtendedMessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            InitializeComponent();
            ConfigureButtons(buttons);
            ConfigureDefaultButton(buttons, defaultButton);
            ConfigureEnterAndEscapeButtons(buttons);
            ConfigureIcon(icon);
            ConfigureText(caption, text);

            PreDisplayConfiguration();
            this.SizeChanged += new System.EventHandler(this.BaseForm_SizeChanged);
        }

        /// <summary>
        /// Reset to false by PreDisplayConfiguration on every construction;
        /// IsShowingMoreInformation reads and writes it.
        /// </summary>
        private bool m_IsShowingMoreInformation = false;
        /// <summary>
        /// Starts null; ConfigureText always replaces it with a non-null string, which
        /// PreDisplayConfiguration relies on when it reads Length.
        /// </summary>
        private string m_AdditionalInformation;
        private string AdditionalInformation
        {
            get { return m_AdditionalInformation; }
            set { m_AdditionalInformation = value; }
        }
        /// <summary>
        /// Never null after ConfigureText. An empty caption here becomes an empty lblTitle, which
        /// is the test that collapses the header.
        /// </summary>
        private string m_SuppliedCaption;
        private string SuppliedCaption
        {
            get { return m_SuppliedCaption; }
            set { m_SuppliedCaption = value; }
        }
        /// <summary>
        /// Never null after ConfigureText; the same string is copied into txtMessage, whose length
        /// drives the form size.
        /// </summary>
        private string m_SuppliedMessage;
        private string SuppliedMessage
        {
            get { return m_SuppliedMessage; }
            set { m_SuppliedMessage = value; }
        }
        private bool IsShowingMoreInformation
        {
            get { return m_IsShowingMoreInformation; }
            set { m_IsShowingMoreInformation = value; }
        }

        /// <summary>
        /// The designer places btnOne rightmost at x 430, btnTwo at 349 and btnThree leftmost at
        /// 268, so each set is written right to left. For YesNoCancel, btnThree shows Yes, btnTwo
        /// No and btnOne Cancel, reading Yes, No, Cancel from the left. Every arm sets all three
        /// buttons, hiding, disabling and clearing DialogResult on the ones a set does not use, so
        /// the visible buttons stay packed against the right edge. The ampersand makes the next
        /// letter an Alt mnemonic.
        /// </summary>
        private void ConfigureButtons(ExtendMessageBoxButton buttons)
        {
            switch (buttons)
            {
                case ExtendMessageBoxButton.AbortRetryIgnore:
                    //buttonOne
                    this.btnOne.Text = "&Ignore";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.Ignore;

                    //buttonTwo
                    this.btnTwo.Text = "&Retry";
                    this.btnTwo.Enabled = true;
                    this.btnTwo.Visible = true;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.Retry;

                    //buttonThree
                    this.btnThree.Text = "&Abort";
                    this.btnThree.Enabled = true;
                    this.btnThree.Visible = true;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.Abort;
                    break;
                case ExtendMessageBoxButton.OK:
                    //buttonOne
                    this.btnOne.Text = "&OK";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.OK;

                    //buttonTwo
                    this.btnTwo.Text = "";
                    this.btnTwo.Enabled = false;
                    this.btnTwo.Visible = false;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.None;

                    //buttonThree
                    this.btnThree.Text = "";
                    this.btnThree.Enabled = false;
                    this.btnThree.Visible = false;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.None;
                    break;
                case ExtendMessageBoxButton.OKCancel:
                    //buttonOne
                    this.btnOne.Text = "&Cancel";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                    //buttonTwo
                    this.btnTwo.Text = "&OK";
                    this.btnTwo.Enabled = true;
                    this.btnTwo.Visible = true;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.OK;

                    //buttonThree
                    this.btnThree.Text = "";
                    this.btnThree.Enabled = false;
                    this.btnThree.Visible = false;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.None;
                    break;
                case ExtendMessageBoxButton.RetryCancel:
                    //buttonOne
                    this.btnOne.Text = "&Cancel";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                    //buttonTwo
                    this.btnTwo.Text = "&Retry";
                    this.btnTwo.Enabled = true;
                    this.btnTwo.Visible = true;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.Retry;

                    //buttonThree
                    this.btnThree.Text = "";
                    this.btnThree.Enabled = false;
                    this.btnThree.Visible = false;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.None;
                    break;
                case ExtendMessageBoxButton.YesNo:
                    //buttonOne
                    this.btnOne.Text = "&No";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.No;

                    //buttonTwo
                    this.btnTwo.Text = "&Yes";
                    this.btnTwo.Enabled = true;
                    this.btnTwo.Visible = true;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.Yes;

                    //buttonThree
                    this.btnThree.Text = "";
                    this.btnThree.Enabled = false;
                    this.btnThree.Visible = false;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.None;
                    break;
                case ExtendMessageBoxButton.YesNoCancel:
                    //buttonOne
                    this.btnOne.Text = "&Cancel";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                    //buttonTwo
                    this.btnTwo.Text = "&No";
                    this.btnTwo.Enabled = true;
                    this.btnTwo.Visible = true;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.No;

                    //buttonThree
                    this.btnThree.Text = "&Yes";
                    this.btnThree.Enabled = true;
                    this.btnThree.Visible = true;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    break;
                // Reading from the left this shows OK, Cancel, Ignore.
                case ExtendMessageBoxButton.OkCancelIngore:
                    //buttonOne
                    this.btnOne.Text = "&Ignore";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.Ignore;

                    //buttonTwo
                    this.btnTwo.Text = "&Cancel";
                    this.btnTwo.Enabled = true;
                    this.btnTwo.Visible = true;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                    //buttonThree
                    this.btnThree.Text = "&OK";
                    this.btnThree.Enabled = true;
                    this.btnThree.Visible = true;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;
                // Any value outside the named cases gets the single OK button, exactly as OK does.
                default:
                    //buttonOne
                    this.btnOne.Text = "&OK";
                    this.btnOne.Enabled = true;
                    this.btnOne.Visible = true;
                    this.btnOne.DialogResult = System.Windows.Forms.DialogResult.OK;

                    //buttonTwo
                    this.btnTwo.Text = "";
                    this.btnTwo.Enabled = false;
                    this.btnTwo.Visible = false;
                    this.btnTwo.DialogResult = System.Windows.Forms.DialogResult.None;

                    //buttonThree
                    this.btnThree.Text = "";
                    this.btnThree.Enabled = false;
                    this.btnThree.Visible = false;
                    this.btnThree.DialogResult = System.Windows.Forms.DialogResult.None;
                    break;


            }
        }
        /// <summary>
        /// Enter clicks AcceptButton and Esc clicks CancelButton. Escape is bound only for OKCancel
        /// and YesNoCancel, both times to btnOne, which holds Cancel in those sets; the other named
        /// sets leave CancelButton null. OkCancelIngore and unnamed values match no arm, so both
        /// properties keep the values InitializeComponent left, which it never sets.
        /// </summary>
        private void ConfigureEnterAndEscapeButtons(ExtendMessageBoxButton buttons)
        {
            switch (buttons)
            {
                case ExtendMessageBoxButton.AbortRetryIgnore:
                    this.AcceptButton = this.btnThree;
                    this.CancelButton = null;
                    break;
                case ExtendMessageBoxButton.OK:
                    this.AcceptButton = this.btnOne;
                    this.CancelButton = null;
                    break;
                case ExtendMessageBoxButton.OKCancel:
                    this.AcceptButton = this.btnTwo;
                    this.CancelButton = this.btnOne;
                    break;
                case ExtendMessageBoxButton.RetryCancel:
                    this.AcceptButton = this.btnTwo;
                    this.CancelButton = null;
                    break;
                case ExtendMessageBoxButton.YesNo:
                    this.AcceptButton = this.btnTwo;
                    this.CancelButton = null;
                    break;
                case ExtendMessageBoxButton.YesNoCancel:
                    this.AcceptButton = this.btnThree;
                    this.CancelButton = this.btnOne;
                    break;
            }
        }
        /// <summary>
        /// Gives initial focus to the same button Enter is bound to, which is the leftmost visible
        /// one in each named set. Setting ActiveControl before the form is shown makes that button
        /// focused when the form appears. OkCancelIngore matches no arm and leaves focus unchanged.
        /// </summary>
        private void ConfigureDefaultButton(ExtendMessageBoxButton buttons)
        {
            switch (buttons)
            {
                case ExtendMessageBoxButton.AbortRetryIgnore:
                    this.ActiveControl = this.btnThree;
                    break;
                case ExtendMessageBoxButton.OK:
                    this.ActiveControl = this.btnOne;
                    break;
                case ExtendMessageBoxButton.OKCancel:
                    this.ActiveControl = this.btnTwo;
                    break;
                case ExtendMessageBoxButton.RetryCancel:
                    this.ActiveControl = this.btnTwo;
                    break;
                case ExtendMessageBoxButton.YesNo:
                    this.ActiveControl = this.btnTwo;
                    break;
                case ExtendMessageBoxButton.YesNoCancel:
                    this.ActiveControl = this.btnThree;
                    break;
            }
        }
        /// <summary>
        /// defaultButton counts visible buttons from the left. For AbortRetryIgnore, Button1 is
        /// btnThree (Abort), Button2 is btnTwo (Retry) and Button3 is btnOne (Ignore). Two-button
        /// sets have no third button, so Button3 falls back to the leftmost, the same as Button1,
        /// and OK focuses btnOne whatever is asked. OkCancelIngore and defaultButton values other
        /// than these three leave focus unchanged.
        /// </summary>
        private void ConfigureDefaultButton(ExtendMessageBoxButton buttons, MessageBoxDefaultButton defaultButton)
        {
            switch (defaultButton)
            {
                // Same choices as the one-argument overload: the leftmost visible button.
                case MessageBoxDefaultButton.Button1:
                    {
                        switch (buttons)
                        {
                            case ExtendMessageBoxButton.AbortRetryIgnore:
                                this.ActiveControl = this.btnThree;
                                break;
                            case ExtendMessageBoxButton.OK:
                                this.ActiveControl = this.btnOne;
                                break;
                            case ExtendMessageBoxButton.OKCancel:
                                this.ActiveControl = this.btnTwo;
                                break;
                            case ExtendMessageBoxButton.RetryCancel:
                                this.ActiveControl = this.btnTwo;
                                break;
                            case ExtendMessageBoxButton.YesNo:
                                this.ActiveControl = this.btnTwo;
                                break;
                            case ExtendMessageBoxButton.YesNoCancel:
                                this.ActiveControl = this.btnThree;
                                break;
                        }
                    }
                    break;
                // Second from the left, which is btnOne in the two-button sets and btnTwo in the
                // three-button sets.
                case MessageBoxDefaultButton.Button2:
                    {
                        switch (buttons)
                        {
                            case ExtendMessageBoxButton.AbortRetryIgnore:
                                this.ActiveControl = this.btnTwo;
                                break;
                            case ExtendMessageBoxButton.OK:
                                this.ActiveControl = this.btnOne;
                                break;
                            case ExtendMessageBoxButton.OKCancel:
                                this.ActiveControl = this.btnOne;
                                break;
                            case ExtendMessageBoxButton.RetryCancel:
                                this.ActiveControl = this.btnOne;
                                break;
                            case ExtendMessageBoxButton.YesNo:
                                this.ActiveControl = this.btnOne;
                                break;
                            case ExtendMessageBoxButton.YesNoCancel:
                                this.ActiveControl = this.btnTwo;
                                break;
                        }
                    }
                    break;
                case MessageBoxDefaultButton.Button3:
                    {
                        switch (buttons)
                        {
                            case ExtendMessageBoxButton.AbortRetryIgnore:
                                this.ActiveControl = this.btnOne;
                                break;
                            case ExtendMessageBoxButton.OK:
                                this.ActiveControl = this.btnOne;
                                break;
                            case ExtendMessageBoxButton.OKCancel:
                                this.ActiveControl = this.btnTwo;
                                break;
                            case ExtendMessageBoxButton.RetryCancel:
                                this.ActiveControl = this.btnTwo;
                                break;
                            case ExtendMessageBoxButton.YesNo:
                                this.ActiveControl = this.btnTwo;
                                break;
                            case ExtendMessageBoxButton.YesNoCancel:
                                this.ActiveControl = this.btnOne;
                                break;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Maps the icon choice to a bitmap of the matching system icon, with Hand using
        /// SystemIcons.Error. None and any unnamed value leave Image null, which
        /// PreDisplayConfiguration reads to hide picIcon and widen the title. ToBitmap makes a new
        /// Bitmap on each call.
        /// </summary>
        private void ConfigureIcon(ExtendedMessageBoxIcon icon)
        {
            switch (icon)
            {
                case ExtendedMessageBoxIcon.None:
                    picIcon.Image = null;
                    break;
                case ExtendedMessageBoxIcon.Hand:
                    picIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case ExtendedMessageBoxIcon.Question:
                    picIcon.Image = SystemIcons.Question.ToBitmap();
                    break;
                case ExtendedMessageBoxIcon.Exclamation:
                    picIcon.Image = SystemIcons.Exclamation.ToBitmap();
                    break;
                case ExtendedMessageBoxIcon.Information:
                    picIcon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case ExtendedMessageBoxIcon.Shield:
                    picIcon.Image = SystemIcons.Shield.ToBitmap();
                    break;
                case ExtendedMessageBoxIcon.Application:
                    picIcon.Image = SystemIcons.Application.ToBitmap();
                    break;
                case ExtendedMessageBoxIcon.WinLogo:
                    picIcon.Image = SystemIcons.WinLogo.ToBitmap();
                    break;
                default:
                    picIcon.Image = null;
                    break;
            }
            switch (icon)
            {
                case ExtendedMessageBoxIcon.Hand:
                case ExtendedMessageBoxIcon.Question:
                case ExtendedMessageBoxIcon.Exclamation:
                case ExtendedMessageBoxIcon.Information:
                case ExtendedMessageBoxIcon.Shield:
                case ExtendedMessageBoxIcon.Application:
                case ExtendedMessageBoxIcon.WinLogo:
                    break;
                case ExtendedMessageBoxIcon.None:
                    break;
            }
        }
        /// <summary>
        /// Passes an empty caption, not null, so the title ends up empty and the header collapses
        /// later.
        /// </summary>
        private void ConfigureText(string text)
        {
            ConfigureText("", text );
        }
        /// <summary>
        /// Every constructor reaches the three-argument overload through here or through the
        /// one-argument overload, always with empty additional text, so lnkMore stays hidden for
        /// them.
        /// </summary>
        private void ConfigureText(string caption, string text)
        {
            ConfigureText(caption, text, "");
        }
        /// <summary>
        /// Turns null into an empty string for each of the three inputs, so later Length checks
        /// never meet null. It then copies caption and message into the controls, while the
        /// additional text is only stored.
        /// </summary>
        private void ConfigureText(string caption, string text, string additionalText)
        {
            if (caption != null)
            {
                SuppliedCaption = caption;
            }
            else
            {
                SuppliedCaption = "";
            }
            if (text != null)
            {
                SuppliedMessage = text;
            }
            else
            {
                SuppliedMessage = "";
            }

            lblTitle.Text = SuppliedCaption;
            txtMessage.Text = SuppliedMessage;
            if (additionalText != null)
            {
                AdditionalInformation = additionalText;
            }
            else
            {
                AdditionalInformation = "";
            }
        }
        /// <summary>
        /// Builds text from an exception chain. The outer exception contributes only its stack
        /// trace. Each inner exception adds a separator line, an Error Message line followed by a
        /// blank line, and its own stack trace. For an exception with one inner exception, the
        /// result is the outer trace, a separator, the inner message and the inner trace. A null
        /// StackTrace concatenates as empty text.
        /// </summary>
        private string ConfigureExceptionMessage(ref System.Exception exception)
        {
            string exceptionMessage = "";

            exceptionMessage += exception.StackTrace;

            for (System.Exception tempException = exception.InnerException; tempException != null; tempException = tempException.InnerException)
            {
                try
                {
                    exceptionMessage += "\r\n=========================\r\n";
                    exceptionMessage += "Error Message:    " + tempException.Message + "\r\n\r\n";
                    exceptionMessage += tempException.StackTrace;
                }
                catch (System.Exception)
                {
                    exceptionMessage += "\r\n=========================\r\n";
                    exceptionMessage += tempException.ToString();
                }
            }
            return exceptionMessage;
        }
        /// <summary>
        /// Same layout as ConfigureExceptionMessage, except that the outer SqlException first adds
        /// its error number, its severity Class, its procedure with line number, and its message
        /// before its stack trace.
        /// </summary>
        private string ConfigureSqlExceptionMessage(ref System.Data.SqlClient.SqlException sqlException)
        {
            string sqlExceptionMessage = "";

            sqlExceptionMessage = "SQL Error Number: " + sqlException.Number + "\r\n";
            sqlExceptionMessage += "Severity Level:   " + sqlException.Class + "\r\n";
            sqlExceptionMessage += "Stored Procedure: " + sqlException.Procedure + " (Line " + sqlException.LineNumber + ")\r\n";
            sqlExceptionMessage += "Error Message:    " + sqlException.Message + "\r\n\r\n";
            sqlExceptionMessage += sqlException.StackTrace;

            // Each inner exception is cast to SqlException. When it is some other type, the cast
            // throws InvalidCastException after the separator is added but before the number line.
            // The catch then adds a second separator plus ToString, so such a section opens with
            // two separator lines.
            for (System.Exception tempException = sqlException.InnerException; tempException != null; tempException = tempException.InnerException)
            {
                try
                {
                    sqlExceptionMessage += "\r\n=========================\r\n";
                    sqlExceptionMessage += "SQL Error Number: " + ((System.Data.SqlClient.SqlException)tempException).Number + "\r\n";
                    sqlExceptionMessage += "Severity Level:   " + ((System.Data.SqlClient.SqlException)tempException).Class + "\r\n";
                    sqlExceptionMessage += "Stored Procedure: " + ((System.Data.SqlClient.SqlException)tempException).Procedure + " (Line " + ((System.Data.SqlClient.SqlException)tempException).LineNumber + ")\r\n";
                    sqlExceptionMessage += "Error Message:    " + ((System.Data.SqlClient.SqlException)tempException).Message + "\r\n\r\n";
                    sqlExceptionMessage += tempException.StackTrace;
                }
                catch (System.Exception)
                {
                    sqlExceptionMessage += "\r\n=========================\r\n";
                    sqlExceptionMessage += tempException.ToString();
                }
            }
            return sqlExceptionMessage;
        }
        /// <summary>
        /// Turns the configured state into layout. The order matters because each size check
        /// adjusts this.Size as left by the step before: the title test picks 470 by 240 or 470 by
        /// 176, then the message length trims width or adds height. A titled 400-character message
        /// goes from 470x240 to 470x300 (over 260) to 470x380 (over 380). A 30-character untitled
        /// message ends at 435x176.
        /// </summary>
        private void PreDisplayConfiguration()
        {
            //set cursor to wait
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            IsShowingMoreInformation = false;
            //linkMore
            if (AdditionalInformation.Length > 0)
            {
                lnkMore.Enabled = true;
                lnkMore.Visible = true;
            }
            else
            {
                lnkMore.Enabled = false;
                lnkMore.Visible = false;
            }

            // When the reported OS major version is 6 or higher, the designer's Tahoma fonts are
            // replaced by Segoe UI at the designer's sizes: 9 point for the body and buttons and
            // 12 point for the title. The title also gets 3 pixels of left padding.
            if (System.Environment.OSVersion.Version.Major >= 6)
            {
                this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                txtMessage.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblTitle.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                btnOne.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                btnTwo.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                btnThree.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                lblTitle.Padding = new Padding(3, 0, 0, 0);
            }

            //if there is no icon
            if (picIcon.Image == null)
            {
                picIcon.Visible = false;
                // Without an icon, the title moves left into the 36-pixel icon slot and gets a
                // wider box: 410 pixels instead of 363. The box is 26 high: a 12-point title line is
                // taller than 19, and mono draws no line that does not fit.
                lblTitle.Location = new Point(27, 27);
                lblTitle.Size = new System.Drawing.Size(387 + 23, 26);
            }
            else
            {
                // In both branches the title's right edge lands at x 437: 74 plus 363 here and 27
                // plus 410 above.
                picIcon.Visible = true;
                lblTitle.Location = new Point(74, 27);
                lblTitle.Size = new System.Drawing.Size(337 + 26, 26);
                // mono's font scaling moves the icon over this unscaled spot: the title stays above it.
                lblTitle.BringToFront();
            }

            //set the height of the ui panel according to whether there is a line of text or not
            if (lblTitle.Text.Length == 0)
            {
                // pnlUI is docked to the top, so a zero height lets the filling pnlBody take
                // everything above the button panel. The message box then moves up to y 18 with a
                // 56-pixel height.
                this.pnlUI.Size = new System.Drawing.Size(this.pnlUI.Size.Width, 0);
                this.Size = new System.Drawing.Size(470, 176);
                this.txtMessage.Size = new System.Drawing.Size(this.txtMessage.Size.Width, 56);
                this.txtMessage.Location = new System.Drawing.Point(27, 18);
            }
            else
            {
                this.Size = new System.Drawing.Size(470, 240);
            }

            // Counts characters, not wrapped lines. Under 52 characters the form narrows by 35
            // pixels, from 470 to 435.
            if (this.txtMessage.Text.Length < 52)
            {
                this.Size = new System.Drawing.Size(this.Size.Width - 35, this.Size.Height);
            }

            // The two thresholds stack: over 260 characters adds 60 pixels, and over 380 adds 80
            // more, 140 in all.
            if (this.txtMessage.Text.Length <= 260)
            {
            }
            else
            {
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 60);
            }
            if (this.txtMessage.Text.Length <= 380)
            {
            }
            else
            {
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 80);
            }

            //set cursor to default

            this.Refresh();
            // All of this runs inside the constructor, so the exclamation sound plays when the
            // dialog is built, before any Show call and whatever icon was chosen.
            this.TopMost = true;
            System.Media.SystemSounds.Exclamation.Play();
            this.BringToFront();
            // Restores the default cursor after the WaitCursor set at the start.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies the DialogResult that ConfigureButtons gave btnOne (for example Cancel for
        /// OKCancel or No for YesNo) to the form, where a ShowDialog caller receives it. Close then
        /// ends the dialog.
        /// </summary>
        private void btnOne_Click(object sender, EventArgs e)
        {
            this.DialogResult = this.btnOne.DialogResult;
            this.Close();
        }
        /// <summary>
        /// For YesNo this returns Yes, and for OKCancel it returns OK.
        /// </summary>
        private void btnTwo_Click(object sender, EventArgs e)
        {
            this.DialogResult = this.btnTwo.DialogResult;
            this.Close();
        }
        /// <summary>
        /// Only the three-button sets make btnThree visible; it returns Abort, Yes or OK.
        /// </summary>
        private void btnThree_Click(object sender, EventArgs e)
        {
            this.DialogResult = this.btnThree.DialogResult;
            this.Close();
        }

        /// <summary>
        /// Corner radius read by Round. It stays 0 until SetRound runs from the SizeChanged
        /// handler.
        /// </summary>
        private int _Radius = 0;
        /// <summary>
        /// Square corners when maximized and radius 6 otherwise. It assigns through
        /// _setRoundRadius, so each call also repaints.
        /// </summary>
        private void SetRound()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                _setRoundRadius = 0;
            }
            else
            {
                _setRoundRadius = 6;
            }
        }

        [System.ComponentModel.Browsable(true),
         System.ComponentModel.Description("圆角弧度(0为不要圆角)")]
        int _setRoundRadius
        {
            get
            {
                return this._Radius;
            }
            // Clamps negative values to 0 and repaints after every assignment, even when the value
            // does not change.
            set
            {
                if (value < 0)
                {
                    this._Radius = 0;
                }
                else
                {
                    this._Radius = value;

                }
                this.Refresh();
            }
        }
        /// <summary>
        /// SetRound must run first because Round reads _Radius when it builds the path. The
        /// returned Region clips the window, so the system neither draws nor sends mouse input
        /// outside the path.
        /// </summary>
        private void BaseForm_SizeChanged(object sender, EventArgs e)
        {
            this.SetRound();
            this.Region = this.Round(this.Width, this.Height);
        }
        /// <summary>
        /// With a radius, CloseAllFigures joins four corner arcs into one outline. Traced for a 470
        /// by 240 form with radius 6: the top-left arc box is at (0,0), 6 by 6. The top-right box
        /// is at (457,-1), 12 by 12, since 470 minus 6, minus 1, minus the 6-pixel border gives
        /// 457. The bottom-right box is at (463,227), 6 wide and 12 high. The bottom-left box is at
        /// (0,234), 16 wide and 6 high. Both right-hand arcs reach x 469.
        /// </summary>
        private System.Drawing.Region Round(int width, int height)
        {
            using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
            {
                int left = 0, up = 0, radius = this._Radius;
                int right = width, down = height;
                int additionUp = -1, additionDown = -1;

                if (radius > 0)
                {
                    int radiusBorder = 6;
                    Graphics graphics = this.CreateGraphics();
                    gp.AddArc(left, up, radius, radius, 180, 90);
                    gp.AddArc(right - radius + additionUp - radiusBorder, up + additionDown, (radius + radiusBorder), (radius + radiusBorder), 270, 90);
                    gp.AddArc(right - radius + additionUp, down - radius + additionDown - radiusBorder, radius, (radius + radiusBorder), 0, 90);
                    gp.AddArc(left, down - radius, (radius + 10), radius, 90, 90);
                    gp.CloseAllFigures();
                    return new System.Drawing.Region(gp);
                }
                else
                {
                    // Radius 0 is the maximized case: the four lines trace the full
                    // width-by-height rectangle, so the Region covers the whole form.
                    gp.AddLine(left + radius, up, right - radius, up);
                    gp.AddLine(right, up + radius, right, down - radius);
                    gp.AddLine(right - radius, down, left + radius, down);
                    gp.AddLine(left, up + radius, left, down - radius);
                    gp.CloseAllFigures();
                    return new System.Drawing.Region(gp);
                }
            }
        }
    }
}
