/*
 * Shows a market quote report grid with a sector bar under it, and keeps the two in step with
 * navigation state held by the parent control. ContainerLoadIn reads blockid, selectedcode,
 * sortcolumn, sorttype and serialnumber from a Hashtable and pushes them into the report through
 * ShowCurrentContainer. User picks in the grid or bar go the other way: UpdateParamsStack rebuilds
 * the same keys from the report and hands them to a CtrlCommon parent. Sort and serial settings
 * are applied once per load and then cleared, while block and code persist. ContainerLoadIn starts
 * the report's worker thread and ContainerLoadOut stops it and cancels the subscription, so the
 * two calls are meant to be paired.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using SolveZa.ReportForm;
using SolveZa.SectorCtrl;
using LorreNor;
using System.Collections.Generic;

namespace SolveZa.QuoteMain
{
    class QM_Test : QuoteControlBase
    {
        private string _BlockID = String.Empty;
        /// <summary>
        /// Zero means no code is selected; it is reset to zero on a sector change and when the
        /// parameters carry no selectedcode.
        /// </summary>
        private int _SelectedCode;

        //基本排序参数
        private int _SerialNumber;

        /// <summary>
        /// Empty means the grid's own sort is left as it is; _SortMode is only applied when this is
        /// non-empty.
        /// </summary>
        private string _SortColumn = String.Empty;
        private SortMode _SortMode;
        private CodeTopMarketQuoteReportContainer _MarketQuoteReport;
        private SectorBarContainer _SectorBarContainer;

        public QM_Test()
        {
            _MarketQuoteReport = new CodeTopMarketQuoteReportContainer(MarketType.SHSZAStock,
                                                                       ReportConfigDefines.ST_AStock,
                                                                       ReportConfigDefines.Rep_MarketQuote,
                true, true);

            // Grid selections are recorded through this handler so the parent's parameter stack
            // follows the current code.
            _MarketQuoteReport.CodeSelectChanged += _MarketQuoteReport_CodeSelectChanged;
            _MarketQuoteReport.SetFieldIndexList(ReportFormRequestFieldMananger.ReqCustomSHSZFields);

            _SectorBarContainer = new SectorBarContainer();
            _SectorBarContainer.QuoteMainSectorBar = true;
            _SectorBarContainer.SectorSelected += _SectorBarContainer_SectorSelected;

            Charts.Add(_MarketQuoteReport);
            Charts.Add(_SectorBarContainer);
        }

        /// <summary>
        /// Records the code without pushing, so the current stack entry takes the new selection.
        /// </summary>
        private void _MarketQuoteReport_CodeSelectChanged(int codeSelect)
        {
            _SelectedCode = codeSelect;
            UpdateParamsStack(false);
        }

        /// <summary>
        /// The first call saves the old sector's state before _BlockID changes; only after the
        /// switch is a new entry pushed, so the two sectors get separate stack entries. Data is
        /// requested only when the parent is an active CtrlCommon.
        /// </summary>
        private void _SectorBarContainer_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
        {
            UpdateParamsStack(false);
            _SelectedCode = 0;
            _BlockID = sectorSelected.SectorID;
            ShowCurrentContainer(ParentControl != null && (ParentControl is CtrlCommon) && ((CtrlCommon)ParentControl).Active);
            UpdateParamsStack(true);
        }

        private void SetClientRectangle()
        {
            // A zero-size area would give the report a negative height, so layout waits for a real
            // size.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            // The report takes the full height less the 20-pixel bar and a 1-pixel gap; for a
            // height of 300 it gets 279 rows and the bar starts at Top+280 and ends at Top+300.
            _MarketQuoteReport.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height - 20 - 1);
            _SectorBarContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, _MarketQuoteReport.Bottom + 1, Width, 20);
        }

        public override void ContainerLoadIn(Hashtable param)
        {
            _Param = param;
            #region 解析参数
            if (param.ContainsKey("blockid"))
            {
                _BlockID = (String)param["blockid"];
            }

            if (param.ContainsKey("selectedcode"))
            {
                // selectedcode arrives as a string from UpdateParamsStack; Convert.ToInt32 parses
                // it and throws on text that is not a number.
                _SelectedCode = Convert.ToInt32(param["selectedcode"]);
            }
            else
            {
                _SelectedCode = 0;
            }

            if (param.ContainsKey("sortcolumn"))
            {
                _SortColumn = (String)param["sortcolumn"];
                // The sort keys are removed from the caller's table so reloading with the same
                // table does not apply the sort again.
                param.Remove("sortcolumn");
                String _SortType = "ASC";

                if (param.ContainsKey("sorttype"))
                {
                    _SortType = (String)param["sorttype"];
                    param.Remove("sorttype");
                }

                // Any value other than ASC, in any letter case, gives descending order; for
                // example "desc" sets Inverted.
                if (_SortType.ToUpper() == "ASC")
                {
                    _SortMode = SortMode.Positive;
                }
                else
                {
                    _SortMode = SortMode.Inverted;
                }
            }
            else
            {
                _SortColumn = String.Empty;
            }

            if (param.ContainsKey("serialnumber"))
            {
                _SerialNumber = Convert.ToInt32(param["serialnumber"]);
                param.Remove("serialnumber");
            }
            else
            {
                _SerialNumber = 0;
            }

            #endregion

            // With no block ID nothing is shown and the worker thread is not started.
            if (!String.IsNullOrEmpty(_BlockID))
            {
                _SectorBarContainer.SetSectorID(_BlockID);
                ShowCurrentContainer(ParentControl != null && (ParentControl is CtrlCommon) && ((CtrlCommon)ParentControl).Active);
                _MarketQuoteReport.StartWorkThread();
            }

            //一次访问后处理标识
            _SerialNumber = 0;
            _SortColumn = String.Empty;
        }

        public override void ContainerLoadOut()
        {
            _MarketQuoteReport.StopWorkThread();
            _MarketQuoteReport.CancelSubscribeData();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
        }
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
        }


        /// <summary>
        /// Copies the page state into the report; with request false only the settings change and
        /// nothing is fetched or subscribed.
        /// </summary>
        private void ShowCurrentContainer(bool request)
        {
            _MarketQuoteReport.SectorID = _BlockID;
            _MarketQuoteReport.SelectedCode = _SelectedCode;
            _MarketQuoteReport.SetTopCode(1000002165);
            if (!String.IsNullOrEmpty(_SortColumn))
            {
                _MarketQuoteReport.SetGridSortInfo(_SortColumn, _SortMode);
            }
            // A negative serial number from the parameter table is not passed to the report.
            if (_SerialNumber >= 0)
            {
                _MarketQuoteReport.SetSerialNumber(_SerialNumber);
            }

            if (request)
            {
                _MarketQuoteReport.RequestData();
                _MarketQuoteReport.SubscribeData();
            }
        }

        private void UpdateParamsStack(bool pushStack)
        {

            // Uses the same keys that ContainerLoadIn parses, so the table it builds can be passed
            // back in later.
            Hashtable paramsstack = new Hashtable();
            paramsstack.Add("blockid", _BlockID);
            paramsstack.Add("selectedcode", _SelectedCode.ToString());
            // A negative serial number in the report is stored as 0.
            if (_MarketQuoteReport.SerialNumber >= 0)
            {
                paramsstack.Add("serialnumber", _MarketQuoteReport.SerialNumber);
            }
            else
            {
                paramsstack.Add("serialnumber", 0);
            }
            if (!String.IsNullOrEmpty(_MarketQuoteReport.SortColumnName))
            {
                paramsstack.Add("sortcolumn", _MarketQuoteReport.SortColumnName);
                if (String.IsNullOrEmpty(_MarketQuoteReport.SortType))
                {
                    // Falls back to ASC, the same default ContainerLoadIn uses when sorttype is
                    // missing.
                    paramsstack.Add("sorttype", "ASC");
                }
                else
                {
                    paramsstack.Add("sorttype", _MarketQuoteReport.SortType);
                }
            }

            // Without a CtrlCommon parent the state is built but never recorded.
            if (ParentControl != null && (ParentControl is CtrlCommon))
            {
                ((CtrlCommon)ParentControl).UpdateParamsStack(pushStack, paramsstack);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

    }
}
