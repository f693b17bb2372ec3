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
using PelveNor.Properties;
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
