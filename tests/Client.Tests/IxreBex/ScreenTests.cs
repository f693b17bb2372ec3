using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using CyriTo;
using IxreBex.Core.Common;
using IxreBex.Form;
using IxreBex.Uctrol;
using LanraVel;
using QuateMex.Entity;
using QuateMex.Util;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.IxreBex
{
    [Collection("WinForms")]
    public class ScreenTests
    {
        [Fact]
        public void Shell_opens_stock_screening_with_the_indicator_tree()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            shell.OpenPage("条件选股", "EM://SckStockFilterManager?modType=stock", true);
            App.Pump(50);
            SckStockFilter page = Assert.IsType<SckStockFilter>(shell.SelectedModule);
            SckStockFilterControl ctl = App.Field<SckStockFilterControl>(page, "xtraUserControl11");
            for (int i = 0; i < 3000 && !(App.Field<global::QuateMex.Control.IndexTreeList>(ctl.ucIndexesTabPage1, "IndicatorTreeList").treeList.DataSource is List<BindingType>); i++) App.Pump(1);
            // 股票指标目录：行情指标、财务指标
            Assert.Contains((List<BindingType>)App.Field<global::QuateMex.Control.IndexTreeList>(ctl.ucIndexesTabPage1, "IndicatorTreeList").treeList.DataSource, b => b.ID == "EM_STK_EPS");
        }

        [Fact]
        public void Settings_saved_beside_the_unit_tables_load_again()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            Directory.CreateDirectory(AppCommon.ConfigFilePath); // <ConfigDir>/Analysis, the folder the unit and operator tables are listed from
            DataSet settings = new DataSet();
            settings.Tables.Add("Setting").Columns.Add("Name");
            settings.Tables[0].Rows.Add("每股收益");
            AppCommon.SysConfig = settings;

            AppCommon.SetSysConfig();
            AppCommon.SysConfig = null;

            Assert.Equal("每股收益", AppCommon.SysConfig.Tables["Setting"].Rows[0]["Name"]);
        }

        [Fact]
        public void A_scheme_saved_under_all_indicators_is_listed_there_and_not_under_stocks()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            System.Type files = typeof(SckStockFilter).Assembly.GetType("IxreBex.Utils.FilesHelper");
            files.GetMethod("AvoidFileException").Invoke(null, null);
            files.GetMethod("CreateNamesFile").Invoke(null, null); // an empty TemplateNames.xml
            files.GetMethod("SaveTemplate", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(CaseDefineObj), typeof(EnumIndicatorCategory) }, null)
                .Invoke(null, new object[] { new CaseDefineObj { Id = "allscheme", CaseName = "综合方案" }, EnumIndicatorCategory.All });

            List<CaseDefineObj> Listed(EnumIndicatorCategory category) => (List<CaseDefineObj>)files.GetMethod("GetAllTemplatesByModule").Invoke(null, new object[] { category });
            Assert.Equal(new[] { "综合方案" }, Listed(EnumIndicatorCategory.All).Select(c => c.CaseName));
            Assert.Empty(Listed(EnumIndicatorCategory.STOCK));
        }
    }
}
