/*
 * Declares the state of MacroIndustryView, a ControlBase that also implements ILocateToWantedNode.
 * The fields fall into two groups. The first is the DevExpress bars, grids, panels and splitters
 * and the WinForms context menus that make up the control's surface. The second is the fields that
 * carry the indicator selection, the value table, time settings, display flags and mouse hit-test
 * results from one handler to the next. No field has an initializer except the constants and
 * IsSaveConfig, so every other field starts at its type default (null, false or 0) until something
 * assigns it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;

using CyriTo;
using ZalroVo.Model.Entity;
using ZalroVo.Uctrol;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Model.Enum;
using ZalroVo.Entity;

namespace ZalroVo
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class MacroIndustryView : ControlBase, ILocateToWantedNode
    {
        #region 控件
        /// <summary>
        /// Disposing a System.ComponentModel.Container disposes every component that was added to
        /// it, so components registered here are released together with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These four BarDockControl fields are the top, bottom, left and right edge sites where
        /// barManager1 can dock bars. A bar dragged to an edge lands in the matching site.
        /// </summary>
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// First of two grid/view pairs. In DevExpress the GridControl is the container and the
        /// GridView lays out rows and columns, so code reads the focused row, selection and column
        /// values through the view rather than the control.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcIndicators;
        private DevExpress.XtraGrid.Views.Grid.GridView gvIndicators;
        /// <summary>
        /// BarManager that coordinates barMenu, the bar items and the dock sites declared around
        /// it. A bar item only appears on screen once it is linked into a bar or a sub-item that
        /// this manager shows.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        /// <summary>
        /// Unlike the four edge dock controls, a StandaloneBarDockControl can be placed anywhere
        /// inside a container. A bar docked into it therefore sits inside a panel rather than along
        /// a border of the control.
        /// </summary>
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.Bar barMenu;
        private DevExpress.XtraBars.BarButtonItem btnGetIndicatorsValue;
        private DevExpress.XtraBars.BarButtonItem btnHelperDoc;
        private DevExpress.XtraBars.BarButtonItem btnExportData;
        private DevExpress.XtraEditors.PanelControl pcRightTop;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        /// <summary>
        /// Second grid/view pair, kept separate from gcIndicators so the two grids hold independent
        /// columns, selection and focus.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcIndicatorsValues;
        private DevExpress.XtraGrid.Views.Grid.GridView gvIndicatorsValues;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem12;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        /// <summary>
        /// cMenuPoint, cMenuTree and cMenuDelMod are three separate ContextMenuStrip instances, so
        /// each area can show its own right-click menu. The ToolStripSeparator entries only draw
        /// divider lines and carry no command.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cMenuPoint;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemGetValue;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelPoint;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddNewRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSelAllRow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpenMod;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSavMod;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddToCustom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditName;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditDW;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddRead;
        private CyriTo.EMTabControl xtraTabControl2;
        private CyriTo.EMTabPage xtraTabPage4;
        private CyriTo.EMTabPage xtraTabPage5;
        /// <summary>
        /// A RepositoryItemTextEdit describes an in-place editor that any number of grid columns
        /// can reference, so one edit setting can apply to many cells at once.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private System.Windows.Forms.ToolStripMenuItem tsAddPoint;
        private System.Windows.Forms.ContextMenuStrip cMenuTree;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClearAll;
        private System.Windows.Forms.ContextMenuStrip cMenuDelMod;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.PanelControl pcRightMid;
        private DevExpress.XtraEditors.PanelControl pcRightButtom;
        /// <summary>
        /// A SplitterControl lets the user drag to resize the docked control next to it.
        /// </summary>
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraBars.BarButtonItem btnSetTime;
        private DevExpress.XtraEditors.PanelControl pcRightmiddlebottom;
        private DevExpress.XtraEditors.LabelControl lblIndicatorInfo;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        /// <summary>
        /// BarSubItem entries open drop-down menus whose links are other bar items, so the
        /// BarButtonItem fields can be grouped under them instead of all sitting on the bar.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem bt_SavMod;
        private DevExpress.XtraBars.BarSubItem bt_Modiy;
        private DevExpress.XtraBars.BarSubItem btnIndicataor;
        private DevExpress.XtraBars.BarSubItem btnData;
        private DevExpress.XtraBars.BarButtonItem barOpenTemplateItem;
        private DevExpress.XtraBars.BarButtonItem saveNewTemplateItem;
        private DevExpress.XtraBars.BarButtonItem btnAddNewRow;
        private DevExpress.XtraBars.BarButtonItem btnDel;
        private DevExpress.XtraBars.BarButtonItem btnRename;
        private DevExpress.XtraBars.BarButtonItem btnEditUnit;
        private DevExpress.XtraBars.BarButtonItem btnEditFormular;
        private DevExpress.XtraBars.BarButtonItem btnChangeFrequency;
        private DevExpress.XtraBars.BarButtonItem btnCalculChanges;
        private DevExpress.XtraBars.BarButtonItem btnSum;
        private DevExpress.XtraBars.BarButtonItem btnAverage;
        private DevExpress.XtraBars.BarButtonItem btnIndex;
        private DevExpress.XtraBars.BarButtonItem btnMathMehod;
        private DevExpress.XtraBars.BarSubItem btnColumnAdjust;
        private DevExpress.XtraBars.BarButtonItem btnPostpone;
        private DevExpress.XtraBars.BarButtonItem btnMakeupZone;
        private DevExpress.XtraBars.BarButtonItem btnReplace;
        private DevExpress.XtraBars.BarButtonItem btnCutByTime;
        private DevExpress.XtraBars.BarButtonItem barButtonItem33;
        private DevExpress.XtraBars.BarButtonItem btnIndicarosMerge;
        private DevExpress.XtraBars.BarButtonItem btnRound;
        private DevExpress.XtraBars.BarButtonItem btnZoneSum;
        private DevExpress.XtraBars.BarButtonItem btnStandard;
        private DevExpress.XtraBars.BarSubItem btnIndicatorCalculate;
        private DevExpress.XtraBars.BarButtonItem btnCalcaulateWithIndicator;
        private DevExpress.XtraBars.BarButtonItem btnCalculateWithConst;
        private DevExpress.XtraBars.BarButtonItem btnMutiIndicatorCalculte;
        private DevExpress.XtraBars.BarButtonItem btnIndicatorCopy;
        private DevExpress.XtraBars.BarButtonItem btnDataRotate;
        private DevExpress.XtraBars.BarButtonItem btnDataEmptyRow;
        private DevExpress.XtraBars.BarButtonItem btnDataFomat;
        private DevExpress.XtraBars.BarButtonItem btnDataStats;
        private DevExpress.XtraBars.BarButtonItem btnDataEditCell;
        private DevExpress.XtraBars.BarButtonItem btnDataNewObserver;
        private DevExpress.XtraBars.BarButtonItem btnDataDeleteCell;
        private DevExpress.XtraBars.BarButtonItem btnDataRevert;
        private DevExpress.XtraBars.BarButtonItem btnDataLocate;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditFormular;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFrequence;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemComputVariance;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSum;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemModifyYun;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemIndex;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMathFunction;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemColumnAdjust;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAfterPosition;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemReplace;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSupplementPeriod;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSubstractSample;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemIndicatorMerge;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemRound;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPeriodSum;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemStandard;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemIndicatorBetweenCompute;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemIndicatorConst;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMultiIndicator;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemIndicatorCopy;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDisplayEmpty;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSetDate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDateFormat;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemColumnWidth;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDataFormat;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDataStatitus;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemWatchPicture;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExport;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopySelected;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddWatchPoint;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditCell;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDeleteCell;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDataRestore;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDeleteColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit indicatorValuesItemTextEdit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuDataLocateItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private ZalroVo.Uctrol.CustomUserControl.CanCloseLabel canCloseLabel;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        /// <summary>
        /// BarToolbarsListItem expands into a checked list of the manager's toolbars, letting the
        /// user show or hide each one. BarListItem shows a list of strings as menu entries.
        /// </summary>
        private DevExpress.XtraBars.BarListItem barListItem2;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraEditors.PanelControl pcTreeZone;
        private DevExpress.XtraEditors.PanelControl panel1;
        private DevExpress.XtraEditors.PanelControl panel2;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        #endregion

        #region 字段
        /// <summary>
        /// Public and mutable, so any code holding the control may replace it. It is null until
        /// assigned, so readers need a fallback.
        /// </summary>
        public string _defaultNumDataFormat;

        /// <summary>
        /// Private constant, inlined wherever it is read, so changing it takes effect only after
        /// recompiling.
        /// </summary>
        private const int MarketWidth = 12;
        /// <summary>
        /// Starts null. A List accepts duplicates, so the same MacroIndicator can appear twice
        /// unless callers check before adding.
        /// </summary>
        private List<MacroIndicator> _currIndicators;//当前已选择的指标集合
        private MacroCatelog _topTabButtons;
        /// <summary>
        /// ExpandColumnWidth is exactly twice CollapsColumnWidth (360 versus 180), so moving a
        /// column from one width to the other doubles or halves it.
        /// </summary>
        private const int ExpandColumnWidth = 360;
        private const int CollapsColumnWidth = 180;

       
        /// <summary>
        /// Internal, so other classes in the assembly can use the same column name instead of
        /// repeating the literal. Every reference gets "DATE" compiled in.
        /// </summary>
        internal const string DATECOL_FIELDNAME = "DATE";
        private const string VALUECOL_PREFIXNAME = "Value";
        /// <summary>
        /// Held as a char rather than a string, so it can be passed straight to char-taking calls
        /// such as string.Split or IndexOf.
        /// </summary>
        private const char PropertyBreak = '$';

        /// <summary>
        /// 当前已选择指标的属性格式化实例集合
        /// </summary>
        public Uctrol.PopupWindow.FormatEntity[] NumDataFormats;

        /// <summary>
        /// Rectangular two-dimensional array: GetLength(0) gives the size of the first dimension
        /// and GetLength(1) the second. Value types stored in it are boxed, so reading them back
        /// needs a cast or unboxing to the exact stored type.
        /// </summary>
        private               object[,] _excelValues;
        private ChartControl _chartControl;

        #endregion

        #region 属性

        /// <summary>
        /// 指标时间日期列的基类
        /// </summary>
        private GridColumn _dateCol;

        /// <summary>
        /// Typed as object[], so each element must be cast back to its real type when read. A wrong
        /// cast throws InvalidCastException at run time rather than failing to compile.
        /// </summary>
        private object[] _selectNodesInfo;
        private List<MacroIndicator> _indicatorGridDataSource;

        /// <summary>
        /// Internal, so other classes in the assembly can read or replace the table directly. Like
        /// _oriValueDateList below, it stays null until assigned.
        /// </summary>
        internal DataTable _valueGridDataSource;
        internal List<DateTime> _oriValueDateList;

        internal TimeSettingResult _timeSettingResult;
        private MacroDataType _currTreeType;
        private JumpAction _jumpAction;

        /// <summary>
        /// 表示是否已经执行了提取操作
        /// </summary>
        public volatile bool _hasExtracted;

        /// <summary>
        /// Starts at 0, which is also a valid first index, so a zero alone does not show whether
        /// anything has been selected.
        /// </summary>
        private int _selectValueIndex;
        /// <summary>
        /// _isRotated and _isShowEmptyValue, like _hasExtracted above, are volatile: each read sees
        /// the latest write from any thread, and neither the compiler nor the runtime may cache or
        /// reorder these accesses. A check followed by a set is still two separate steps and is not
        /// atomic.
        /// </summary>
        internal volatile bool _isRotated;
        private volatile bool _isShowEmptyValue;
        public string _dateFormat;
        /// <summary>
        /// Keyed by MacroDataType, so each tree type maps to at most one IndicatorsContainer.
        /// Dictionary.Add throws ArgumentException on a repeated key and the indexer throws
        /// KeyNotFoundException on a missing one, while TryGetValue returns false instead. The
        /// dictionary itself is null until created.
        /// </summary>
        private Dictionary<MacroDataType, IndicatorsContainer> _dicTreeZoneMap;
        private IndicatorsContainer _currTreeContainer;

        /// <summary>
        /// Plain, non-volatile bools that start false, unlike the three volatile flags above.
        /// </summary>
        private bool _topBtnCreated;
        private bool _chartCreated;

        #endregion

        #region 保存配置
        /// <summary>
        /// The explicit false equals the default for bool, so the initializer changes nothing at
        /// run time.
        /// </summary>
        private bool IsSaveConfig = false;
        #endregion

        #region 搜索及选择
        private SearchIndicatorTextBox searchTextBox;
        private Panel searchPanel;
        private Uctrol.PopupWindow.ImageButton btnTopSearch;

        private List<MacroIndicatorValue> macroIndicatorValueList;
        private bool IsMultySelected;
        /// <summary>
        /// An int[] has no fixed length in its type, so code indexing it relies on the array having
        /// been created with enough elements. It starts null.
        /// </summary>
        private int[] firstSelectCellLocation;
        private bool isGridHeadClick;
        private GridColumn firstSelectColumn;

        private MacroIndicator _downInfo;
        /// <summary>
        /// GridHitInfo is DevExpress's hit-test result for a point in a grid view, reporting the
        /// row handle, the column and the area under that point. Keeping one from the mouse-down
        /// and one from the mouse-up lets the two points be compared.
        /// </summary>
        private GridHitInfo _downHitInfo;
        private GridHitInfo _upHitInfo;
        /// <summary>
        /// _startIndex starts at 0 and _selectRows at null, so a row index of 0 and an absent
        /// selection are distinct states only through the array.
        /// </summary>
        private int _startIndex;
        private int[] _selectRows;

        /// <summary>
        /// Public and null until assigned. With the default comparer, string keys compare ordinally
        /// and case-sensitively, so "A" and "a" would be separate entries.
        /// </summary>
        public Dictionary<string, bool> DicIndicatorItems;
        #endregion
    }
}
