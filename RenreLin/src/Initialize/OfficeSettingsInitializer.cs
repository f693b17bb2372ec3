/*
 * Applies the stored Excel settings to the running Excel application: the multithreaded
 * calculation thread count, manual or automatic calculation from AutoRefresh, and the RTD throttle
 * interval, then publishes the configuration in ExcelGlobal.ExcelSettings. Execute runs this when
 * forced or not yet done successfully, and tracks the outcome in a static state shared by all
 * instances.
 */
using GaldaLix.Initialize;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using Microsoft.Office.Interop.Excel;
using GalraNix.Entity;
using GalraNix.Const;
using RenreLin.Utils;
using System;

namespace RenreLin.Initialize
{
    public class OfficeSettingsInitializer : InitializerBase
    {
        /// <summary>
        /// Static, so every instance reports and clears the same state.
        /// </summary>
        private static InitializerState _state = InitializerState.Uninitialized;
        public override InitializerState State
        {
            get { return _state; }
        }

        public override void ClearState()
        {
            _state = InitializerState.Uninitialized;
        }

        public static void InitializeOfficeSettings()
        {
            ExcelSetting config =
                OfficeSettingsOperator.DefaultInstance.GetConfiguration<ExcelSetting>(ConstOfficeSettings.ExcelSystemKey);
            try
            {
                ConfigurationAdd multiThreadedCalculation = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.MultiThreadedCalculationKey);
                // The version string is read as a number, and the thread count is set only above
                // 11. A parse or conversion error is logged, and the remaining settings are still
                // applied.
                double officeVersion = Convert.ToDouble(ExcelGlobal.Application.Version);
                if (officeVersion > 11 && multiThreadedCalculation != null)
                    ExcelGlobals.Application.MultiThreadedCalculation.ThreadCount = Convert.ToInt32(multiThreadedCalculation.Value);
            }
            catch (System.Exception ex)
            {
                LogHelper.Error(ex);
            }
            // Without a stored configuration, calculation mode, RTD interval and ExcelSettings are
            // all left as they were.
            if (config != null)
            {
                if (!config.AutoRefresh)
                {
                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
                }
                else
                {
                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;
                }
                // The stored interval is in seconds and Excel's is in milliseconds, e.g. 5 becomes
                // 5000. Zero or a negative value falls back to Consts.RTDThrottleInterval.
                ExcelGlobals.Application.RTD.ThrottleInterval = config.RTDInterval > 0 ? config.RTDInterval * 1000 : Consts.RTDThrottleInterval;
                ExcelGlobal.ExcelSettings = config;
            }
        }

        /// <summary>
        /// Returns true when the document's last-refresh property parses as a time within
        /// AutoRefreshHours of now. For example, with a limit of 3 and a refresh 2.5 hours ago it
        /// returns true. A limit of 0 or less, or a missing or unparseable property, gives false.
        /// </summary>
        private static bool UpdatedToday(CalculateSetting config)
        {
            if (config.AutoRefreshHours > 0)
            {
                string lastUpdateTime = ExcelHelper.GetProperty(ExcelGlobals.CurrentDocumentProperties, ConstOfficeSettings.DocumentProperty_LatestedRefreshTimeKey);
                DateTime configDateTime;
                if (lastUpdateTime != null && DateTime.TryParse(lastUpdateTime, out configDateTime))
                {
                    var diff = DateTime.Now - configDateTime;
                    if (diff.TotalHours <= config.AutoRefreshHours)
                        return true;
                }
            }
            return false;
        }

        public override bool Execute(bool isForce)
        {
            bool latestResult = false;
            // While Initializing or Initialized and not forced, the work is skipped and counts as
            // success.
            if (isForce || State == InitializerState.Uninitialized || State == InitializerState.Failed)
            {
                _state = InitializerState.Initializing;
                try
                {
                    InitializeOfficeSettings();
                    latestResult = true;
                }
                catch (System.Exception ex)
                {
                    LogHelper.Error(ex);
                }
            }
            else
            {
                latestResult = true;
            }
            // An exception escaping InitializeOfficeSettings leaves the state Failed, so the next
            // call retries.
            _state = latestResult ? InitializerState.Initialized : InitializerState.Failed;
            return latestResult;
        }
    }
}
