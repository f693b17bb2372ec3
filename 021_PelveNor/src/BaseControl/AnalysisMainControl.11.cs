using System;
using System.Data;
using System.Windows.Forms;
using CyriTo;
using WellaNia;
using LordeRex;
using DraviNix;
using QuateMex;
using QuateMex.DataService;
using QuateMex.Util;
using PelveNor.BaseControl.CustomControl;
using PriroVel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using TorroVan.BlockTreeList;
using PelveNor.StartService;

namespace PelveNor.BaseControl
{
    //分析用的主控件
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        private void ReBindPersonalModule()
        {
            // Posted through InvokeHelper so the rebind runs later rather than inside the caller's
            // stack.
            InvokeHelper.BeginInvoke(new RebindUserModule(ReBindPersonalModuleImpl));
        }

        private void ReBindPersonalModuleImpl()
        {
            // Result list forms bind the user module list; every other parent form rebinds the
            // personal tab page instead.
            if (this.EmParentForm is ResultListForm)
            {
                BindUserModuleSar(modType, false);
            }
            else
            {
                BindTabPageForPersonal(modType, false);
            }
        }

        #region 实现IndexDataCallBack接口
        /// <summary>
        /// 更新指标返回值
        /// </summary>
        /// <param name="result"></param>
        public void RefreshCount(DataTable result)
        {
            // Posted through InvokeHelper so RefreshCountImpl runs later rather than inside the
            // callback that delivered the result.
            InvokeHelper.BeginInvoke(new RefreshCountDelegate(RefreshCountImpl), result);
        }
        #endregion

        #region 实现

        /// <summary>
        /// Maps a format string to its FormatType; any string not listed, including null, gives
        /// FormatType.None.
        /// </summary>
        public class FormatHelper
        {
            public FormatType this[string indexStr]
            {
                get
                {
                    switch (indexStr)
                    {
                        // N and C forms count as numeric.
                        case "N":
                        case "N1":
                        case "N2":
                        case "N3":
                        case "N4":
                        case "C":
                        case "C1":
                            return FormatType.Numeric;
                        // D and T forms count as date or time.
                        case "D":
                        case "D1":
                        case "D2":
                        case "D3":
                        case "D4":
                        case "T":
                        case "T1":
                        case "T2":
                            return FormatType.DateTime;
                        default:
                            return FormatType.None;
                    }
                }
            }
        }

        private delegate void IndexDataEventHandler();

        private delegate void RefreshCountDelegate(DataTable result);

        private delegate void RebindUserModule();

        private delegate void InitMenuImageDelegate();

        public delegate void ShowGridMenuEventHandler();

        public delegate void ShowHeaderMenuEventHandler();

        public delegate void ShowHeaderParamEventHandler();

        #endregion
    }
}
