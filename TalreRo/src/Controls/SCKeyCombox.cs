using System;

namespace TalreRo.Controls
{
    public class SCKeyCombox : SCCombox
    {
    }
}
