/*
 * Applies Excel application settings from configuration: the worker thread count for multithreaded
 * calculation, manual or automatic calculation, and the RTD throttle interval. It then publishes
 * the settings object through ExcelGlobal.ExcelSettings. Execute runs InitializeOfficeSettings
 * under the same static Initial/Executing/Success/Error guard as the other initializers, logging
 * any exception and leaving Error so that the next call retries. UpdatedToday compares the last
 * refresh time stored in a document property against a configured number of hours.
 */
using System;
using Microsoft.Office.Interop.Excel;
using GaldaLix.Initialize;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.XmlConfigData;
using GalraNix.Helper;
using BrisaTia.Entity;
using RenreLin.Utils;

namespace RenreLin.Initialize
{
    public class OfficeSettingsInitializer : InitializerBase
    {
        #region . Private Fields .

        private static InitializerState _state = InitializerState.Initial;

        #endregion

        #region . Public Properties .

        public override InitializerState State
        {
            get
            {
                return _state;
            }
        }

        #endregion

        #region . Public Methods .

        public override void ClearState()
        {
            _state = InitializerState.Initial;
        }

        /// <summary>
        /// 根据配置初始化OfficeSettings
        /// </summary>
        public static void InitializeOfficeSettings()
        {
            // Read outside the try below, so a failure here escapes to Execute, which logs it and
            // records Error.
            ExcelSetting officeSettings =
                OfficeSettingsOperator.DefaultInstance.GetConfiguration<ExcelSetting>(ConstOfficeSettings.ExcelSystemKey);
            try
            {
                //多线程计算线程数设置
                ConfigurationAdd multiThreadedCalculation =
             OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.MultiThreadedCalculationKey);
                // Versions 11 and earlier lack the MultiThreadedCalculation object, so the thread
                // count is set only above 11. A failure in this block is only logged, and the
                // remaining settings still apply.
                double Version = Convert.ToDouble(ExcelGlobal.Application.Version);
                if (Version > 11)
                {
                    if (multiThreadedCalculation != null)
                    {
                        ExcelGlobals.Application.MultiThreadedCalculation.ThreadCount = Convert.ToInt32(multiThreadedCalculation.Value);
                    }
                }
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
            }
            // With no ExcelSetting configured, calculation mode and throttle stay as Excel has
            // them, and ExcelGlobal.ExcelSettings is not assigned.
            if (officeSettings != null)
            {
                if (!officeSettings.AutoRefresh)
                {
                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
                }
                else if (officeSettings.AutoRefresh)
                {
                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;
                }


                // RTDInterval is in seconds and the throttle in milliseconds: 2 becomes 2000,
                // while zero or a negative value falls back to Consts.RTDThrottleInterval.
                ExcelGlobals.Application.RTD.ThrottleInterval = officeSettings.RTDInterval > 0 ? officeSettings.RTDInterval * 1000 : Consts.RTDThrottleInterval;
                ExcelGlobal.ExcelSettings = officeSettings;
            }
        }

        /// <summary>
        /// True only when AutoRefreshHours is positive and the stored time parses and lies no more
        /// than that many hours back. For example, 24 hours with a refresh 10 hours ago gives true,
        /// and a missing or unparsable value gives false. A stored time in the future gives
        /// negative hours and so also gives true.
        /// </summary>
        private static bool UpdatedToday(CalculateSetting config)
        {
            if (config.AutoRefreshHours > 0)
            {
                string updatedTime = ExcelHelper.GetProperty(ExcelGlobals.CurrentDocumentProperties, ConstOfficeSettings.DocumentProperty_LatestedRefreshTimeKey);

                if (updatedTime != null)
                {
                    DateTime lastUpdate;

                    if (DateTime.TryParse(updatedTime, out lastUpdate))
                    {
                        if ((DateTime.Now - lastUpdate).TotalHours <= config.AutoRefreshHours)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region . Public Methods .

        public override bool Execute(bool isForce)
        {
            bool success = false;

            if (isForce || State == InitializerState.Initial || State == InitializerState.Error)
            {
                _state = InitializerState.Executing;
                try
                {
                    InitializeOfficeSettings();
                    success = true;
                }
                catch (Exception exp)
                {
                    LogHelper.Error(exp);
                }
            }
            else
            {
                success = true;
            }

            _state = success ? InitializerState.Success : InitializerState.Error;
            return success;
        }

        #endregion
    }
}
