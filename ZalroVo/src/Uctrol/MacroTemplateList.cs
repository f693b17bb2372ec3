using DevExpress.XtraTreeList;
using LanraVel;
using TorroVan.BlockTreeList;

namespace ZalroVo.Uctrol
{
    using ZalroVo.DAL;
    using ZalroVo.Model;
    using ZalroVo.Model.Enum;
    using ZalroVo.Utility;
   

    /// <summary>
    /// 模板树
    /// </summary>
    public partial class MacroTemplateList : TreeListBase
    {
       
     
    }
}
