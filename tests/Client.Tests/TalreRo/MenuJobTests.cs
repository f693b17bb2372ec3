using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using global::TalreRo;
using global::TalreRo.Controls;
using global::TalreRo.Controls.Items.Favorites;
using global::TalreRo.SpecialCommon;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.TalreRo
{
    /// <summary>The report page's menu actions and favourites, on the first bond report opened from the shell.</summary>
    [Collection("WinForms")]
    public class MenuJobTests
    {
        private static IGridControl OpenReport(ControlBaseForm shell, out SpecialManager page)
        {
            page = TalreRoApp.Open(shell);
            IGridControl grid = TalreRoApp.Grid(page, g => g.SourceDataTable != null && g.SourceDataTable.Rows.Count > 0);
            // a click on the grid makes it the page's selected grid
            typeof(SpecialLayoutDetails).GetMethod("subControl_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(App.Field<SpecialLayoutDetails>(page, "_specialLayoutDetails"), new object[] { grid, EventArgs.Empty });
            return grid;
        }

        [Fact]
        public void Transpose_shows_the_focused_row_as_caption_and_value()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            IGridControl grid = OpenReport(shell, out SpecialManager page);
            ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).FocusedRowHandle = 1;
            page.BarButtonItemLineTransposeItemClick(null, null);
            try
            {
                Assert.Equal(grid.SourceDataTable.Rows[1]["SECURITYCODE"], CommonContant.LineTranspose.ctrlFingleRow1.Map["债券代码"]);
                Assert.Equal(grid.SourceDataTable.Rows[1]["BONDTYPE"], CommonContant.LineTranspose.ctrlFingleRow1.Map["债券类型"]);
            }
            finally
            {
                CommonContant.LineTranspose.Close();
            }
        }

        [Fact]
        public void Report_is_added_to_the_favourites_file()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            Authentication.UserID = "fav" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CommonContant.FavoritesDir = null;
            OpenReport(shell, out SpecialManager page);
            LorreLio.LorreLioApp.Answering(dialog =>
            {
                var add = dialog as CollectionReport;
                if (add == null)
                    return false;
                add.Collections.textBox1.Text = "我的债券发行";
                add.BtSelected = CommonContant.FavoritesBussiness.BindingTypes.First(b => b.ID == "100");
                App.Call(add, "BtnAdd_Click", null, EventArgs.Empty);
                return true;
            }, () => App.Call(page, "barButtonItem_CollectionReport_ItemClick", null, null));
            var favourites = new FavoritesBussiness();
            favourites.InitGetObject();
            BindingType saved = favourites.BindingTypes.Single(b => b.Name == "我的债券发行");
            Assert.Equal("100000000090011", saved.QuotoTemplateType);
            Assert.Equal("100", saved.ParentID);
        }
        [Fact]
        public void Saved_favourites_file_is_kept_on_first_load()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            Authentication.UserID = "fav" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = Path.Combine(Authentication.UserInfoDir, "SpecialTopicConfig", "FavoritesOfSpecials.fav");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string saved = "<Root>" + FavoritesBussiness.Serialize(new BindingType { Name = "我的债券发行", ID = "1000001", ParentID = "100" }) + "</Root>";
            File.WriteAllText(file, saved);
            CommonContant.FavoritesDir = null;
            FavoritesBussiness.WriteFile(false);
            Assert.Equal(saved, File.ReadAllText(file));
        }
        [Fact]
        public void Toolbar_finds_filters_fits_and_exports_the_selected_grid()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out string root);
            IGridControl grid = OpenReport(shell, out SpecialManager page);
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView;
            App.Call(page, "barButtonItem_DataFind_ItemClick", null, null);
            Assert.True(view.IsFindPanelVisible);
            bool filter = view.OptionsCustomization.AllowFilter;
            App.Call(page, "barButtonItem_AtuoFilter_ItemClick", null, null);
            Assert.Equal(!filter, view.OptionsCustomization.AllowFilter);
            // 自动列宽 fits the numeric columns (发行规模 is 100 wide in the layout), a second click gives the width back
            var amount = view.Columns["ISSUEAMOUNT"];
            App.Call(page, "barButtonItem_AtuoWith_ItemClick", null, null);
            Assert.NotEqual(100, amount.Width);
            App.Call(page, "barButtonItem_AtuoWith_ItemClick", null, null);
            Assert.Equal(100, amount.Width);
            string cwd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = root;
                page.barButtonItem_ExportExcel_ItemClick(null, null);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            // named after the topic and the page tab it sits in
            string excel = File.ReadAllText(Path.Combine(root, "债券发行明细-债券专题报表.xls"));
            Assert.Contains("<th>债券简称</th>", excel);
            Assert.Contains((string)grid.SourceDataTable.Rows[0]["SECURITYSHORTNAME"], excel);
        }
        [Fact]
        public void Favourites_sent_back_by_the_hosts_sync_replace_the_local_file()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            Authentication.UserID = "fav" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CommonContant.FavoritesDir = null;
            OpenReport(shell, out SpecialManager page);
            var favourites = new FavoritesBussiness();
            favourites.InitGetObject();
            string completed = null;
            global::DraviNix.ClientUserDataSync.UserDataSyncCompletedHandler done = r => completed = r;
            global::DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += done;
            global::DraviNix.ClientCallBack.GetInstance().Receive(new global::DraviNix.ProcessMessage { RequestType = "USERDATAOPTIONS",
                RequestString = "SpecialFavorite\r\n2\r\n100,专题报表收藏夹,,1,,,0,|1000009,同步的收藏,100,0,,100000000090012,0," });
            Assert.True(TalreRoApp.PumpUntil(() => completed != null));
            global::DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted -= done;
            Assert.Equal("SpecialFavorite", completed);
            favourites.InitGetObject();
            Assert.Equal("100000000090012", favourites.BindingTypes.Single(b => b.Name == "同步的收藏").QuotoTemplateType);
        }
        [Fact]
        public void Closed_favourites_page_leaves_a_later_sync_alone()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            Authentication.UserID = "fav" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CommonContant.FavoritesDir = null;
            shell.OpenPage("专题报表收藏夹", "EM://SpecialLayout?modType=Favorites", true);
            var page = (SpecialManager)shell.SelectedModule;
            Assert.True(TalreRoApp.PumpUntil(() => App.Field<global::TalreRo.Utrol.SpecialTreeList>(page, "specialTreeList1").EmListDataSource != null));
            App.Call(shell, "ModuleTabs_TabPageCloseButtonClick", new EMTabPageChangedEventArgs(null, shell.ModuleTabs.SelectedTabPage));
            Assert.True(page.IsDisposed);
            // the sync completes without reaching the closed page (which would Invoke on itself, disposed)
            global::DraviNix.ClientCallBack.GetInstance().Receive(new global::DraviNix.ProcessMessage { RequestType = "USERDATAOPTIONS",
                RequestString = "SpecialFavorite\r\n2\r\n100,专题报表收藏夹,,1,,,0,|1000009,同步的收藏,100,0,,100000000090012,0," });
        }
        [Fact]
        public void Favourites_page_lists_the_saved_reports_and_opens_one()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            Authentication.UserID = "fav" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CommonContant.FavoritesDir = null;
            var service = new global::TalreRo.BaseControls.Items.Favorites.FavoritesBussinessService();
            new FavoritesBussiness().InitGetObject();
            Assert.True(service.SetCommand("100,专题报表收藏夹,,1,,,0,|1000009,收藏的汇总,100,0,,100000000090012,0,"));
            TalreRoApp.Open(shell);
            // 从已开的专题报表页再选收藏夹：同一模块键，但收藏夹另是一页
            shell.OpenPage("专题报表收藏夹", "EM://SpecialLayout?modType=Favorites", false);
            var page = (SpecialManager)shell.SelectedModule;
            var tree = App.Field<global::TalreRo.Utrol.SpecialTreeList>(page, "specialTreeList1");
            Assert.True(TalreRoApp.PumpUntil(() => tree.EmListDataSource != null && tree.EmListDataSource.Count > 0));
            Assert.Contains(tree.EmListDataSource, b => b.Name == "收藏的汇总");
            page.ShowSpecialTopicForModSpecialtopic("100000000090012");
            Assert.NotNull(TalreRoApp.Grid(page, g => g is SCBandGridControl && g.SourceDataTable != null));
        }
    }
}
