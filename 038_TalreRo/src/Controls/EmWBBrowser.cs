using System;

namespace TalreRo.Controls
{
    public class EmWBBrowser : System.Windows.Forms.WebBrowser
    {
    }
}
