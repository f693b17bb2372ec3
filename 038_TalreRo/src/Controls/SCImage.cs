using System;

namespace TalreRo.Controls
{
    public class SCImage : WellaNia.XtraEditors.EMUserControl
    {
    }
}
