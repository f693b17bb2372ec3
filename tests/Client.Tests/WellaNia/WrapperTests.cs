using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using LanraVel;
using WellaNia.XtraBars;
using WellaNia.XtraEditors;
using WellaNia.XtraGrid;
using WellaNia.XtraTreeList;
using Xunit;

namespace Client.Tests.WellaNia
{
    [Collection("WinForms")]
    public class WrapperTests
    {
        static DataTable Rows(params string[] names)
        {
            var t = new DataTable();
            t.Columns.Add("ID", typeof(int)); t.Columns.Add("PID", typeof(int)); t.Columns.Add("NAME");
            for (int i = 0; i < names.Length; i++) t.Rows.Add(i + 1, i == 0 ? 0 : 1, names[i]);
            return t;
        }

        [Fact]
        public void EveryWrapperIsCreatedByTypeNameAndShownAsItsControl()
        {
            // XML layouts create wrappers from their type names and use them through IEMComponenet.
            var types = typeof(EMTextEdit).Assembly.GetTypes().Where(t => typeof(IEMComponenet).IsAssignableFrom(t)).ToList();
            Assert.Equal(73, types.Count);
            using (var form = new Form { Width = 900, Height = 700 })
            using (var container = new Container())
            {
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
                form.Controls.Add(flow);
                foreach (var t in types)
                {
                    var c = (IEMComponenet)Activator.CreateInstance(Type.GetType(t.FullName + ", WellaNia", true));
                    c.EMName = t.Name;
                    if (c is Form f) { f.Show(); f.Close(); }
                    else if (c is Control ctl) flow.Controls.Add(ctl);
                    else container.Add((IComponent)c);
                }
                form.Show();
                Application.DoEvents();
                // Popup containers stay hidden until their editor or bar item pops them up.
                Assert.All(flow.Controls.Cast<Control>().Where(c => c.Visible), c => Assert.True(c.IsHandleCreated, c.GetType().Name));
                Assert.Equal(types.Count(t => typeof(Control).IsAssignableFrom(t) && !typeof(Form).IsAssignableFrom(t)), flow.Controls.Count);
            }
        }

        [Fact]
        public void DesignerStyleFormWorksThroughTheWrappers()
        {
            using (var form = new Form())
            {
                // As the designers of 019/021 build them: bar manager with a bar and a button item, grid, tree, editors.
                var manager = new EMBarManager { Form = form };
                var bar = new EMBar(manager, "tools");
                var item = new EMBarButtonItem(manager, "导出");
                bar.AddItems(new BarItem[] { item });
                string clicked = null;
                manager.ItemClick += (s, e) => clicked = e.Item.Caption;
                var grid = new EMGridControl { Dock = DockStyle.Bottom };
                var view = new GridView(grid);
                grid.MainView = view;
                grid.DataSource = Rows("债券", "国债", "企业债");
                var tree = new EMTreeList { KeyFieldName = "ID", ParentFieldName = "PID", Dock = DockStyle.Left };
                tree.DataSource = Rows("债券", "国债", "企业债");
                var edit = new EMTextEdit();
                var combo = new EMComboBoxEdit();
                combo.Properties.Items.AddRange(new object[] { "日", "周", "月" });
                var button = new EMSimpleButton { Text = "确定" };
                int pressed = 0;
                button.Click += (s, e) => pressed++;
                form.Controls.AddRange(new Control[] { grid, tree, edit, combo, button, new EMLabelControl { Text = "代码" } });
                form.Show();
                Application.DoEvents();

                item.PerformClick();
                edit.EditValue = "600000";
                combo.SelectedIndex = 2;
                button.PerformClick();
                Assert.Equal("导出", clicked);
                Assert.Equal("600000", edit.Text);
                Assert.Equal("月", combo.Text);
                Assert.Equal(1, pressed);
                Assert.Equal(3, view.RowCount);
                Assert.Equal(1, tree.Nodes.Count);
                Assert.Equal(2, tree.Nodes[0].Nodes.Count);
                item.CanPermission = false;
                Assert.False(item.Enabled);
            }
        }

        static string NavigatorText(Control navigator)
        {
            return navigator.Controls.OfType<Label>().Single().Text;
        }

        [Fact]
        public void GridKeepsOneEmbeddedNavigatorCountingItsRows()
        {
            using (var form = new Form())
            {
                var grid = new EMGridControl { Dock = DockStyle.Fill };
                var view = new GridView(grid);
                grid.MainView = view;
                grid.DataSource = Rows("债券", "国债", "企业债");
                grid.UseEmbeddedNavigator = true;
                form.Controls.Add(grid);
                form.Show();
                Application.DoEvents();
                var navigator = grid.EmbeddedNavigator;
                Assert.Same(navigator, grid.EmbeddedNavigator);
                Assert.Single(grid.Controls.OfType<DevExpress.XtraEditors.ControlNavigator>());
                navigator.UpdateState();
                Assert.Equal("Record 1 of 3", NavigatorText(navigator));
                // 021 puts its statistics into the navigator's text.
                navigator.TextStringFormat = "[共计{1}条]";
                navigator.UpdateState();
                Assert.Equal("[共计3条]", NavigatorText(navigator));
            }
        }

        [Fact]
        public void EmbeddedNavigatorShowsTheCountAndPositionTheCallerSets()
        {
            using (var grid = new EMGridControl())
            {
                grid.MainView = new GridView(grid);
                grid.DataSource = Rows("债券", "国债", "企业债");
                var navigator = new EMEmbeddedNavigator(grid) { EMRecordCount = 120, EMCurrentRecordIndex = 19 };
                navigator.UpdateState();
                Assert.Equal("Record 20 of 120", NavigatorText(navigator));
                navigator.EMRecordCount = 0;
                navigator.UpdateState();
                Assert.Equal("", NavigatorText(navigator));
            }
        }
    }
}
