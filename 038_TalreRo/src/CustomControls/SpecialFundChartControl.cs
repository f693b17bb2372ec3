using System;

namespace TalreRo.CustomControls
{
    public class SpecialFundChartControl : System.Windows.Forms.UserControl
    {
    }
}
