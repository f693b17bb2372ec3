using System.ComponentModel;

namespace GalraNix.Globals
{
    /// <summary>
    /// Only PelriVex has a Description; the others show their member names.
    /// </summary>
    public enum Category
    {
        [Description("welsadex")]
        PelriVex,
        Wind,
        Gaotime,
    }    
}
