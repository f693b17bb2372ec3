using System;

namespace TalreRo.Controls
{
    public class MyGridview
    {
    }
}
