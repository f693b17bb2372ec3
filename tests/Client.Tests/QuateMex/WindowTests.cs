using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraBars;
using LanraVel;
using QuateMex;
using QuateMex.Control;
using QuateMex.Domain;
using QuateMex.Entity;
using QuateMex.Util;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.QuateMex
{
    [Collection("WinForms")]
    public class WindowTests
    {
        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 3000 && !condition(); i++) App.Pump(1);
            Assert.True(condition());
        }

        [Fact]
        public void Indicator_tree_lists_the_catalogue_of_its_indicator_system()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            using (Form form = new Form())
            {
                IndexTreeList tree = new IndexTreeList { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                form.Show();
                tree.BindToTreeList(EnumIndicatorCategory.FUND);
                WaitFor(() => tree.treeList.DataSource is List<BindingType>);
                List<BindingType> nodes = (List<BindingType>)tree.treeList.DataSource;
                Assert.Equal(new[] { "102001", "EM_FND_NAV" }, nodes.Select(b => b.ID).ToArray());
                Assert.Equal("基金净值", tree.treeList.Nodes[0].GetValue("Name"));
            }
        }

        [Fact]
        public void Indicator_manager_saves_a_custom_formula_indicator_for_the_user()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            using (IndexMainForm main = new IndexMainForm())
            {
                main.OpenIndexManager(EnumIndicatorCategory.STOCK, new List<string>());
                main.Show();
                App.Pump();
                IndexManager manager = App.Field<IndexManager>(main, "indexManager");
                IndexManagerRight right = App.Field<IndexManagerRight>(manager, "indexManagerRight1");
                App.Field<BarButtonItem>(right, "BarnewindexButton").PerformClick();
                App.Field<DevExpress.XtraEditors.TextEdit>(right, "txtIndicatorName").Text = "净资产收益率";
                foreach (string code in new[] { "EM_STK_EPS", "EM_STK_BPS" })
                {
                    Indicator ix = QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, code);
                    ix.NO = "{" + ix.IndicatorName + "_1}";
                    right.DicIndicatorsInExpress[ix.NO] = ix;
                }

                // 表达式有误时不保存，提示后仍可修改
                right.memoExpresstion.Text = "{每股收益_1}/";
                List<string> messages = App.WithDialogs(() => Assert.False(manager.SaveCustomerIndex()));
                Assert.Contains(messages, m => m.Contains("表达式有误"));
                // 拼错的函数名（fabs）不被当成 abs
                right.memoExpresstion.Text = "fabs({每股收益_1})";
                messages = App.WithDialogs(() => Assert.False(manager.SaveCustomerIndex()));
                Assert.Contains(messages, m => m.Contains("f 是非法字符"));

                right.memoExpresstion.Text = "{每股收益_1}/{每股净资产_1}*100";
                Assert.True(manager.SaveCustomerIndex());
                Assert.True(main.HasChanged);
                string saved = File.ReadAllText(Path.Combine(Authentication.UserInfoDir, "CustomIndex", "customindex.dat"));
                Assert.Contains("净资产收益率", saved);
                List<BindingType> mine = global::QuateMex.Data.LoadGenerIndxDefineData.LoadListToTreeList(EnumIndicatorCategory.STOCK);
                DefineIndicator define = JSONHelper.DeserializeObject<DefineIndicator>(mine.Single().Entity.ToString());
                Assert.Equal("{每股收益_1}/{每股净资产_1}*100", define.DefaultValue);
                Assert.Equal(2, define.IdList.Count);
                Assert.Equal(2, define.IndicatorPara.Count);
            }
        }

        [Fact]
        public void Stock_browser_adds_a_column_of_indicator_values_per_double_clicked_indicator()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            using (Form form = new Form())
            {
                IndexBrowsersView view = new IndexBrowsersView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                view.Parameters["modType"] = "StockBrowser";
                view.OnLoadIn(view, EventArgs.Empty);
                IndexTreeList tree = App.Field<IndexTreeList>(view, "indexTreeList");
                WaitFor(() => tree.treeList.DataSource is List<BindingType>);
                // 我的指标：表格还没有证券行时先取公式引用的指标列出证券，再按公式计算
                Indicator sub = QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS");
                sub.NO = "{每股收益_1}";
                view.AddIndicator(new BindingType { Entity = new DefineIndicator { IndicatorCode = "ZDYEPS2", IndicatorName = "两倍收益", CategoryCode = "101",
                    IndexType = (int)EnumIndicatorCategory.STOCK, DefaultValue = "{每股收益_1}*2", IdList = new List<Indicator> { sub }, IndicatorPara = new List<ParameterObj>() } });
                WaitFor(() => view.IndexData.Columns.Contains("两倍收益_1"));
                BindingType eps = ((List<BindingType>)tree.treeList.DataSource).Single(b => b.ID == "EM_STK_EPS");
                view.AddIndicator(eps);
                WaitFor(() => view.IndexData.Columns.Contains("每股收益_1"));
                App.Pump();
                Assert.Equal(1.25, Convert.ToDouble(view.IndexData.Rows.Find("600901.SH")["每股收益_1"]));
                Assert.Equal(2.5, Convert.ToDouble(view.IndexData.Rows.Find("600901.SH")["两倍收益_1"]), 6);
                Assert.Equal(4, view.IndexData.Rows.Count);
            }
        }

        [Fact]
        public void Stock_browser_clear_button_shows_its_caption_in_the_shell_font()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            // the shell's tab pages' font (EMTabControl): under mono a 24-pixel button's own caption is left out
            using (Form form = new Form { Font = new System.Drawing.Font("宋体", 9f) })
            {
                IndexBrowsersView view = new IndexBrowsersView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                Control clear = App.Field<Control>(view, "btnClear");
                using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(clear.Width, clear.Height))
                {
                    clear.DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, shot.Width, shot.Height));
                    int dark = 0;
                    for (int x = 4; x < shot.Width - 4; x++)
                        for (int y = 4; y < shot.Height - 4; y++)
                            if (shot.GetPixel(x, y).GetBrightness() < 0.4f) dark++;
                    Assert.True(dark > 20, "caption pixels: " + dark);
                }
            }
        }

        [Fact]
        public void Shell_opens_the_bond_browser_from_its_menu_address()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            File.WriteAllText(Path.Combine(shell.ConfigDir, "ModuleTable.xml"),
                "<Modules><Module key=\"BondBrowser\" type=\"QuateMex.IndexBrowsersView, QuateMex\" /></Modules>");
            shell.OpenPage("债券数据浏览器", "EM://BondBrowser?modType=BondBrowser", true);
            App.Pump();
            IndexBrowsersView view = Assert.IsType<IndexBrowsersView>(shell.SelectedModule);
            Assert.Equal(EnumIndicatorCategory.BOND, view.IndexType);
        }
    }
}
