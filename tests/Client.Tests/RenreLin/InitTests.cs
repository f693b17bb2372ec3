using System;
using System.Windows.Forms;
using EmOfficeInterface.Initialize;
using GaldaLix.Factory;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.XmlConfigData;
using RenreLin.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.RenreLin
{
    [Collection("DraviNix")]
    public class InitTests
    {
        /// <summary>
        /// Init: the initialize command, made by name from this assembly (GaldaLix's CommandInstance), applies the saved
        /// settings to Excel: manual calculation without auto refresh, the RTD interval in milliseconds.
        /// </summary>
        [Fact]
        public void Job13_initialize_command_applies_the_saved_settings_to_excel()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using var excel = new Form();
            var app = new ApplicationClass();
            app.Hwnd = excel.Handle.ToInt32();
            ExcelGlobals.Init(app);
            ExcelGlobal.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            ExcelSetting before = ExcelSettingsOperator.GetExcelSettings();
            try
            {
                ExcelSettingsOperator.SaveSettings(new ExcelSetting { RTDInterval = 4, AutoRefresh = false });
                IInitialize init = CommandInstance.InitializeCommand;
                Assert.IsType<global::RenreLin.Command.Initialize>(init);
                app.Calculation = Excel.XlCalculation.xlCalculationAutomatic;
                init.InitCurrentProductSettings();
                Assert.Equal(Excel.XlCalculation.xlCalculationManual, app.Calculation);
                Assert.Equal(4000, app.RTD.ThrottleInterval);
            }
            finally
            {
                ExcelSettingsOperator.SaveSettings(before ?? new ExcelSetting { RTDInterval = 3 });
            }
        }

        /// <summary>
        /// Init: the application and data initializers report a forced run that succeeds as success.
        /// </summary>
        [Fact]
        public void Job13_forced_application_and_data_initializers_succeed()
        {
            var application = new global::RenreLin.Initialize.ApplicationInitializer();
            Assert.True(application.Execute(true));
            Assert.Equal(InitializerState.Initialized, application.State);
            var data = new global::RenreLin.Initialize.ExcelDataInitializer();
            Assert.True(data.Execute(true));
            Assert.Equal(InitializerState.Initialized, data.State);
        }
    }
}
