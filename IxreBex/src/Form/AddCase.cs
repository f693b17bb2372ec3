/*
 * Dialog that asks for a case name, with the window title passed in by the caller and an optional
 * prefilled name. OK rejects a blank or whitespace-only name with a message box and keeps the
 * dialog open; otherwise it sets DialogResult to OK and closes. Cancel just closes, which for a
 * form shown with ShowDialog leaves DialogResult as Cancel. The caller reads the trimmed name from
 * CaseName afterwards.
 */
using System;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using IxreBex.Utils;
namespace IxreBex.Form
{
    public partial class AddCase : EMBaseForm
    {
        public AddCase(string sWindFormName)
        {
            InitializeComponent();
            // The caller's title replaces the designer's default text.
            this.Text = sWindFormName;
        }

        public AddCase(string sCaseName,string sWindFormName)
        {
            InitializeComponent();
            // Prefills the box when editing an existing name.
            emTextEdit1.Text = sCaseName;
            this.Text = sWindFormName;
        }


        /// <summary>
        /// The service is fetched from ServiceHelper on every access rather than stored.
        /// </summary>
        public IApp App { get { return ServiceHelper.GetService<IApp>(); } }

        public string CaseName 
        {
            get
            {
                // Leading and trailing spaces are not part of the returned name.
                return this.emTextEdit1.Text.Trim();
            }
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty.
            if (string.IsNullOrEmpty(emTextEdit1.Text.Trim()))
            {
                App.ShowMessageBox("系统消息", "方案名称不能为空！", MessageBoxButtonType.Cancel, MessageBoxFormType.Modal);
                return;
            }

            // DialogResult is set before Close so the caller of ShowDialog sees OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
            
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }


        private void AddCaseCategoryLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes each designer control and clears its field whatever the disposing flag is. A
        /// failure is logged and not rethrown, so the container and base disposal below still run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.emLabelControl1 != null)
                {
                    this.emLabelControl1.Dispose();
                    this.emLabelControl1 = null;
                }
                if (this.emTextEdit1 != null)
                {
                    this.emTextEdit1.Dispose();
                    this.emTextEdit1 = null;
                }
                if (this.barManager1 != null)
                {
                    this.barManager1.Dispose();
                    this.barManager1 = null;
                }
                if (this.btnCancel != null)
                {
                    this.btnCancel.Dispose();
                    this.btnCancel = null;
                }
                if (this.btnOK != null)
                {
                    this.btnOK.Dispose();
                    this.btnOK = null;
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：条件选股dispose--",ex.Message+Environment.NewLine+ex.StackTrace,LogScope.Trace);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
