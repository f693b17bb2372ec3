// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;

namespace DevExpress.XtraWizard
{
    /// <summary>A wizard button was clicked on Page; Handled stops the default move.</summary>
    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(WizardPage page) { Page = page; }
        public WizardPage Page { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    /// <summary>The shown page changed.</summary>
    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(WizardPage prevPage, WizardPage page) { PrevPage = prevPage; Page = page; }
        public WizardPage PrevPage { get; private set; }
        public WizardPage Page { get; private set; }
    }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
}
