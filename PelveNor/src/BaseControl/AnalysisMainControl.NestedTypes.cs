/*
 * Holds helpers nested in AnalysisMainControl. An indexer sorts a format string into numeric,
 * date-time or no formatting. Delegate types are used by the control's other partial files, some
 * to pass work to InvokeHelper.BeginInvoke and some to type its grid and header menu events.
 */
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
        #region 实现

        public class FormatHelper
        {
            public FormatType this[string indexStr]
            {
                get
                {
                    // The switch compares exact, case-sensitive strings, so "N2" and "C1" give
                    // Numeric and "T2" gives DateTime, while "n2", "C2", an empty string or null
                    // fall to None.
                    switch (indexStr)
                    {
                        case "N":
                        case "N1":
                        case "N2":
                        case "N3":
                        case "N4":
                        case "C":
                        case "C1":
                            return FormatType.Numeric;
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

        /// <summary>
        /// RefreshCount and ReBindPersonalModule wrap their Impl methods in this type and in
        /// RebindUserModule to hand them to InvokeHelper.BeginInvoke.
        /// </summary>
        private delegate void RefreshCountDelegate(DataTable result);

        private delegate void RebindUserModule();

        private delegate void InitMenuImageDelegate();

        public delegate void ShowGridMenuEventHandler();

        public delegate void ShowHeaderMenuEventHandler();

        public delegate void ShowHeaderParamEventHandler();

        #endregion
    }
}
