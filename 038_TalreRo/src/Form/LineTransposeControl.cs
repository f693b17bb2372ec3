using System;

namespace TalreRo.Form
{
    public class LineTransposeControl : System.Windows.Forms.UserControl
    {
    }
}
