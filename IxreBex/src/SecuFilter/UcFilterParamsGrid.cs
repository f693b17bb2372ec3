/*
 * Hosts a grid of screening conditions, each row an IndexListRecord with a No made of one prefix
 * character and an integer, plus an operator, a value and a unit, and a text box holding a boolean
 * expression that refers to rows by No. Edits in the grid's shared repository editors update the
 * focused record, and the No is appended to the expression with " AND "; deletions renumber or
 * rebuild that text. Most toolbar and popup-menu actions only forward to delegate fields or
 * private event backing fields that the host subscribes. ValidateExpress rebuilds dicIndicator
 * from the rows, substitutes each row's comparison into ExpTree marks and validates them. Editor
 * events are wired in DelayLoad, so they have no effect until the control has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CyriTo;
using LanraVel;
using DraviNix;
using IxreBex.Core.Config;
using IxreBex.Domain;
using IxreBex.SecuFilter;
using IxreBex.Utils;
using QuateMex;
using QuateMex.Data;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;
using WellaNia.XtraBars;
using WellaNia.XtraEditors;
using WellaNia.XtraGrid;

namespace IxreBex.SecuFilter
{
    public partial class ucFilterParamsGrid : XtraUserControl
    {
        #region 声明变量
        /// <summary>
        /// Resolved once when the control is constructed and used for every message box this
        /// control shows.
        /// </summary>
        private readonly IApp _app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Used by SetUnitCombox to pick the unit parameter out of an indicator's parameter string.
        /// </summary>
        private readonly IndexParaService indexParaService = new IndexParaService();
        /// <summary>
        /// 公式对应条件Dictionary
        /// </summary>
        public Dictionary<string, string> Conditions = new Dictionary<string, string>();//声明字典类型变量
        /// <summary>
        /// The only non-numeric text that a numeric-type value cell keeps. It is also one of the
        /// two preset items of ricbNumValue. ricbNumValue_EditValueChanged keeps it and clears any
        /// other text that does not parse.
        /// </summary>
        private const string ConstQusString = "【查询时询问】";
        /// <summary>
        /// Backing field for ModType. GetIndexType maps it to an indicator category.
        /// </summary>
        private string _modType = string.Empty;//设置为非空的字符串
        /// <summary>
        /// True while a filter run counts as active. btnFilterBar_ItemClick flips it together with
        /// the filter button caption, and RunFilter sets it before starting.
        /// </summary>
        private bool _IsWork;
        /// <summary>
        /// Kept as fields, not locals, because gcIndexConditions_MouseClick enables or disables the
        /// move items before each popup. They are created here and configured and added to the menu
        /// in initGridMenu.
        /// </summary>
        private BarButtonItem btnMoveUp = new BarButtonItem();//初始化向上按钮
        private BarButtonItem btnMoveNext = new BarButtonItem();//初始化向下按钮
        /// <summary>
        /// Signature of the StopFilter event, which is raised when the filter button is clicked
        /// during a run.
        /// </summary>
        public delegate void VoidEventHandler();
        /// <summary>
        /// Signature of BtnPerformFiterClick. Its return value tells the control whether a run
        /// actually started.
        /// </summary>
        public delegate bool BoolEventHandler();
        //为表达式验证
        public Dictionary<string, bool> ValidatedateTime = new Dictionary<string, bool>();
        /// <summary>
        /// Keyed by row No and filled from the visible grid rows at the start of each
        /// ValidateExpress call. Row Nos must be unique: Dictionary.Add throws on a duplicate key,
        /// and that call is outside the try block there.
        /// </summary>
        public Dictionary<string, IndexListRecord> dicIndicator = new Dictionary<string, IndexListRecord>();//指标信息
        /// <summary>
        /// Parses the expression text into marks and validates them in ValidateExpress.
        /// </summary>
        public ExpTree expTree = new ExpTree();
        /// <summary>
        /// Top-docked toolbar inside panel1. AddDelegates routes its click delegates to this
        /// control's private handlers.
        /// </summary>
        private IndexBarManage indexBarManage = new IndexBarManage();
        #endregion

        #region 委托
        /// <summary>
        /// Receives the focused row handle when the grid menu's indicator-help item is clicked.
        /// </summary>
        public delegate void ShowDesc(int selectIndex); //指标描述
        public delegate void BarClickHandlerDelegate(object sender, ItemClickEventArgs e);//清空条件
        /// <summary>
        /// flag is +1 to move down or -1 to move up, and selectIndex is the row handle before the
        /// move. The host reorders the data, then the control moves focus one row in the same
        /// direction.
        /// </summary>
        public delegate void MoveIndexDelegate(int flag, int selectIndex);
        public delegate void ShowMessage(string mess);
        /// <summary>
        /// Invoked by barResetRang_ItemClick, which the indexBarManage reset-range click is routed
        /// to.
        /// </summary>
        public BarClickHandlerDelegate BarClickHandler_ResetRang;//重置范围
        public MoveIndexDelegate BarMoveIndexDelegate;
        public ShowDesc ShowDescription;
        /// <summary>
        /// Receives the tooltip text that DelayLoad stores in tbExpression.Tag when the help label
        /// is clicked.
        /// </summary>
        public ShowMessage ShowHelp;
        public delegate void ShowIndexHandlerDelegate(bool flag);//显示面板中内部的一些内容
        public ShowIndexHandlerDelegate ShowIndexHandler;//显示面板中内部的一些内容
        #endregion

        #region 属性
        /// <summary>
        /// Plain string. Only the values GetIndexType recognizes lead to a category other than
        /// None.
        /// </summary>
        public string ModType
        {
            get { return _modType; }
            set { _modType = value; }
        }

        /// <summary>
        /// Read and written by the filter start and stop paths; see _IsWork.
        /// </summary>
        public bool IsWork
        {
            get { return _IsWork; }
            set { _IsWork = value; }
        }

        /// <summary>
        /// 根据模块类型获取指标类别
        /// </summary>
        /// <returns></returns>
        public EnumIndicatorCategory GetIndexType()
        {
            // Matching is exact and case-sensitive. For example, "stock" gives STOCK, while
            // "Stock" or an empty string falls through to None.
            switch (ModType)
            {
                case "stock":
                    return EnumIndicatorCategory.STOCK;
                case "bond":
                    return EnumIndicatorCategory.BOND;
                case "fund":
                    return EnumIndicatorCategory.FUND;
            }
            return EnumIndicatorCategory.None;
        }

        /// <summary>
        /// Same trimmed text as GetExression and the Exression getter.
        /// </summary>
        public string ExpressionText()
        {
            return tbExpression.Text.Trim();
        }
        #endregion

        #region 构造
        /// <summary>
        /// Docking is laid out from the last control added to the first. So pcTop (Bottom) claims
        /// its strip first, indexBarManage (Top) takes the top next, and gcIndexConditions (Fill),
        /// added first, gets the space left over. Changing this Add order changes the layout.
        /// </summary>
        public ucFilterParamsGrid()
        {
            InitializeComponent();
            AddIconsForMenu();//为菜单添加图标
            panel1.Controls.Add(gcIndexConditions);
            gcIndexConditions.Dock = DockStyle.Fill;
            panel1.Controls.Add(indexBarManage);
            indexBarManage.Dock = DockStyle.Top;
            panel1.Controls.Add(pcTop);
            pcTop.Dock = DockStyle.Bottom; 
        }
        /// <summary>
        /// Crops a 16×16 region at each offset from the same image strip. CaptionGlyph makes the
        /// toolbar buttons show the caption and the image together.
        /// </summary>
        private void AddIconsForMenu()
        {
            btnFilterBar.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnExportBar.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnSaveProgarmbar.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnShowParamBar.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnClearResultBar.PaintStyle = BarItemPaintStyle.CaptionGlyph;

            // The Point is the top-left corner of the 16×16 region taken from icon2.png. Each
            // button uses a different offset.
            btnFilterBar.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(480, 0), new Size(16, 16));
            btnExportBar.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
            btnSaveProgarmbar.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(192, 0), new Size(16, 16));
            btnShowParamBar.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(240, 0), new Size(16, 16));
            btnClearResultBar.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(272, 0), new Size(16, 16));
            btnHelp.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(240, 16), new Size(16, 16));
            btnHelper.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(240, 16), new Size(16, 16));
        }

        /// <summary>
        /// BeginInvoke queues DelayLoad on the UI message loop, so it runs after the Load handler
        /// has returned, not inside it.
        /// </summary>
        private void ucFilterParamsGrid_Load(object sender, EventArgs e)
        {
            BeginInvoke(new UI(DelayLoad));
        }
        /// <summary>
        /// Parameterless delegate used only to queue DelayLoad through BeginInvoke.
        /// </summary>
        private delegate void UI(); //委托UI 异步
        private void DelayLoad()
        {
            // Reads the tooltip text from the control's resources into Tag. btnHelp_Click later
            // passes Tag to ShowHelp.
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(ucFilterParamsGrid));
            tbExpression.Tag = resources.GetString("tbExpression.ToolTip");

            // An empty ContextMenu replaces the text box's default right-click menu, so
            // right-clicking the expression box shows nothing.
            this.tbExpression.ContextMenu = new System.Windows.Forms.ContextMenu();
            // These repository-editor handlers are attached here, not in InitializeComponent, so
            // cell edits made before DelayLoad runs do not update records or the expression.
            ricbNumValue.EditValueChanged += ricbNumValue_EditValueChanged;
            ricbNumValue.Leave += new EventHandler(ricbNumValue_Leave);
            ritbOpsign.EditValueChanged += ritbOpsign_EditValueChanged;
            ricbItem.EditValueChanged += ricbItem_EditValueChanged;
            rtbeParameter.ButtonClick += rtbeParameter_ButtonClick;
            rtbeParameter.Click += rtbeParameter_Click;
            btnZXSX.Click += btnZXSX_Click;
            gcIndexConditions.MouseClick += gcIndexConditions_MouseClick;
            gvIndexConditions.ShowingEditor += new CancelEventHandler(gvIndexConditions_ShowingEditor);           
            // AddDelegates connects the top toolbar. initGridMenu creates pmuGridMenu, which
            // gcIndexConditions_MouseClick needs before it can show the popup.
            AddDelegates();
            initGridMenu();
        }

        /// <summary>
        /// Does nothing when no ShowHelp delegate is assigned.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            if (ShowHelp != null)
            {
                ShowHelp(tbExpression.Tag.ToString());
            }
        }

        /// <summary>
        /// Stops the unit cell's editor from opening when the focused record has no unit
        /// description. Rows whose indicator has no unit therefore cannot open ricbItem. The column
        /// is matched by Name, not by reference.
        /// </summary>
        private void gvIndexConditions_ShowingEditor(object sender, CancelEventArgs e)
        {
            IndexListRecord gl = gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle) as IndexListRecord;
            if (gl != null&&string.IsNullOrEmpty(gl.ShowUnitDesc)&&gvIndexConditions.FocusedColumn.Name=="ShowUnitDesc")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Checks the text only when the focused record's data type is DATETIME and the text is
        /// non-empty. It only warns: the entered value is neither cleared nor replaced.
        /// </summary>
        private void ricbNumValue_Leave(object sender, EventArgs e)
        {
            IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
            if (glr is IndexListRecord) //是否包含单个条件 
            {
                if (glr.Indicator.IndDataType.ToUpper().Trim() == "DATETIME")
                {
                    string val = Convert.ToString(((ComboBoxEdit)sender).EditValue).Trim();
                    if (!string.IsNullOrEmpty(val))
                    {
                        DateTime result = DateTime.Now;
                        // A null provider means the current culture. Each allowed pattern must
                        // match the whole text: a bare four-digit year matches "yyyy", and slash
                        // or dash separators match their listed patterns. Dotted separators match
                        // none of them.
                        bool b = DateTime.TryParseExact(val, new string[] { "yyyy", "yyyyM", "yyyyMM", "yyyyMMdd", "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d" }, null, System.Globalization.DateTimeStyles.None, out result);
                        if (!b)
                        {
                            _app.ShowMessageBox("输入验证", "您输入的日期格式有误，正确格式为\n yyyy\n yyyyM\n yyyyMM\n yyyyMMdd\n yyyy-MM-dd\n yyyy-M-d\n yyyy/MM/dd\n yyyy/M/d", CyriTo.MessageBoxButtonType.OK);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A plain click on the parameter cell goes to the same handler as its button, with null
        /// arguments, so the parameter subscriber receives a null ButtonPressedEventArgs.
        /// </summary>
        private void rtbeParameter_Click(object sender, EventArgs e)
        {
            rtbeParameter_ButtonClick(sender, null);
        }

        /// <summary>
        /// Only a single right click acts. Move items are enabled from the focused row's position:
        /// with one row both are off, on row 0 only Down is on, on the last row only Up is on, and
        /// otherwise both are on.
        /// </summary>
        private void gcIndexConditions_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                //如果为单行
                if (gvIndexConditions.RowCount == 1)
                {
                    btnMoveNext.Enabled = false;
                    btnMoveUp.Enabled = false;
                }
                //如是第一行
                else if (gvIndexConditions.FocusedRowHandle == 0)
                {
                    btnMoveUp.Enabled = false;
                    btnMoveNext.Enabled = true;
                }
                //如果是最后一行
                else if (gvIndexConditions.FocusedRowHandle == gvIndexConditions.RowCount - 1)
                {
                    btnMoveUp.Enabled = true;
                    btnMoveNext.Enabled = false;
                }
                else
                {
                    btnMoveNext.Enabled = true;
                    btnMoveUp.Enabled = true;
                }

                // A right click on a row clears any multi-selection and selects just that row, so
                // delete and move then act on the clicked row. The popup still opens at the cursor
                // when the click misses every row.
                GridHitInfo hitInfo = gvIndexConditions.CalcHitInfo(e.X, e.Y);
                if (hitInfo.InRow)
                {
                    //消除已选择的行
                    int[] rows = gvIndexConditions.GetSelectedRows();
                    foreach (int value in rows)
                    {
                        gvIndexConditions.UnselectRow(value);
                    }
                    gvIndexConditions.SelectRow(hitInfo.RowHandle);
                }

                this.pmuGridMenu.ShowPopup(Control.MousePosition);
            }
        }

        // 列表右击菜单
        private PopupMenu pmuGridMenu;
        /// <summary>
        /// Builds the grid's right-click menu, in order: delete, clear all, locate, move up, move
        /// down, indicator help and edit parameters. Delete, clear and edit reuse the same private
        /// handlers as the toolbars. Glyphs are 16×16 crops of the same image strip.
        /// </summary>
        private void initGridMenu()
        {
            pmuGridMenu = new PopupMenu(this.barManager1);
            BarButtonItem btnDelGrid = new BarButtonItem();
            BarButtonItem btnClearGrid = new BarButtonItem();
            BarButtonItem btnDingweiGrid = new BarButtonItem();
            BarButtonItem btnHelpGrid = new BarButtonItem();
            BarButtonItem btnModifyParamsGrid = new BarButtonItem();

            btnDelGrid.Caption = "删除";
            // Fixed category GUIDs and Ids are assigned per item. Only the Ids are distinct across
            // the menu.
            btnDelGrid.CategoryGuid = new System.Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnDelGrid.Id = 3;
            btnDelGrid.Name = "shanChu";
            btnDelGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDelete_ItemClick);
            pmuGridMenu.AddItem(btnDelGrid);

            btnClearGrid.Caption = "全部清除";
            btnClearGrid.CategoryGuid = new System.Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnClearGrid.Id = 4;
            btnClearGrid.Name = "qaunBuQinChu";
            btnClearGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnClear_ItemClick);
            pmuGridMenu.AddItem(btnClearGrid);

            btnDingweiGrid.Caption = "定位指标";
            btnDingweiGrid.CategoryGuid = new System.Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnDingweiGrid.Id = 5;
            btnDingweiGrid.Name = "btnDingweizhibiao";
            // No ItemClick handler is attached to this item here.
            pmuGridMenu.AddItem(btnDingweiGrid);

            btnMoveUp.Caption = "上移";
            btnMoveUp.CategoryGuid = new System.Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnMoveUp.Id = 6;
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnMoveUp_ItemClick);
            pmuGridMenu.AddItem(btnMoveUp);

            btnMoveNext.Caption = "下移";
            btnMoveNext.CategoryGuid = new System.Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnMoveNext.Id = 7;
            btnMoveNext.Name = "btnMoveNext";
            btnMoveNext.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnMoveNext_ItemClick);
            pmuGridMenu.AddItem(btnMoveNext);

            btnHelpGrid.Caption = "指标帮助";
            btnHelpGrid.CategoryGuid = new System.Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnHelpGrid.Id = 8;
            btnHelpGrid.Name = "btnZhibiaobangzhu";
            btnHelpGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnZhibiaobangzhu_ItemClick);
            pmuGridMenu.AddItem(btnHelpGrid);

            btnModifyParamsGrid.Caption = "编辑条件参数";
            btnModifyParamsGrid.Id = 10;
            btnModifyParamsGrid.Name = "btnModifyParamater";
            btnModifyParamsGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnModifyParamater_ItemClick);
            pmuGridMenu.AddItem(btnModifyParamsGrid);

            btnClearGrid.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(272, 0), new Size(16, 16));
            btnModifyParamsGrid.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(1040, 0), new Size(16, 16));
            btnDelGrid.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(368, 0), new Size(16, 16));
            btnDingweiGrid.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(304, 16), new Size(16, 16));
            btnMoveUp.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(320, 16), new Size(16, 16));
            btnMoveNext.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(336, 16), new Size(16, 16));
            btnHelpGrid.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(240, 16), new Size(16, 16));
        }

        /// <summary>
        /// Passes the focused row handle, which may differ from the clicked row if focus did not
        /// follow the selection.
        /// </summary>
        void btnZhibiaobangzhu_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowDescription(gvIndexConditions.FocusedRowHandle);
        }

        /// <summary>
        /// Acts only with exactly one selected row that is not the last. Example: with 5 rows and
        /// row 2 focused, the host gets (1, 2), then focus moves to row 3 so it follows the moved
        /// record.
        /// </summary>
        void btnMoveNext_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (gvIndexConditions.SelectedRowsCount != 1 || gvIndexConditions.FocusedRowHandle == gvIndexConditions.RowCount - 1)
            {
                return;
            }
            if (BarMoveIndexDelegate != null)
            {
                BarMoveIndexDelegate(1, gvIndexConditions.FocusedRowHandle);
            }
            gvIndexConditions.FocusedRowHandle = gvIndexConditions.FocusedRowHandle + 1;
        }

        /// <summary>
        /// The &lt;= 0 test rejects both the first row and negative handles. Example: row 2 focused
        /// gives (-1, 2), then focus moves to row 1.
        /// </summary>
        void btnMoveUp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (gvIndexConditions.SelectedRowsCount != 1 || gvIndexConditions.FocusedRowHandle <= 0)
            {
                return;
            }
            if (BarMoveIndexDelegate != null)
            {
                BarMoveIndexDelegate(-1, gvIndexConditions.FocusedRowHandle);
            }
            gvIndexConditions.FocusedRowHandle = gvIndexConditions.FocusedRowHandle - 1;
        }

        /// <summary>
        /// Grid menu entry that reuses the toolbar's edit-parameter path, so the parameter
        /// subscriber receives null event arguments.
        /// </summary>
        void btnModifyParamater_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            barEditParameter_ItemClick(sender, e);
        }

        /// <summary>
        /// Grid menu "clear all" reuses the top toolbar's confirm-and-clear handler.
        /// </summary>
        void btnClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            barSelectNewStock_ItemClick(sender, e);
        }

        /// <summary>
        /// Grid menu delete reuses barDeleteParameter_ItemClick. That path does not renumber later
        /// Nos in the expression.
        /// </summary>
        void btnDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            barDeleteParameter_ItemClick(sender, e);
        }

        #region 【添加菜单】
        /// <summary>
        /// 创建菜单
        /// </summary>
        /// <param name="buildItems"></param>
        /// <returns></returns>
        public PopupMenu CreateContextMenu(System.Collections.Generic.List<BarItem> buildItems)
        {
            // Builds a popup from the caller's items, bound to barManager1.
            PopupMenu pmuContextMenu = new PopupMenu();//系统上下文菜单

            // 遍历列表
            foreach (Object item in buildItems)
            {
                // Null entries fail this test and are skipped.
                if (item is BarItem)
                {
                    bool bGroup = true;
                    BarItem barItem = item as BarItem;
                    this.AddMenuItem(this.barManager1, barItem);
                    BarItemLink barItemLink = pmuContextMenu.AddItem(barItem);
                    // Every link begins a group, so a separator is drawn before each item.
                    barItemLink.BeginGroup = bGroup;
                }
            }
            // The manager is assigned after all links are added, so the popup can be shown through
            // barManager1.
            pmuContextMenu.Manager = this.barManager1;
            return pmuContextMenu;
        }
        #endregion

        /// <summary>
        /// Connects the indexBarManage toolbar to the same private handlers that the grid menu and
        /// its own events use.
        /// </summary>
        private void AddDelegates()
        {
            indexBarManage.BarClickHandler_DeleteParameter += barDeleteParameter_ItemClick;
            indexBarManage.BarClickHandler_EditParameter += barEditParameter_ItemClick;
            indexBarManage.BarClickHandler_IndexManage += barIndexManage_ItemClick;
            indexBarManage.BarClickHandler_ResetRang += barResetRang_ItemClick;
            indexBarManage.BarClickHandler_SelectNewStock += barSelectNewStock_ItemClick;
        }
        #endregion


        #region 指标管理
        /// <summary>
        /// 清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barSelectNewStock_ItemClick(object sender, ItemClickEventArgs e)
        {
            //如果当前为空
            IndexListRecords gll = gcIndexConditions.DataSource as IndexListRecords;
            // An empty condition list returns without asking for confirmation.
            if (gll.Count == 0)
            {
                return;
            }
            // On OK, the delete-all subscribers run before RemoveAll, so they still see the rows
            // and the expression as they were.
            if (_app.ShowMessageBox("系统消息", "确定删除所有指标?", CyriTo.MessageBoxButtonType.OKCancel) == DialogResult.OK)
            {
                if (_btnDeleteAllIndexHandler != null)
                {
                    _btnDeleteAllIndexHandler(sender, e);
                }
                RemoveAll();
            }
        }

        /// <summary>
        /// 重置范围
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barResetRang_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passes the original sender and args through unchanged.
            if (BarClickHandler_ResetRang != null)
            {
                BarClickHandler_ResetRang(sender, e);
            }
        }
        //编辑参数
        private void barEditParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sends null as the ButtonPressedEventArgs. The parameter subscriber must handle that
            // as well as a real button press.
            if (_btnParamsSelectHandler != null)
            {
                _btnParamsSelectHandler(sender, null);
            }
        }

        /// <summary>
        /// 删除参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barDeleteParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The bare catch swallows every exception. For example, a No whose text after the
            // first character is not an integer makes int.Parse throw, which silently cancels the
            // deletion.
            try
            {
                if (gvIndexConditions.GetSelectedRows().Length <= 0)
                {
                    this._app.ShowMessageBox("系统消息", "请选择条件！", CyriTo.MessageBoxButtonType.OK);
                }
                else
                {
                    // Only the first selected row's No is checked against the expression, although
                    // DelSelectedRows removes every selected row.
                    int row = gvIndexConditions.GetSelectedRows()[0];//选中的行
                    object val = this.gvIndexConditions.GetRowCellValue(row, "No");//删除的列值
                    string no = string.Empty;
                    if (val != null)
                    {
                        no = val.ToString();//序号
                        int intCode = int.Parse(no.Substring(1));
                        // When the No is not referenced, the rows are deleted straight away. The
                        // expression text is left untouched on both branches of this handler.
                        if (!ContainsNo(this.tbExpression.Text, no))
                        {
                            int selectedRowsCount = gvIndexConditions.SelectedRowsCount;
                            DelSelectedRows();
                            // After deleting one row, the row above is selected, or row 0 if the
                            // deleted row was the first. Deleting row 3 selects row 2, and
                            // deleting row 0 selects row 0.
                            if (gvIndexConditions.RowCount > 0 && selectedRowsCount == 1)
                            {
                                gvIndexConditions.SelectRow(row - 1 < 0 ? 0 : row - 1);
                            }
                        }
                        else
                        {
                            // A referenced No asks for confirmation first. The expression keeps
                            // the deleted No, for the user to edit.
                            if (_app.ShowMessageBox("系统消息", "您选择删除的条件" + no + "在选股方案中已被引用，如删除此条件您需修改选股方案中的条件表达式，是否确认？", CyriTo.MessageBoxButtonType.OKCancel) != DialogResult.OK)
                            {
                                return;
                            }
                            int selectedRowsCount = gvIndexConditions.SelectedRowsCount;
                            DelSelectedRows();
                            if (gvIndexConditions.RowCount > 0 && selectedRowsCount == 1)
                            {
                                gvIndexConditions.SelectRow(row - 1 < 0 ? 0 : row - 1);
                            }

                        }
                    }
                }
            }
            catch { }



        }

        /// <summary>
        /// 逻辑表达式中范围表达式名称匹配
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strNo"></param>
        /// <returns></returns>
        private bool ContainsNo(string str, string strNo)
        {
            // Reports whether strNo occurs as a whole token, meaning not followed by a digit.
            // Example: "#12 AND #3" with "#1" finds index 0, sees '2', recurses on "2 AND #3" and
            // returns false. "#1 AND #12" returns true at index 0, and a match at the very end
            // also returns true.
            if (str.Contains(strNo))
            {
                int index = str.IndexOf(strNo);
                int next = index + strNo.Length;
                if (next < str.Length)
                {
                    int tempResult;
                    if (int.TryParse(str[next].ToString(), out tempResult))
                    {
                        // The search restarts after the matched text, so each recursion shortens
                        // the string and the recursion ends.
                        str = str.Substring(next);
                        return ContainsNo(str, strNo);
                    }
                    return true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 管理指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barIndexManage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the index management dialog modally at a fixed size (no min/max buttons, size
            // locked). After it closes, the shared index tree data is refreshed so changes made in
            // the dialog appear.
            IndexMainForm frm = new IndexMainForm();
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.MaximumSize = frm.Size;
            frm.MinimumSize = frm.Size;
            frm.ShowDialog(this);
            IndexTreeControlList.RefreshIndexTreeData();
        }
        #endregion

        #region 公用方法
        //执行指标筛选
        private void RunFilter()
        {
            // IsWork is set before the host's run starts. The caption changes whatever
            // ExecuteFilter returns.
            IsWork = true;
            ExecuteFilter();
            btnFilterBar.Caption = "停止筛选";
        }

        #region//序列项改变
        /// <summary>
        ///逻辑运算大小发生改变时，条件表达式拼接相应字段
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ricbNumValue_EditValueChanged(object sender, EventArgs e)
        {
            // Runs on each change of the value cell. For numeric types, meaning any type other
            // than STRING, DATETIME or empty, text that is not a decimal and is neither a lone "-"
            // nor ConstQusString is cleared in the record and in the editor. For example, "12.5"
            // is kept, "abc" is cleared and "-" is kept.
            IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
            if (glr != null)
            {
                string val = Convert.ToString(((ComboBoxEdit)sender).EditValue).Trim();
                // Convert.ToString turns a null Opsign into an empty string before the trim.
                string opval = Convert.ToString(glr.Opsign).Trim(); //获取指标运算符
                //对输入值得进行验证
                if (glr.Indicator.IndDataType != null)
                {
                    string datatype = glr.Indicator.IndDataType.ToUpper().Trim(); //获取当前值类型
                    if (datatype != null && datatype != "STRING" && datatype != "" && datatype != "DATETIME")
                    {
                        decimal result = 0;
                        bool b = decimal.TryParse(val, out result);
                        if (!b)
                        {
                            if (!(val == "-")) //排除值-
                            {
                                if (ConstQusString == val)
                                {
                                    glr.OperationValue = ConstQusString;
                                    ((ComboBoxEdit)sender).EditValue = ConstQusString;
                                }
                                else
                                {
                                    glr.OperationValue = string.Empty;
                                    ((ComboBoxEdit)sender).EditValue = string.Empty;
                                }
                            }
                        }
                    }
                }
                //纠正错误数据
                if (opval == "包含" || opval == "不包含" || opval == "开始包含" ||
                    opval == "结束包含")
                {
                    glr.OperationValue = val;
                }
                else
                {
                    glr.OperationValue = val;
                }
                // DoExp ignores its argument and only refreshes the view, so the edited row
                // redraws with the new value.
                DoExp(glr);
            }
        }

        /// <summary>
        /// 选择指标区间时，条件表达式拼接相应的条件项值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ricbItem_EditValueChanged(object sender, EventArgs e)
        {
            // Writes the chosen unit into the indicator's parameter JSON. Every parameter whose
            // Type equals "261" gets the selected item's Value as DefaultValue, and the list is
            // serialized back each time one matches.
            IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
            UnitComboBoxItem cmbo = ((ComboBoxEdit)sender).SelectedItem as UnitComboBoxItem;
            if (glr != null)
            {
                List<ObjectParamter> objparams = JSONHelper.DeserializeObject<List<ObjectParamter>>(glr.Indicator.ParaMeters);
                foreach (var obj in objparams)
                {
                    if (obj.Type == "261")
                    {
                        obj.DefaultValue = cmbo.Value;
                        glr.Indicator.ParaMeters = JSONHelper.SerializeObject(objparams);
                    }
                }

                // Gathers the names currently in ricbItem. A selection whose name is not among
                // them blanks the editor.
                List<string> unitnames = new List<string>();
                foreach (UnitComboBoxItem item in ricbItem.Items)
                {
                    unitnames.Add(item.Name);
                }

                if (!unitnames.Contains(cmbo.Name))
                {
                    ((ComboBoxEdit)sender).EditValue = string.Empty;
                }
                DoExp(glr);
                // Sends an Enter keystroke to the focused control and waits until it is processed.
                // With the unit editor active, this commits the choice to the row.
                SendKeys.SendWait("{ENTER}");
            }
        }

        /// <summary>
        /// 逻辑项改变时，条件表达式拼接相应的运算符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ritbOpsign_EditValueChanged(object sender, EventArgs e)
        {
            // An empty operator clears Opsign and leaves the expression alone. Text that is not in
            // the operator list is replaced by the list's first item. A valid operator is stored
            // as is.
            IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
            string val = System.Convert.ToString(((ComboBoxEdit)sender).EditValue).Trim();
            if (string.IsNullOrEmpty(val))
            {
                glr.Opsign = string.Empty;
            }
            else
            {
                bool b = ritbOpsignValues.Contains(val);
                if (!b)
                {
                    glr.Opsign = ritbOpsignValues[0];
                    ((ComboBoxEdit)sender).EditValue = ritbOpsignValues[0];
                }
                else
                {
                    if (glr != null)
                    {
                        glr.Opsign = System.Convert.ToString(((ComboBoxEdit)sender).EditValue);//记录运算符
                    }
                }
                //绑定下拉列表时也生成表达式
                DoExp(glr);
                AddExpression(glr);
            }
        }

        /// <summary>
        /// 参数:设置条件项参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtbeParameter_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Forwards the real button arguments. The click path and the menu path pass null
            // instead.
            if (_btnParamsSelectHandler != null)
            {
                _btnParamsSelectHandler(sender, e);
            }
        }

        /// <summary>
        /// Builds a new trimmed copy of the current operator items on every read, so it always
        /// reflects the latest SetOpSignList call.
        /// </summary>
        private List<string> ritbOpsignValues
        {
            get
            {
                List<string> list = new List<string>();
                try
                {
                    foreach (string item in this.ritbOpsign.Items)
                    {
                        list.Add(item.Trim());
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                return list;
            }
        }
        /// <summary>
        /// 指标执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZXSX_Click(object sender, EventArgs e)
        {
            // The focused record, not the editor, is passed as sender, so the execute subscriber
            // receives the IndexListRecord.
            if (_btnZXClickHandler != null)
            {
                IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
                if (glr != null)
                {
                    _btnZXClickHandler(glr, e);
                }
            }
        }
        #endregion

        /// <summary>
        /// 清空条件行
        /// </summary>
        public void RemoveAll()
        {
            // Clears the bound list in place, so the grid keeps the same data source object.
            // RefreshDataSource then redraws it. The expression is cleared even when no list is
            // bound.
            IndexListRecords gll = gcIndexConditions.DataSource as IndexListRecords;
            if (gll != null)
            {
                gll.Clear();
                gcIndexConditions.RefreshDataSource();
            }
            tbExpression.Text = string.Empty;
        }

        /// <summary>
        /// 鼠标按下时绑定单位及运算符列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvIndexConditions_MouseDown(object sender, MouseEventArgs e)
        {
            // The unit and operator editors are shared by all rows, so they are refilled for the
            // row under the cursor on each mouse press, before its editor opens. The operator list
            // always uses the fixed key "n3".
            GridHitInfo hitInfo = this.ParamsGridView.CalcHitInfo(e.X, e.Y);
            IndexListRecord record = this.ParamsGridView.GetRow(hitInfo.RowHandle) as IndexListRecord;
            //行刷新
            if (null != record)
            {
                //显示单位绑定
                SetUnitCombox(record.Indicator);
                SetOpSignList("n3");
            }
        }
        #endregion

        /// <summary>
        /// 刷新网格
        /// </summary>
        public void RefreshData()
        {
            // Re-reads row values from the bound objects without replacing the data source.
            gvIndexConditions.RefreshData();
        }

        private void SetUnits()
        {
            for (int i = 0; i < gvIndexConditions.RowCount; i++)
            {
                IndexListRecord indexListRecord = (IndexListRecord)gvIndexConditions.GetRow(i);

                double d = indexListRecord.Indicator.UintType;//指标值类型
                string uintType = d.ToString();
                string uintscale = int.Parse(indexListRecord.Indicator.OriginalUnitCode.ToString()).ToString();//指标单位编码
            }
        }

        //运算的时候，刷新数据源
        public void DoExp(IndexListRecord glr)
        {
            // Every edit handler calls this to redraw the grid after changing a record's fields
            // directly.
            gvIndexConditions.RefreshData();
        }

        public void RemoveExpByNo(string no)
        {
            // The whole expression is lowercased first. That makes the " AND " joins match
            // DeleteNoExo's "and"/"or" checks, but the text written back is all lowercase.
            string oldExp = tbExpression.Text.ToLower().Trim();

            if (!string.IsNullOrEmpty(oldExp))
                    {//表达式不为空
                        // A plain substring test: "#1" also matches inside "#12", unlike
                        // ContainsNo.
                        if (oldExp.Contains(no))
                        {
                             tbExpression.Text = DeleteNoExo(no,oldExp);
                        }
                    }

        }

        /// <summary>
        /// Splits the expression at the first occurrence of no. It strips a trailing "not", then a
        /// trailing "and" or "or", from the left part, joins the two parts and strips a leading
        /// "and" or "or". TrimEnd and TrimStart take character sets, so they remove any run of
        /// those letters. Example: "#1 and #2" with "#1" gives "" plus "and #2", then "#2".
        /// </summary>
        private static string DeleteNoExo(string no,string exp)
        {
            string temp = exp.Substring(0, exp.IndexOf(no)).Trim();//逻辑表达式中值不包含#0#

            //Exp
            string tempExp = exp.Substring(exp.IndexOf(no) + no.Length).Trim();

            // A "not" directly before the removed No goes with it: "#1 and not" becomes "#1 and",
            // then "#1".
            if (temp.EndsWith("not"))
            {
                temp = temp.TrimEnd("not".ToCharArray()).Trim();
            }

            if (temp.EndsWith("and"))
            {
                temp = temp.TrimEnd("and".ToCharArray()).Trim();
            }
            else if (temp.EndsWith("or"))
            {
                temp = temp.TrimEnd("or".ToCharArray()).Trim();
            }
            exp = temp + tempExp;

            if (exp.StartsWith("and"))
            {
                exp = exp.TrimStart("and".ToCharArray()).Trim();
            }
            if (exp.StartsWith("or"))
            {
                exp = exp.TrimStart("or".ToCharArray()).Trim();
            }
            return exp;
        }
              

        /// <summary>
        /// Filter, delete-condition and clear-condition buttons are enabled exactly when the grid
        /// has rows. The designer starts all three disabled.
        /// </summary>
        private void gvIndexConditions_RowCountChanged(object sender, EventArgs e)
        {
            if (((GridView)sender).RowCount > 0)
            {
                btnFilterBar.Enabled = btnDeleteTJbar.Enabled = btnClearTjBar.Enabled = true;
            }
            else
            {
                btnFilterBar.Enabled = btnDeleteTJbar.Enabled = btnClearTjBar.Enabled = false;
            }
        }

        private void gvIndexConditions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            int[] rows = gvIndexConditions.GetSelectedRows();//获取选中的行

            if (rows.Length == 1)
            {
                IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
            }
            else if (rows.Length > 1)
            {
                IndexListRecord glr;
                for (int i = 0; i < rows.Length; i++)
                {
                    int j = rows[i];
                    glr = (IndexListRecord)gvIndexConditions.GetRow(j);
                    if (glr != null)
                    {
                        if (!string.IsNullOrEmpty(glr.ShowParameter.Trim()))
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 异步执行前在行数据显示为刷新中
        /// </summary>
        public void SetAsynStart(bool flag)
        {
            //获取当前行
            IndexListRecord indexList = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
            // true shows a refreshing message in the focused record's result; false clears it. The
            // focused row must hold a record. RefreshData makes the change visible at once.
            if (flag)
                indexList.OpResult = "正在刷新...";
            else
                indexList.OpResult = string.Empty;
            //刷新数据
            gvIndexConditions.RefreshData();

        }

        /// <summary>
        /// 异步数据返回后清空运算结果列
        /// </summary>
        public void SetAsynEnd()
        {
            // Clears the focused record's result without refreshing, so the cell updates at the
            // next grid refresh.
            IndexListRecord indexList = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
            indexList.OpResult = "";
        }

        public void SetFilterBarEnable()
        {
            btnFilterBar.Enabled = true;
        }

        public void SetFilterBarDisable()
        {
            btnFilterBar.Enabled = false;
        }

        /// <summary>
        /// Export, save, show-parameters and clear-result buttons, grid editability and the top
        /// toolbar all switch together. Editable and ReadOnly are set as opposites. The filter
        /// button is not touched. Exceptions are logged, not rethrown.
        /// </summary>
        public void SetBarEnable(bool isEnabled)
        {
            try
            {
                this.btnExportBar.Enabled = isEnabled;
                this.btnSaveProgarmbar.Enabled = isEnabled;
                this.btnShowParamBar.Enabled = isEnabled;
                this.btnClearResultBar.Enabled = isEnabled;
                gvIndexConditions.OptionsBehavior.Editable = isEnabled;
                gvIndexConditions.OptionsBehavior.ReadOnly = !isEnabled;
                indexBarManage.SetBarEnabled(isEnabled);
            }
            catch (Exception e)
            {
                LogWriter.Write("SetBarEnable", e.Message + Environment.NewLine + e.StackTrace, LogScope.Error);
            }
        }
           

        /// <summary>
        /// 使用指标方案前（或过滤股票前）重新刷新数据，使参数更新到最新
        /// </summary>
        public void RefreshDataSource()
        {
            // Rebinds the grid to its data source so parameter changes made in the records show
            // before a plan is used or a filter runs.
            gcIndexConditions.RefreshDataSource();
        }
        #region 组合表达式

        /// <summary>
        /// 创建组合表达式
        /// </summary>
        public void CreateExpression()
        {
            // Rebuilds the text from scratch, joining every row's No with " AND " in list order.
            // Rows #1, #2, #3 give "#1 AND #2 AND #3". Any OR, NOT or parentheses typed earlier
            // are lost.
            tbExpression.Text = string.Empty;
            IndexListRecords gll = (IndexListRecords)gvIndexConditions.DataSource;
            foreach (IndexListRecord indexListRecord in gll)
            {
                if (string.IsNullOrEmpty(this.tbExpression.Text))
                {
                    tbExpression.Text = indexListRecord.No;
                }
                else
                {
                    tbExpression.Text = tbExpression.Text + " AND " + indexListRecord.No;
                }
            }
        }

        /// <summary>
        /// 添加指标不带运算符时条件表达式
        /// </summary>
        public void AddExpression()
        {
            // Looks only at the last record in the list. Its No is appended when it has an
            // operator and is not already referenced. Example: "#1" with last record #2 ("<")
            // becomes "#1 AND #2".
            IndexListRecords gll = (IndexListRecords)gvIndexConditions.DataSource;
            if (gll.Count > 0)  //如果指标运算符个数大于0
            {
                IndexListRecord indexLast = gll[gll.Count - 1];
                if (!string.IsNullOrEmpty(indexLast.Opsign.Trim())) //如果选中的数据项的逻辑运算符字符串不为空
                {
                    if (string.IsNullOrEmpty(tbExpression.Text)) //如果条件表达式字符串为空
                    {
                        this.tbExpression.Text = indexLast.No;
                    }
                    else
                    {
                        if (!ContainsNo(tbExpression.Text, indexLast.No))
                        {
                            tbExpression.Text = tbExpression.Text + " AND " + indexLast.No;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加指标带运算符时条件表达式
        /// </summary>
        public void AddExpression(IndexListRecord glr)
        {
            // Same rule for a given record: no operator means no change, an empty expression takes
            // the No alone, and otherwise " AND No" is appended unless ContainsNo already finds
            // it.
            if (!string.IsNullOrEmpty(glr.Opsign.Trim()))
            {
                if (string.IsNullOrEmpty(tbExpression.Text))
                {
                    this.tbExpression.Text = glr.No;
                }
                else
                {
                    if (!ContainsNo(tbExpression.Text, glr.No))
                    {
                        tbExpression.Text = tbExpression.Text + " AND " + glr.No;
                    }
                }
            }
        }
        #endregion

        #region 条件表达式操作
        //选中条件表达式
        private void tbExpression_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void tbExpression_MouseMove(object sender, MouseEventArgs e)
        {
            // The label follows the cursor horizontally, offset by the text box's x position. It
            // appears only when the label exists and the expression is not empty.
            if ((validateResult != null) && (tbExpression.Text != string.Empty))
            {             
               
                // mX and mY are fields, so the vertical position stays whatever mY last held.
                mX = e.X + tbExpression.Location.X;
                validateResult.Location = new System.Drawing.Point(mX, mY);
                validateResult.Visible = true;
            }
        }
        private void tbExpression_MouseLeave(object sender, EventArgs e)
        {
            if (validateResult != null)
            {
                // Hides the label as soon as the pointer leaves the text box.
                validateResult.Visible = false;
            }
        }         
       
        
        //验证表达式
        public bool ValidateExpress( StringBuilder sbOut)
        {
           
            string val = tbExpression.Text.Trim();
            // Cleared and refilled from the visible rows on every call, so deleted rows never
            // linger in the validation lookup.
            dicIndicator.Clear();

            for (int i = 0; i < ParamsGridView.RowCount; i++)
            {
                IndexListRecord item = ParamsGridView.GetRow(i) as IndexListRecord;//获取每一行
                // A row that is not an IndexListRecord yields null here and throws on item.No.
                dicIndicator.Add(item.No, item);
            }
            try
            {
                StringBuilder sb = new StringBuilder();
                //获取标记
                List<Mark> lstMark = expTree.GetMarksNotTolerant(val, sb);
          
                //处理如果没有表达式或是运算符处理
                foreach (IndexListRecord item in dicIndicator.Values)
                {

                    // Rows without an operator are left as plain marks for Validate.
                    if (item.Opsign == string.Empty)
                        continue;
                    // The first row for which VerifyHasOperators reports true ends validation,
                    // with that No named in sbOut.
                    if (true == expTree.VerifyHasOperators(ref lstMark, item.No))
                    {
                        sbOut.Append(item.No + "运算符冲突 ");
                        return false;
                    }
                       
               
                  string str = null;
                  // An empty value turns the row's mark into a literal. STRING or empty type with
                  // ">=" or a contains operator gives true, and with "<" gives false. DATETIME
                  // with "<", "<=", "=" or the contains/not-contains operators gives false.
                  // DECIMAL and LONG always give true. Any other combination, or a null type,
                  // leaves the mark as it is.
                  if (item.OperationValue == string.Empty) //忽略
                    {
                        if (string.IsNullOrEmpty(item.OperationValue) && item.Indicator.IndDataType != null)
                        {
                            switch (item.Indicator.IndDataType.ToUpper().Trim())
                            {
                                case "STRING":
                                    if (item.Opsign == ">=" || item.Opsign == "包含")//若为非数字指标大于等于0 或包含一个空格则置为真
                                    {
                                        expTree.RepalceAlgebra(ref lstMark, item.No, "true");
                                    }
                                    else if (item.Opsign == "<")
                                    {
                                        expTree.RepalceAlgebra(ref lstMark, item.No, "false");
                                    }
                                    break;
                                case "DATETIME"://若为正 正确的日期值大于 小于 等于 往期则置为非真 否则置为真
                                    if (item.Opsign == "<"
                                        || item.Opsign == "<=" || item.Opsign == "="
                                        || item.Opsign == "包含" || item.Opsign == "不包含")
                                    {
                                        expTree.RepalceAlgebra(ref lstMark, item.No, "false");
                                    }

                                    break;
                                case "":
                                    if (item.Opsign == ">=" || item.Opsign == "包含")//若为非数字指标大于等于0 或包含一个空格则置为真
                                    {
                                        expTree.RepalceAlgebra(ref lstMark, item.No, "true");
                                    }
                                    else if (item.Opsign == "<")//若为非数字指标小于大于0 小于 等于 往期则置为非真
                                    {
                                        expTree.RepalceAlgebra(ref lstMark, item.No, "false");
                                    }

                                    break;
                                case "DECIMAL":
                                case "LONG":
                                    expTree.RepalceAlgebra(ref lstMark, item.No, "true");
                                    break;
                                default:
                                   break;
                            }
                        }
                    }
                    else
                    {
                        // A non-empty value replaces the mark with No + operator + value.
                        // DATETIME, STRING and empty types are single-quoted. Example: "#2" with
                        // ">" and "5" gives "#2>5"; a string row with "=" and abc gives
                        // "#2='abc'". A null data type throws here, and the catch below reports
                        // it.
                        string opVal = item.OperationValue;
                        switch (item.Indicator.IndDataType.ToUpper().Trim())
                        { 
                            case "DATETIME":
                            case "STRING":
                            case "":

                                opVal = string.Format("'{0}'", opVal);
                                break;
                        }                     
                        str = item.No + item.Opsign + opVal;
                        expTree.RepalceAlgebra(ref lstMark, item.No, str);
                    }
                }
                if (lstMark != null)
                {
                    // Validate checks the substituted marks against dicIndicator and writes its
                    // messages to sbOut.
                    if (!expTree.Validate(lstMark, sbOut, dicIndicator))
                    {
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {

                // Any exception during parsing or substitution becomes one line in sbOut and a
                // false result.
                sbOut.AppendLine(exp.Message);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 在条件列表中选中某行，按删除按钮时实现的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvIndexConditions_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the Delete key with at least one selected row acts. The first selected row's No
            // decides which branch runs.
            if (e.KeyData == Keys.Delete && gvIndexConditions.GetSelectedRows().Length > 0)
            {
                int row = gvIndexConditions.GetSelectedRows()[0];
                object val = this.gvIndexConditions.GetRowCellValue(row, "No");
                string no = string.Empty;
                if (val != null)
                {
                    no = val.ToString();
                    int intCode = int.Parse(no.Substring(1));
                    
                    if (!ContainsNo(this.tbExpression.Text, no))
                    {
                        // Renumbers references above the deleted No in ascending order, from
                        // intCode+1 up to the pre-delete row count. Example: deleting #2 of 4 rows
                        // turns "#1 AND #3 AND #4" into "#1 AND #2 AND #4", then "#1 AND #2 AND
                        // #3". Descending order would merge #4 and #3 into #2.
                        for (int i = gvIndexConditions.RowCount, j = intCode + 1; j <= i; j++)
                        {
                            string strValue = "#" + j;
                            string str = "#" + (j - 1);
                            if (this.ContainsNo(this.tbExpression.Text, strValue))
                            {
                                tbExpression.Text = tbExpression.Text.Replace(strValue, str);
                            }
                        }
                        int selectedRowsCount = gvIndexConditions.SelectedRowsCount;
                        DelSelectedRows();
                        if (gvIndexConditions.RowCount > 0 && selectedRowsCount == 1)
                        {
                            gvIndexConditions.SelectRow(row - 1 < 0 ? 0 : row - 1);
                        }
                    }
                    else
                    {
                        // When the No is referenced, after confirmation the rows are deleted and
                        // CreateExpression rebuilds the whole expression as an AND of the
                        // remaining rows.
                        if (_app.ShowMessageBox("系统消息", "删除指标会使表达式改变", CyriTo.MessageBoxButtonType.OKCancel) != DialogResult.OK)
                        {
                            return;
                        }
                        int selectedRowsCount = gvIndexConditions.SelectedRowsCount;
                        DelSelectedRows();
                        if (gvIndexConditions.RowCount > 0 && selectedRowsCount == 1)
                        {
                            gvIndexConditions.SelectRow(row - 1 < 0 ? 0 : row - 1);
                        }
                        CreateExpression();
                    }
                }
            }
        }
        /// <summary>
        /// 删除当前行
        /// </summary>
        private void DelRecord()
        {
            // Negative handles are skipped. The record is found in the bound list by reference,
            // and nothing is removed if it is not there.
            if ((this.gvIndexConditions.FocusedRowHandle) >= 0)
            {
                IndexListRecord obj2 = (IndexListRecord)gvIndexConditions.GetRow(gvIndexConditions.FocusedRowHandle);
                IndexListRecords list = (IndexListRecords)gcIndexConditions.DataSource;
                int num = list.IndexOf(obj2);
                if (num != -1)
                {
                    list.RemoveAt(num);
                }
            }
        }

        /// <summary>
        /// 删除选中行
        /// </summary>
        private void DelSelectedRows()
        {
            // The grid removes the selected rows from the bound list itself.
            gvIndexConditions.DeleteSelectedRows();
            IndexListRecords list = (IndexListRecords)gcIndexConditions.DataSource;
        }

        /// <summary>
        /// 获取条件表达式中的文本
        /// </summary>
        /// <returns></returns>
        public string GetExression()
        {
            return this.tbExpression.Text.Trim();
        }

        /// <summary>
        /// Moves focus to the last row, for example after a new condition was appended.
        /// </summary>
        public void MoveLastReroced()
        {
            gvIndexConditions.MoveLast();
        }

        public void RefreshSize()
        {
            // Layout and drawing are suspended while the grid and its editor refresh.
            // ResumeLayout(true) then applies the pending layout once.
            this.SuspendLayout();
            this.gcIndexConditions.BeginInit();
            this.gvIndexConditions.BeginUpdate();
            this.gcIndexConditions.Refresh();
            this.gvIndexConditions.RefreshEditor(true);
            this.gvIndexConditions.EndUpdate();
            this.gcIndexConditions.EndInit();
            this.ResumeLayout(true);

        }


        public string GetUnitDesc(string unitTypeCode, string showUnitCode)
        {
            return "";
        }

        public void SetUnitCombox(string sUnitType, string sUnitCode)
        {

        }

        /// <summary>
        /// 设置的指标数据值单位
        /// </summary>
        /// <param name="indicator"></param>
        public void SetUnitCombox(Indicator indicator)
        {
            // Cleared first so the list only ever holds the units of the indicator passed in. It
            // stays empty when the indicator has no parameters or no unit default.
            ricbItem.Items.Clear();//先清空数据
            string unitParam = indicator.ParaMeters;
            if (unitParam != null && unitParam.Length > 0)
            {
                ObjectParamter param = indexParaService.GetUnitParam(unitParam);//根据指标参数获取单位参数
                if (null != param && null != param.DefaultValue)
                {
                    // All three lookups use the unit parameter's DefaultValue text: the unit
                    // group, the unit it names and that group's base unit.
                    UnitItem unitItem = UnitDataHandle.GetUnitItem(param.DefaultValue.ToString());
                    // 反解析出指定量纲组的指定单位项

                    UnitNameValue baseUnitItem = UnitDataHandle.GetUnit(param.DefaultValue.ToString());
                    UnitNameValue unitNameValue = UnitDataHandle.GetBaseUnit(param.DefaultValue.ToString());

                    UnitComboBoxItem selectUnitItem = null;//select by default item list

                    foreach (UnitNameValue value in unitItem.Units)
                    {
                        string name = value.Name;

                        string valuePormat = value.Value;
                        // Each item's value has the form "group code:base unit name:unit name".
                        // For group G, base B and unit U that is "G:B:U".
                        string baseUnitProportion = unitItem.Code + ":" + unitNameValue.Name + ":" + value.Name;
                        UnitDataHandle.GetUnitProportion(baseUnitProportion);
                        ///使用量纲和量纲转换系数隔开的格式进行绑定
                        UnitComboBoxItem item = null;
                        item = new UnitComboBoxItem(name, baseUnitProportion);
                        // The unit named by the default value is remembered as the default choice
                        // while the items are added.
                        if (name == baseUnitItem.Name)
                        {
                            selectUnitItem = item;
                        }
                        ricbItem.Items.Add(item);
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the operator list for the given format key. A null or empty key is looked up as
        /// the literal "null". If the config returns null, the list stays empty.
        /// </summary>
        public void SetOpSignList(string valFormat)
        {
            //清空默认关系子集项
            ritbOpsign.Items.Clear();
            //指标类型处理

            if (string.IsNullOrEmpty(valFormat))
            {
                valFormat = "null";
            }
            UnitOperatorConfigGetter opGetter = new UnitOperatorConfigGetter();
            List<string> list = opGetter.GetUnitOpertorList(valFormat);
            if (null != list)
            {
                ritbOpsign.Items.AddRange(list);//为关系子集添加数据
            }
        }

        #region 对外开放参数
        /// <summary>
        /// Hidden from the property grid. The getter trims, while the setter stores the text as
        /// given.
        /// </summary>
        [Browsable(false)]
        public string Exression
        {
            get { return this.tbExpression.Text.Trim(); }
            set { this.tbExpression.Text = value; }
        }

        [Browsable(false)]
        public GridControl ParamsGridControl
        {
            get { return this.gcIndexConditions; }
        }
        [Browsable(false)]
        public GridView ParamsGridView
        {
            get { return gvIndexConditions; }
        }
      

        private IList<IndexParameterObj> _iParamsConst = new List<IndexParameterObj>();
        /// <summary>
        /// Hidden from the designer, so the list is never written into designer code. Setting it
        /// replaces the list reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Bindable(false)]
        public IList<IndexParameterObj> ParamsConst
        {
            get
            {
                return _iParamsConst;
            }
            set
            {
                _iParamsConst = value;
            }
        }

        public void SetParameterShow()
        {
            // Invoke blocks until InvokeSetParameterShow has run on the UI thread, so this can be
            // called from a worker thread. The control's handle must already exist.
            base.Invoke(new InvokeParamShow(InvokeSetParameterShow));
        }

        /// <summary>
        /// 指标筛选使用帮助文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelper_ItemClick(object sender, ItemClickEventArgs e)
        {

            string filename = "http://help.example/Help/choice资讯条件选股使用帮助文档.pdf";
            try
            {
                // Any exception from the launch is swallowed, so a failure to open the document
                // shows nothing to the user.
                System.Diagnostics.Process.Start(filename); //打开指定路径下的文件
            }
            catch
                (System.Exception)//如果没有安装对应处理该文件的应用程序会抛异常
            {

            }
        }

        /// <summary>
        /// Only notifies the show/hide-parameters subscriber. The caption is switched by
        /// ShowOrHideParaOnColumnName.
        /// </summary>
        public void InvokeSetParameterShow()
        {
            string val = btnShowParamBar.Caption;
            bool bFlag = val == "隐藏参数";
            if (bFlag)
            {
                btnShowParamBar.Caption = "隐藏参数";
            }
            if (_btnShowHideParamClick != null)
            {
                _btnShowHideParamClick();
            }
        }

        /// <summary>
        /// Derives the state from the button caption: it returns true while the caption offers to
        /// hide, which means parameters are currently shown. The designer's initial caption gives
        /// true.
        /// </summary>
        public bool IsShowParams
        {
            get
            {
                if (btnShowParamBar.Caption.Contains("隐藏"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True while the value column's editor is open or the expression box is being edited or
        /// has focus.
        /// </summary>
        public bool FocusedBoolean
        {
            get
            {             
                if (((gvIndexConditions.FocusedColumn.Name == "numvalue") && gvIndexConditions.IsEditing) ||
                       tbExpression.IsEditorActive || tbExpression.Focused)
                {
                    return true;
                }
              return false;
            }
        }

        /// <summary>
        /// The grid's Click supplies mouse event arguments, which the cast relies on. The IsShow
        /// column cannot be edited or focused, so a click on it toggles the record's IsShow here,
        /// refreshes, and passes the record as sender to the show-column subscriber.
        /// </summary>
        private void gvIndexConditions_Click(object sender, EventArgs e)
        {
            GridHitInfo hitInfo = this.gvIndexConditions.CalcHitInfo(new Point(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y));
            if ((null != hitInfo) && (null != hitInfo.Column))
            {
                IndexListRecord indexListRecord = (IndexListRecord)gvIndexConditions.GetRow(hitInfo.RowHandle);
                if (indexListRecord == null)
                    return;
                if (ReferenceEquals(hitInfo.Column, this.IsShow))
                {
                    if (null != indexListRecord)
                    {
                        indexListRecord.IsShow = !indexListRecord.IsShow;
                    }
                    gcIndexConditions.RefreshDataSource();
                    if (_btnShowFilterColumnClick != null)
                    {
                        sender = indexListRecord;
                        _btnShowFilterColumnClick(sender, e);
                    }
                }
            }
        }
        #endregion
        #region 对外开放事件
        /// <summary>
        /// Each event below only adds to or removes from a private delegate field. Handlers in this
        /// class invoke those fields after a null check.
        /// </summary>
        public event EventHandler BtnRefreshIndexHandler
        {
            add { _btnRefreshIndexHandler += value; }
            remove { _btnRefreshIndexHandler -= value; }
        }
        public event EventHandler BtnRefreshIndexDataHandler
        {
            add { _btnRefreshIndexDataHandler += value; }
            remove { _btnRefreshIndexDataHandler -= value; }
        }
        private EventHandler _btnRefreshIndexHandler;
        private EventHandler _btnRefreshIndexDataHandler;

        [Category("自定义事件"), Description("删除条件行")]
        public event EventHandler BtnDeleteIndexHandler
        {
            add { _btnDeleteIndexHandler += value; }
            remove { _btnDeleteIndexHandler -= value; }
        }
        /// <summary>
        /// Raised by both clear-all paths after confirmation, before the rows and expression are
        /// cleared.
        /// </summary>
        [Category("自定义事件"), Description("删除所有条件行")]
        public event EventHandler BtnDeleteAllIndexHandler
        {
            add { _btnDeleteAllIndexHandler += value; }
            remove { _btnDeleteAllIndexHandler -= value; }
        }

        [Category("自定义事件"), Description("保存为方案")]
        public event EventHandler BtnSaveToCaseHandlerClick
        {
            add { _btnSaveToCaseHandler += value; }
            remove { _btnSaveToCaseHandler -= value; }
        }
        [Category("自定义事件"), Description("保存为板块")]
        public event EventHandler BtnSaveToPlateClick
        {
            add { _btnSaveToPlateHandler += value; }
            remove { _btnSaveToPlateHandler -= value; }
        }
        private EventHandler _btnDeleteIndexHandler;
        private EventHandler _btnDeleteAllIndexHandler;
        private EventHandler _btnSaveToCaseHandler;
        private EventHandler _btnSaveToPlateHandler;

        /// <summary>
        /// Raised when the filter button is clicked while IsWork is true, after the control has
        /// reset its own state.
        /// </summary>
        [Category("自定义事件"), Description("停止筛选")]
        public event VoidEventHandler StopFilter
        {
            add { _StopFilter += value; }
            remove { _StopFilter -= value; }
        }
        private VoidEventHandler _StopFilter;

        /// <summary>
        /// With several subscribers, only the last handler's return value reaches ExecuteFilter.
        /// false makes the control undo its "running" state.
        /// </summary>
        [Category("自定义事件"), Description("执行筛选")]
        public event BoolEventHandler BtnPerformFiterClick
        {
            add { _btnPerformFiterHandler += value; }
            remove { _btnPerformFiterHandler -= value; }
        }
        private BoolEventHandler _btnPerformFiterHandler;

        [Category("自定义事件"), Description("停止筛选")]
        public event EventHandler BtnStopFiterHandler
        {
            add { _btnStopFiterHandler += value; }
            remove { _btnStopFiterHandler -= value; }
        }
        private EventHandler _btnStopFiterHandler;
        
        /// <summary>
        /// Raised by btnModifyParamBar_ItemClick with the bar's sender and args.
        /// </summary>
        [Category("自定义事件"), Description("单击修改参数")]
        public event EventHandler BtnModifyParamsClick
        {
            add { _btnModifyParamsHandler += value; }
            remove { _btnModifyParamsHandler -= value; }
        }
        private EventHandler _btnModifyParamsHandler;

        /// <summary>
        /// Receives the list built by btnMuitlModifyParams_ItemClick, which may be empty.
        /// </summary>
        [Category("自定义事件"), Description("批量修改参数")]
        public event PLModifyParams BtnPLModifyParamsClick
        {
            add { _btnPLModifyParamsHandler += value; }
            remove { _btnPLModifyParamsHandler -= value; }
        }
        private PLModifyParams _btnPLModifyParamsHandler;

        [Category("自定义事件"), Description("执行筛选")]
        public event EventHandler BtnClearResultClick
        {
            add { _btnClearResultHandler += value; }
            remove { _btnClearResultHandler -= value; }
        }
        private EventHandler _btnClearResultHandler;

        /// <summary>
        /// Raised by the parameter cell's button with real arguments, and by a plain click or the
        /// edit-parameter menu and toolbar items with null arguments.
        /// </summary>
        [Category("自定义事件"), Description("单击修改指标参数")]
        public event ButtonPressedEventHandler BtnParamsSelectClick
        {
            add { _btnParamsSelectHandler += value; }
            remove { _btnParamsSelectHandler -= value; }
        }
        private ButtonPressedEventHandler _btnParamsSelectHandler;

        /// <summary>
        /// The sender is the focused IndexListRecord, not the button.
        /// </summary>
        [Category("自定义事件"), Description("单击执行事件")]
        public event EventHandler BtnZXClick
        {
            add { _btnZXClickHandler += value; }
            remove { _btnZXClickHandler -= value; }
        }
        private EventHandler _btnZXClickHandler;

        [Category("自定义事件"), Description("导出到EXCEL 事件")]
        public event EventHandler BtnExportExcelClick
        {
            add { _btnExportExcelHandler += value; }
            remove { _btnExportExcelHandler -= value; }
        }
        private EventHandler _btnExportExcelHandler;

        [Category("自定义事件"), Description("显示和隐藏参数")]
        public event ShowOrHidePara BtnShowHideParamClick
        {
            add { _btnShowHideParamClick += value; }
            remove { _btnShowHideParamClick -= value; }
        }
        public delegate void ShowOrHidePara();
        private ShowOrHidePara _btnShowHideParamClick;

        /// <summary>
        /// The sender is the record whose IsShow value was just toggled.
        /// </summary>
        [Category("自定义事件"), Description("显示和隐藏筛选列")]
        public event EventHandler BtnShowFilterColumnClick
        {
            add { _btnShowFilterColumnClick += value; }
            remove { _btnShowFilterColumnClick -= value; }
        }
        private EventHandler _btnShowFilterColumnClick;

        [Category("自定义事件"), Description("单位选择事件发生变化")]
        public event EventHandler AfterUnitChange
        {
            add { _afterUnitChangeHandler += value; }
            remove { _afterUnitChangeHandler -= value; }
        }
        private EventHandler _afterUnitChangeHandler;
        #endregion

        //删除条件
        private void btnDeleteTJbar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same flow as the Delete-key handler, including renumbering when the No is not
            // referenced, but any exception is swallowed.
            try
            {

                if (gvIndexConditions.GetSelectedRows().Length <= 0)
                {
                    this._app.ShowMessageBox("系统消息", "请选择条件！", CyriTo.MessageBoxButtonType.OK);
                }
                else
                {
                    int row = gvIndexConditions.GetSelectedRows()[0];//选中的行
                    object val = this.gvIndexConditions.GetRowCellValue(row, "No");//删除的列值
                    string no = string.Empty;
                    if (val != null)
                    {
                        no = val.ToString();//序号
                        int intCode = int.Parse(no.Substring(1));
                        if (!ContainsNo(this.tbExpression.Text, no))
                        {
                            for (int i = gvIndexConditions.RowCount, j = intCode + 1; j <= i; j++)
                            {
                                string strValue = "#" + j;
                                string str = "#" + (j - 1);
                                if (this.ContainsNo(this.tbExpression.Text, strValue))
                                {
                                    tbExpression.Text = tbExpression.Text.Replace(strValue, str);
                                }
                            }
                            int selectedRowsCount = gvIndexConditions.SelectedRowsCount;
                            DelSelectedRows();
                            if (gvIndexConditions.RowCount > 0 && selectedRowsCount == 1)
                            {
                                gvIndexConditions.SelectRow(row - 1 < 0 ? 0 : row - 1);
                            }
                        }
                        else
                        {
                            if (_app.ShowMessageBox("系统消息", "删除指标会使表达式改变", CyriTo.MessageBoxButtonType.OKCancel) != DialogResult.OK)
                            {
                                return;
                            }
                            int selectedRowsCount = gvIndexConditions.SelectedRowsCount;
                            DelSelectedRows();
                            if (gvIndexConditions.RowCount > 0 && selectedRowsCount == 1)
                            {
                                gvIndexConditions.SelectRow(row - 1 < 0 ? 0 : row - 1);
                            }
                            CreateExpression();
                        }
                    }
                }
            }
            catch { }
        }

        //清空条件
        private void btnClearTjBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // No empty check is needed here: RowCountChanged disables this button while the grid
            // has no rows.
            if (_app.ShowMessageBox("系统消息", "确定删除所有指标?", CyriTo.MessageBoxButtonType.OKCancel) == DialogResult.OK)
            {
                if (_btnDeleteAllIndexHandler != null)
                {
                    _btnDeleteAllIndexHandler(sender, e);
                }
                RemoveAll();
            }
        }

        //修改参数
        private void btnModifyParamBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_btnModifyParamsHandler != null)
            {
                _btnModifyParamsHandler(sender, e);
            }
        }

        //执行筛选
        private void btnFilterBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {            
            // Click handlers run on the UI thread, so this lock only serializes against other code
            // that locks the same control instance.
            lock (this)
            {
                // While a run is active, a click stops it: flag and caption are reset, the bars
                // are re-enabled, then the host's stop handlers run.
                if (IsWork)
                {
                    //停止筛选
                    IsWork = false;
                    btnFilterBar.Caption = "执行筛选";
                    SetBarEnable(true);
                    if (_StopFilter != null)
                    {
                        _StopFilter(); //停止执行线程
                    }
                }
                else
                {
                    //执行筛选 
                    IsWork = true;
                    btnFilterBar.Caption = "停止筛选";
                    // The host's return value decides the outcome. false, or no subscriber,
                    // restores the idle caption, flag and bars. true leaves the stop caption until
                    // the next click or SetbtnCaption.
                    bool bTemp = ExecuteFilter();
                    if (!bTemp)
                    {
                        btnFilterBar.Caption = "执行筛选";
                        IsWork = false;
                        SetBarEnable(true);
                    }
                }
            }
        }
        /// <summary>
        /// Lets the host set the filter caption, for example when a run finishes on its own.
        /// </summary>
        public void SetbtnCaption(string caption)
        {
            btnFilterBar.Caption = caption;
        }

        private bool ExecuteFilter()
        {
            // With no subscriber, the run counts as not started.
            if (_btnPerformFiterHandler != null)
            {
                return _btnPerformFiterHandler();
            }
            return false;
        }

        //导出到Excel
        private void btnExportBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_btnExportExcelHandler != null)
            {
                _btnExportExcelHandler(sender, e);
            }
        }

        //保存指标方案
        private void btnSaveProgarmbar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_btnSaveToCaseHandler != null)
            {
                _btnSaveToCaseHandler(sender, e);
            }
        }

        //保存指标结果为板块
        private void btnSaveToBkBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_btnSaveToPlateHandler != null)
            {
                _btnSaveToPlateHandler(sender, e);
            }
        }

        //显示或隐藏指标参数
        private void btnShowParamBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_btnShowHideParamClick != null)
            {
                _btnShowHideParamClick();
            }
        }

        /// <summary>
        /// Swaps the caption between the show and hide texts. IsShowParams reads the result.
        /// </summary>
        public void ShowOrHideParaOnColumnName()
        {
            if (btnShowParamBar.Caption == "显示参数")
            {
                btnShowParamBar.Caption = "隐藏参数";
            }
            else
            {
                btnShowParamBar.Caption = "显示参数";
            }
        }

        //清空执行结果
        private void btnClearResultBar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_btnClearResultHandler != null)
            {
                _btnClearResultHandler(sender, e);
            }
        }

        private void ExportExcel()
        {
        }

        /// <summary>
        /// Label coordinates used by tbExpression_MouseMove.
        /// </summary>
        int mX;
        int mY;
        //批量修改参数
        private void btnMuitlModifyParams_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Collects the selected rows that have a non-blank parameter text. With no selection,
            // it takes every row that has one. The list goes to the subscriber even when it is
            // empty.
            int[] rows = gvIndexConditions.GetSelectedRows();
            List<IndexListRecord> gll = new List<IndexListRecord>();
            if (rows.Length > 0)
            {
                foreach (int i in rows)
                {
                    IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(i);
                    if (!string.IsNullOrEmpty(glr.ShowParameter.Trim()))
                    {
                        gll.Add(glr);
                    }
                }
            }
            else
            {
                for (int i = 0; i < gvIndexConditions.RowCount; i++)
                {
                    IndexListRecord glr = (IndexListRecord)gvIndexConditions.GetRow(i);
                    if (!string.IsNullOrEmpty(glr.ShowParameter.Trim()))
                    {
                        gll.Add(glr);
                    }
                }
            }
            if (_btnPLModifyParamsHandler != null)
            {
                _btnPLModifyParamsHandler(gll);
            }
        }

        /// <summary>
        /// Explicitly disposes the designer controls, the menu bars and the label inside a try that
        /// logs any error. btnHelper and validateResult are nulled after disposal, so a second
        /// Dispose skips them. Then components and the base are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (pcTop != null) pcTop.Dispose();
                if (lbltjbds != null) lbltjbds.Dispose();
                if (tbExpression != null) tbExpression.Dispose();
                if (imageList1 != null) imageList1.Dispose();
                if (barManager1 != null) barManager1.Dispose();
                if (btnDeleteTJbar != null) btnDeleteTJbar.Dispose();
                if (btnClearTjBar != null) btnClearTjBar.Dispose();
                if (bar2 != null) bar2.Dispose();
                if (btnFilterBar != null) btnFilterBar.Dispose();
                if (btnExportBar != null) btnExportBar.Dispose();
                if (btnSaveProgarmbar != null) btnSaveProgarmbar.Dispose();
                if (btnShowParamBar != null) btnShowParamBar.Dispose();
                if (btnClearResultBar != null) btnClearResultBar.Dispose();
                if (rtbeParameter != null) rtbeParameter.Dispose();
                if (ritbOpsign != null) ritbOpsign.Dispose();
                if (ricbNumValue != null) ricbNumValue.Dispose();
                if (ricbItem != null) ricbItem.Dispose();
                if (btnZXSX != null) btnZXSX.Dispose();
                if (gridView1 != null) gridView1.Dispose();
                if (panel1 != null) panel1.Dispose();
                if (indexBarManage != null) indexBarManage.Dispose();
                if (gcIndexConditions != null) gcIndexConditions.Dispose();
                if (gvIndexConditions != null) gvIndexConditions.Dispose();
                if (No != null) No.Dispose();
                if (indexName != null) indexName.Dispose();
                if (parameter != null) parameter.Dispose();
                if (opsign != null) opsign.Dispose();
                if (numvalue != null) numvalue.Dispose();
                if (ShowUnitDesc != null) ShowUnitDesc.Dispose();
                if (btnColumn != null) btnColumn.Dispose();
                if (Result != null) Result.Dispose();
                if (IsShow != null) IsShow.Dispose();
                if (gridView2 != null) gridView2.Dispose();
                if (btnHelper != null)
                {
                    btnHelper.Dispose();
                    btnHelper = null;
                }
                if (this.Conditions != null)
                {
                    this.Conditions.Clear();
                }
                if (validateResult != null)
                {
                    validateResult.Dispose();
                    validateResult = null;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据浏览器：条件选股dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
          
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        private WellaNia.XtraBars.EMPanelControl pcTop;
        private WellaNia.XtraEditors.EMLabelControl lbltjbds;
        private System.Windows.Forms.Label btnHelp;
        /// <summary>
        /// Public, so a host can read or write the expression box directly, bypassing Exression.
        /// </summary>
        public WellaNia.XtraEditors.EMTextEdit tbExpression;
        private System.Windows.Forms.ImageList imageList1;
        private WellaNia.XtraBars.EMBarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem btnDeleteTJbar;
        private DevExpress.XtraBars.BarButtonItem btnClearTjBar;
        private WellaNia.XtraBars.EMBar bar2;
        private DevExpress.XtraBars.BarButtonItem btnFilterBar;
        private DevExpress.XtraBars.BarButtonItem btnExportBar;
        private DevExpress.XtraBars.BarButtonItem btnSaveProgarmbar;
        private DevExpress.XtraBars.BarButtonItem btnShowParamBar;
        private DevExpress.XtraBars.BarButtonItem btnClearResultBar;
        private DevExpress.XtraBars.BarButtonItem btnHelper;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rtbeParameter;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ritbOpsign;
        /// <summary>
        /// One repository editor shared by every row's value cell. Its preset items are an empty
        /// entry and ConstQusString.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbNumValue;
        /// <summary>
        /// Shared unit editor whose items SetUnitCombox refills for the row under the mouse.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnZXSX;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Panel panel1;
        private WellaNia.XtraGrid.EMGridControl gcIndexConditions;
        /// <summary>
        /// Main view of gcIndexConditions. All row access in this class goes through it.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvIndexConditions;
        private DevExpress.XtraGrid.Columns.GridColumn No;
        private DevExpress.XtraGrid.Columns.GridColumn indexName;
        private DevExpress.XtraGrid.Columns.GridColumn parameter;
        private DevExpress.XtraGrid.Columns.GridColumn opsign;
        private DevExpress.XtraGrid.Columns.GridColumn numvalue;
        private DevExpress.XtraGrid.Columns.GridColumn ShowUnitDesc;
        private DevExpress.XtraGrid.Columns.GridColumn btnColumn;
        private DevExpress.XtraGrid.Columns.GridColumn Result;
        private DevExpress.XtraGrid.Columns.GridColumn IsShow;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        /// <summary>
        /// Shown and hidden by the expression box mouse handlers when it is not null.
        /// </summary>
        private System.Windows.Forms.Label validateResult;

        /// <summary>
        /// Columns bind to record properties No, IndexName, ShowParameter, Opsign, OperationValue,
        /// ShowUnitDesc and IsShow. Only parameter, operator, value and unit can be edited.
        /// Multi-select is on, and the filter, delete and clear buttons start disabled until rows
        /// exist. The clear-result button is never visible. barManager1 is hosted on pcTop, so its
        /// bottom bar sits under the expression box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.rtbeParameter = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ritbOpsign = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ricbNumValue = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ricbItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnZXSX = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.pcTop = new WellaNia.XtraBars.EMPanelControl();
            this.lbltjbds = new WellaNia.XtraEditors.EMLabelControl();
            this.btnHelp = new System.Windows.Forms.Label();
            this.tbExpression = new WellaNia.XtraEditors.EMTextEdit();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barManager1 = new WellaNia.XtraBars.EMBarManager(this.components);
            this.bar2 = new WellaNia.XtraBars.EMBar();
            this.btnFilterBar = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportBar = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveProgarmbar = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowParamBar = new DevExpress.XtraBars.BarButtonItem();
            this.btnClearResultBar = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteTJbar = new DevExpress.XtraBars.BarButtonItem();
            this.btnClearTjBar = new DevExpress.XtraBars.BarButtonItem();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gcIndexConditions = new WellaNia.XtraGrid.EMGridControl();
            this.gvIndexConditions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.No = new DevExpress.XtraGrid.Columns.GridColumn();
            this.indexName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.parameter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.opsign = new DevExpress.XtraGrid.Columns.GridColumn();
            this.numvalue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ShowUnitDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Result = new DevExpress.XtraGrid.Columns.GridColumn();
            this.IsShow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnHelper = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.rtbeParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritbOpsign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbNumValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZXSX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcTop)).BeginInit();
            this.pcTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcIndexConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvIndexConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // rtbeParameter
            // 
            this.rtbeParameter.AutoHeight = false;
            this.rtbeParameter.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rtbeParameter.Name = "rtbeParameter";
            this.rtbeParameter.ContextMenu = new System.Windows.Forms.ContextMenu();
            // 
            // ritbOpsign
            // 
            this.ritbOpsign.AutoHeight = false;
            this.ritbOpsign.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ritbOpsign.Name = "ritbOpsign";
            this.ritbOpsign.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // ricbNumValue
            // 
            this.ricbNumValue.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbNumValue.Items.AddRange(new object[] {
            "",
            ConstQusString});
            this.ricbNumValue.Name = "ricbNumValue";
            this.ricbNumValue.ContextMenu = new System.Windows.Forms.ContextMenu();
            // 
            // ricbItem
            // 
            this.ricbItem.AutoHeight = false;
            this.ricbItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbItem.Name = "ricbItem";
            this.ricbItem.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // btnZXSX
            // 
            this.btnZXSX.AutoHeight = false;
            this.btnZXSX.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "执行", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.btnZXSX.Name = "btnZXSX";
            this.btnZXSX.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // pcTop
            // 
            this.pcTop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pcTop.Appearance.Options.UseBackColor = true;
            this.pcTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcTop.Controls.Add(this.lbltjbds);
            this.pcTop.Controls.Add(this.btnHelp);
            this.pcTop.Controls.Add(this.tbExpression);
            this.pcTop.EMName = null;
            this.pcTop.Location = new System.Drawing.Point(4, 195);
            this.pcTop.Name = "pcTop";
            this.pcTop.Size = new System.Drawing.Size(967, 65);
            this.pcTop.TabIndex = 93;
            // 
            // lbltjbds
            // 
            this.lbltjbds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbltjbds.EMName = null;
            this.lbltjbds.Location = new System.Drawing.Point(7, 9);
            this.lbltjbds.Name = "lbltjbds";
            this.lbltjbds.Size = new System.Drawing.Size(68, 14);
            this.lbltjbds.TabIndex = 79;
            this.lbltjbds.Text = "条件表达式：";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(80, 6);
            this.btnHelp.Size = new System.Drawing.Size(20, 20);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // tbExpression
            // 
            this.tbExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbExpression.EMName = null;
            this.tbExpression.Location = new System.Drawing.Point(100, 5);
            this.tbExpression.Name = "tbExpression";
            this.tbExpression.Size = new System.Drawing.Size(860, 20);
            this.tbExpression.TabIndex = 84;
            this.tbExpression.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbExpression_KeyUp);
            this.tbExpression.MouseLeave += new System.EventHandler(this.tbExpression_MouseLeave);
            this.tbExpression.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbExpression_MouseMove);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.EMName = null;
            this.barManager1.Form = this.pcTop;
            this.barManager1.Images = this.imageList1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnDeleteTJbar,
            this.btnClearTjBar,
            this.btnFilterBar,
            this.btnExportBar,
            this.btnSaveProgarmbar,
            this.btnShowParamBar,
            this.btnClearResultBar});
            this.barManager1.MaxItemId = 13;
            this.barManager1.UseAltKeyForMenu = false;
            this.barManager1.UseF10KeyForMenu = false;
            // 
            // bar2
            // 
            this.bar2.BarName = "Custom 3";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar2.EMName = null;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnFilterBar, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExportBar, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSaveProgarmbar, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnShowParamBar, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnClearResultBar, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnHelper, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Custom 3";
            // 
            // btnFilterBar
            // 
            this.btnFilterBar.Caption = "执行筛选";
            this.btnFilterBar.Enabled = false;
            this.btnFilterBar.Id = 5;
            this.btnFilterBar.ImageIndex = 3;
            this.btnFilterBar.Name = "btnFilterBar";
            this.btnFilterBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilterBar_ItemClick);
            // 
            // btnExportBar
            // 
            this.btnExportBar.Caption = "Excel导出";
            this.btnExportBar.Id = 7;
            this.btnExportBar.ImageIndex = 5;
            this.btnExportBar.Name = "btnExportBar";
            this.btnExportBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportBar_ItemClick);
            // 
            // btnSaveProgarmbar
            // 
            this.btnSaveProgarmbar.Caption = "保存方案";
            this.btnSaveProgarmbar.Id = 8;
            this.btnSaveProgarmbar.ImageIndex = 6;
            this.btnSaveProgarmbar.Name = "btnSaveProgarmbar";
            this.btnSaveProgarmbar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveProgarmbar_ItemClick);
            // 
            // btnShowParamBar
            // 
            this.btnShowParamBar.Caption = "隐藏参数";
            this.btnShowParamBar.Id = 10;
            this.btnShowParamBar.ImageIndex = 7;
            this.btnShowParamBar.Name = "btnShowParamBar";
            this.btnShowParamBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowParamBar_ItemClick);
            // 
            // btnClearResultBar
            // 
            this.btnClearResultBar.Caption = "清空结果";
            this.btnClearResultBar.Id = 11;
            this.btnClearResultBar.ImageIndex = 8;
            this.btnClearResultBar.Name = "btnClearResultBar";
            this.btnClearResultBar.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnClearResultBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearResultBar_ItemClick);
            // 
            // btnHelper
            // 
            this.btnHelper.Caption = "使用帮助";
            this.btnHelper.Id = 12;
            this.btnHelper.Name = "btnHelper";
            this.btnHelper.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelper_ItemClick);
            // 
            // btnDeleteTJbar
            // 
            this.btnDeleteTJbar.Caption = "删除条件";
            this.btnDeleteTJbar.Enabled = false;
            this.btnDeleteTJbar.Id = 1;
            this.btnDeleteTJbar.ImageIndex = 0;
            this.btnDeleteTJbar.Name = "btnDeleteTJbar";
            this.btnDeleteTJbar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteTJbar_ItemClick);
            // 
            // btnClearTjBar
            // 
            this.btnClearTjBar.Caption = "清空条件";
            this.btnClearTjBar.Enabled = false;
            this.btnClearTjBar.Id = 2;
            this.btnClearTjBar.ImageIndex = 1;
            this.btnClearTjBar.Name = "btnClearTjBar";
            this.btnClearTjBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearTjBar_ItemClick);
            // 
            // gridView1
            // 
            this.gridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gridView1.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gridView1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gridView1.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gridView1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView1.Name = "gridView1";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(955, 352);
            this.panel1.TabIndex = 0;
            // 
            // gcIndexConditions
            // 
            this.gcIndexConditions.EMName = null;
            gridLevelNode1.RelationName = "Level1";
            this.gcIndexConditions.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcIndexConditions.Location = new System.Drawing.Point(25, 21);
            this.gcIndexConditions.MainView = this.gvIndexConditions;
            this.gcIndexConditions.Margin = new System.Windows.Forms.Padding(0);
            this.gcIndexConditions.Name = "gcIndexConditions";
            this.gcIndexConditions.ShowOnlyPredefinedDetails = true;
            this.gcIndexConditions.Size = new System.Drawing.Size(649, 153);
            this.gcIndexConditions.TabIndex = 84;
            this.gcIndexConditions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvIndexConditions,
            this.gridView2});
            // 
            // gvIndexConditions
            // 
            this.gvIndexConditions.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gvIndexConditions.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gvIndexConditions.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.gvIndexConditions.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gvIndexConditions.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gvIndexConditions.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gvIndexConditions.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gvIndexConditions.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gvIndexConditions.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvIndexConditions.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gvIndexConditions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvIndexConditions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.No,
            this.indexName,
            this.parameter,
            this.opsign,
            this.numvalue,
            this.ShowUnitDesc,
            this.btnColumn,
            this.Result,
            this.IsShow});
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            styleFormatCondition1.Appearance.BackColor2 = System.Drawing.Color.FromArgb(255, 255, 192);
            styleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.Black;
            styleFormatCondition1.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.Appearance.Options.UseForeColor = true;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Between;
            styleFormatCondition1.Value1 = "U";
            styleFormatCondition1.Value2 = "V";
            this.gvIndexConditions.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.gvIndexConditions.GridControl = this.gcIndexConditions;
            this.gvIndexConditions.HorzScrollStep = 30;
            this.gvIndexConditions.Name = "gvIndexConditions";
            this.gvIndexConditions.OptionsCustomization.AllowFilter = false;
            this.gvIndexConditions.OptionsCustomization.AllowGroup = false;
            this.gvIndexConditions.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvIndexConditions.OptionsMenu.EnableColumnMenu = false;
            this.gvIndexConditions.OptionsMenu.EnableFooterMenu = false;
            this.gvIndexConditions.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvIndexConditions.OptionsSelection.MultiSelect = true;
            this.gvIndexConditions.OptionsView.ColumnAutoWidth = false;
            this.gvIndexConditions.OptionsView.EnableAppearanceEvenRow = true;
            this.gvIndexConditions.OptionsView.EnableAppearanceOddRow = true;
            this.gvIndexConditions.OptionsView.ShowGroupPanel = false;
            this.gvIndexConditions.OptionsView.ShowIndicator = false;
            this.gvIndexConditions.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.gvIndexConditions.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvIndexConditions.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvIndexConditions_SelectionChanged);
            this.gvIndexConditions.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvIndexConditions_KeyUp);
            this.gvIndexConditions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvIndexConditions_MouseDown);
            this.gvIndexConditions.Click += new System.EventHandler(this.gvIndexConditions_Click);
            this.gvIndexConditions.RowCountChanged += new System.EventHandler(this.gvIndexConditions_RowCountChanged);
            // 
            // No
            // 
            this.No.Caption = "序号";
            this.No.FieldName = "No";
            this.No.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this.No.Name = "No";
            this.No.OptionsColumn.AllowEdit = false;
            this.No.OptionsColumn.AllowFocus = false;
            this.No.OptionsColumn.AllowMove = false;
            this.No.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.No.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.No.Visible = true;
            this.No.VisibleIndex = 0;
            this.No.Width = 46;
            // 
            // indexName
            // 
            this.indexName.Caption = "指标名称";
            this.indexName.FieldName = "IndexName";
            this.indexName.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this.indexName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.indexName.Name = "indexName";
            this.indexName.OptionsColumn.AllowEdit = false;
            this.indexName.OptionsColumn.AllowFocus = false;
            this.indexName.Visible = true;
            this.indexName.VisibleIndex = 1;
            this.indexName.Width = 191;
            // 
            // parameter
            // 
            this.parameter.Caption = "参数";
            this.parameter.ColumnEdit = this.rtbeParameter;
            this.parameter.FieldName = "ShowParameter";
            this.parameter.Name = "parameter";
            this.parameter.OptionsColumn.AllowMove = false;
            this.parameter.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.parameter.Visible = true;
            this.parameter.VisibleIndex = 2;
            this.parameter.Width = 180;
            // 
            // opsign
            // 
            this.opsign.Caption = "运算符";
            this.opsign.ColumnEdit = this.ritbOpsign;
            this.opsign.FieldName = "Opsign";
            this.opsign.Name = "opsign";
            this.opsign.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.opsign.OptionsColumn.AllowMove = false;
            this.opsign.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.opsign.Visible = true;
            this.opsign.VisibleIndex = 3;
            this.opsign.Width = 55;
            // 
            // numvalue
            // 
            this.numvalue.Caption = "数值";
            this.numvalue.ColumnEdit = this.ricbNumValue;
            this.numvalue.FieldName = "OperationValue";
            this.numvalue.Name = "numvalue";
            this.numvalue.OptionsColumn.AllowMove = false;
            this.numvalue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.numvalue.Visible = true;
            this.numvalue.VisibleIndex = 4;
            this.numvalue.Width = 110;
            // 
            // ShowUnitDesc
            // 
            this.ShowUnitDesc.Caption = "单位";
            this.ShowUnitDesc.ColumnEdit = this.ricbItem;
            this.ShowUnitDesc.FieldName = "ShowUnitDesc";
            this.ShowUnitDesc.Name = "ShowUnitDesc";
            this.ShowUnitDesc.OptionsColumn.AllowMove = false;
            this.ShowUnitDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.ShowUnitDesc.Visible = true;
            this.ShowUnitDesc.VisibleIndex = 5;
            this.ShowUnitDesc.Width = 80;
            // 
            // btnColumn
            // 
            this.btnColumn.Name = "btnColumn";
            // 
            // Result
            // 
            this.Result.Name = "Result";
            // 
            // IsShow
            // 
            this.IsShow.Caption = "查看";
            this.IsShow.FieldName = "IsShow";
            this.IsShow.Name = "IsShow";
            this.IsShow.OptionsColumn.AllowEdit = false;
            this.IsShow.OptionsColumn.AllowFocus = false;
            this.IsShow.OptionsColumn.AllowMove = false;
            this.IsShow.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.IsShow.OptionsFilter.AllowFilter = false;
            this.IsShow.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.IsShow.Visible = true;
            this.IsShow.VisibleIndex = 6;
            this.IsShow.Width = 61;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gcIndexConditions;
            this.gridView2.Name = "gridView2";
            // 
            // ucFilterParamsGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ucFilterParamsGrid";
            this.Size = new System.Drawing.Size(955, 352);
            this.Load += new System.EventHandler(this.ucFilterParamsGrid_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rtbeParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritbOpsign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbNumValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZXSX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcTop)).EndInit();
            this.pcTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcIndexConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvIndexConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
