using System;

namespace TalreRo.BaseControls.Items.InvestmentMarket
{
    public class SCSerchBar : System.Windows.Forms.UserControl
    {
    }
}
