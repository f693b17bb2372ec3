using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CyriTo;
using DraviNix;
using QuateMex.DataService;
using QuateMex.Util;
using PelveNor.StartService;
using WellaNia;
using PriroVel;
using TorroVan.BlockTreeList;
using CyriTo.EventHandler;
using QuateMex.EventHandler;
using PelveNor.Properties;
using PelveNor.BaseControl.CustomControl;
using LanraVel.Cache;
using LanraVel.Serialization;
using QuateMex.DataCenter;
using QuateMex;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 横滚列相关联的所有函数
    /// </summary>
    public partial class AnalysisMainControl
    {

    }
}
