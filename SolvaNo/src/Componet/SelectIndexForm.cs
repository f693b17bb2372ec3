/*
 * Index selection dialog reached through a shared Current instance, which is created on first use
 * and recreated after the form is disposed. Its dispose routine frees a bar button item and logs
 * any failure at debug level instead of rethrowing. It then releases the designer components and
 * the base form.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using LanraVel;
using SolvaNo.Common;

namespace SolvaNo.Componet
{
    public partial class SelectIndexForm : XtraForm
    {
        static SelectIndexForm instance = null;
        public static SelectIndexForm Current
        {
            get
            {
                // A disposed form can't be shown again, so a closed dialog is replaced by a new
                // one.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new SelectIndexForm();
                }
                return instance;
            }
        }
        public SelectIndexForm()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.emBarButtonItem1 != null)
                {
                    this.emBarButtonItem1.Dispose();
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("行情序列：dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Debug);
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
