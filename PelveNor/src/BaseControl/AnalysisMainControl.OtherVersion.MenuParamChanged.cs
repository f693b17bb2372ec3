/*
 * Raises MenuParamChanged with the index definition table and the row handler dictionary, so
 * listeners learn of a change in the grid's context-menu state.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CyriTo;
using CyriTo.EventHandler;
using CyriTo.UIHandler;
using CyriTo.UIHandler.DragDropHandle;
using LanraVel.Cache;
using DraviNix;
using DraviNix.BasePage;
using QuateMex.DataCenter;
using QuateMex.DataService;
using QuateMex.EventHandler;
using QuateMex.Util;
using PelveNor.BaseControl.CustomControl;
using PelveNor.Properties;
using PelveNor.StartService;
using PriroVel;
using TorroVan.BlockTreeList;
using WellaNia;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 横滚列相关联的所有函数
    /// </summary>
    public partial class AnalysisMainControl
    { 
        /// <summary>
        /// emDataGridView右键菜单发生改变时,及时将右键菜单的状态反响树id和指标类型
        /// </summary>
        private void FireMenuParamChanged()
        {
            if (MenuParamChanged != null)
            {
                // Nothing is raised until readModuleFisrt is set, nor while
                // isStockIndActAdjustHandled is true; in either case the change is dropped here,
                // not kept for later.
                if (readModuleFisrt && !isStockIndActAdjustHandled)
                    MenuParamChanged(indexDefTable, synRowHandlerDic);
            }
        }
    }
}
