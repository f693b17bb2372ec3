/*
 * Yes maps to 1 and No to 0; Description holds display text.
 */
using System.ComponentModel;

namespace GalraNix.Globals
{
    public enum YesOrNo
    {
        [Description("是")]
        Yes = 1,
        [Description("否")]
        No = 0
    }
}
