using RenreLin.Utils;
using GaldaLix.OfficeData;
using GalraNix.Entity;
using GalraNix.Helper;
using System.Windows.Forms;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 可停靠面板选项
    /// </summary>
    public enum IEDockPosition { Left, Right, UnDock }
}
