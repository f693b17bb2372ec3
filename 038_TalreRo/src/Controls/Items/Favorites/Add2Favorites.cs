using System;

namespace TalreRo.Controls.Items.Favorites
{
    public class Add2Favorites : System.Windows.Forms.UserControl
    {
    }
}
