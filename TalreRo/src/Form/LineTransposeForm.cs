/*
 * Form hosting a LineTransposeControl. When the Shell closes, it clears the shared
 * CommonContant.LineTranspose reference, empties the control's Map, drops MainControl and disposes
 * itself.
 */
using System;
using System.Windows.Forms;
using CyriTo;
using TalreRo.SpecialCommon;

namespace TalreRo.Form
{
    public partial class LineTransposeForm : EMBaseForm
    {
        public LineTransposeForm()
        {
            InitializeComponent();
            Shell.Closed += new EventHandler(Shell_Closed);
        }

        private void Shell_Closed(object sender, EventArgs e)
        {
            CommonContant.LineTranspose = null;
            if (ctrlFingleRow1.Map != null)
                ctrlFingleRow1.Map.Clear();
            if (MainControl != null)
                MainControl = null;
            this.Dispose();
        }
        public Control MainControl;
    }
}
