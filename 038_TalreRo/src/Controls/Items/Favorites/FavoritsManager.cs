using System;

namespace TalreRo.Controls.Items.Favorites
{
    public class FavoritsManager : CyriTo.EMBaseForm
    {
    }
}
