/*
 * Serializable choice of how empty values are shown, numbered 0 to 3, each with a Chinese
 * Description label.
 */
using System;
using System.ComponentModel;

namespace GalraNix.Globals
{
    [Serializable]
    public enum EmptyType
    {
        [Description("0值")]
        ZeroValue=0,
        [Description("空值")]
        EmptyString=1,
        [Description("NULL值")]
        NullValue=2,
        [Description("直线值")]
        LineValue=3
    }
}
