/*
 * Shows a selected special topic as a filter layout plus an optional block tree, and turns the
 * current filter values and checked blocks into an =EM_ST(...) formula written into cell A1 of a
 * new Excel worksheet. ShowSpecialTopicForModSpecialtopic drives setup through SetBaseFormState:
 * InitStatus sets the global topic type from the category prefix, NewLayout builds the filter
 * controls into panel1, InitBlockStatus picks a default block category and SetBlockShowState binds
 * and shows or hides the tree in panel2. The insert button runs CombinationString, which reads the
 * filters through GetFilterMode and GetEffectiveFilters and the tree through GetTreeListcode;
 * setExpress shortens formulas of 255 characters or more. State is shared through statics:
 * StaticSpecialManager, CommonService.TypeName and IsShowBlock, and the column and parameter
 * tables on CreateSpecialControl that GetSpecialSerialObject reads. CommonContant and
 * LayoutlHelper must be assigned before a topic is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Xml;
using Microsoft.Office.Interop.Excel;
using WellaNia.XtraEditors;
using TorroVan.BlockTreeList;
using RenreLin.ST;
using TalreRo.SpecialEntity.Entity;
using GalraNix.Helper;
using GalraNix.Globals;
using RenreLin.OfficeData;
using TalreRo.SpecialCommon;
using LanraVel;
using TalreRo.SpecialEntity.Delegate;
using System.Data.Common;
using RenreLin.Utils;
using CyriTo;
using TalreRo.Data;
using TalreRo.BaseControls;
using TalreRo.Entity;
using TorroVan.Utils;

namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// Marked COM-visible so the public members of this control can be reached through COM interop.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SpecialManager : ControlBase
    {
        #region 
        /// <summary>
        /// Message number that WndProc compares incoming window messages against; receiving it ends
        /// the processing state set by btnadd_Click.
        /// </summary>
        private const int WM_COPYDATA = 258;

        /// <summary>
        /// 静态专题管理类，共用
        /// </summary>
        public static SpecialManager StaticSpecialManager = null;
        /// <summary>
        /// Overwritten on every ShowSpecialTopicForModSpecialtopic call with the binding that was
        /// passed in.
        /// </summary>
        public static BindingType StaticBindingType;

        /// <summary>
        /// 专题类型实体
        /// </summary>
        private ModSpecialtopic _modSpecialtopic = null;
        /// <summary>
        /// Loader queried by GetModSpecialtopicFromDataRow; it must be assigned before that method
        /// is called.
        /// </summary>
        public TalreRo.Data.LoadSpecialData LoadSpecialData = null;
        public BindingType BindingType;

        /// <summary>
        /// Shared context read by almost every method (App, page info, block maps, same-code map).
        /// It must be set before a topic is shown, otherwise the path combine and block handling
        /// fail.
        /// </summary>
        public TalreRo.SpecialCommon.CommonContant CommonContant;
        /// <summary>
        /// Copied into the layout's AllowFilter each time a topic is shown.
        /// </summary>
        public bool AllFilter;

        /// <summary>
        /// Block category for the current topic. InitBlockStatus sets it from the topic type, and
        /// SetBlockShowState may replace it with a category mapped from the topic code.
        /// </summary>
        private EBlockCategory _gategoryCode;
        /// <summary>
        /// Category of the previously shown topic, captured in SetBaseFormState before
        /// InitBlockStatus changes _gategoryCode. While the two are equal, the tree is not rebound.
        /// </summary>
        private EBlockCategory _oldEBlockCategory;
        public TalreRo.SpecialCommon.LayoutlHelper LayoutlHelper;
        /// <summary>
        /// Layout control for the current topic. NewLayout replaces it; btnadd_Click and
        /// CombinationString read its ModSpecialtopic.
        /// </summary>
        private TalreRo.SpecialLayoutDetails _specialLayoutDetails;
        private string _dataSourcePath;
        private bool _isShowBlock;

        /// <summary>
        /// Non-null grid columns captured by GetSpecialSerialObject. GetColumGroups and GetOrders
        /// iterate it, so that method must have filled it first.
        /// </summary>
        private List<GridColumn> list;

        public SpeicalPageInfo SpeicalPageInfo;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hosts the filter layout built by NewLayout. GetFilterMode reads its first child.
        /// </summary>
        public System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Hosts the block tree. Its Visible flag decides whether tree codes and checked keys go
        /// into the output.
        /// </summary>
        public System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Button btnadd;
        private SpecialTreeList specialblockTreeList;

        /// <summary>
        /// 是否要显示板块
        /// </summary>
        public bool IsShowBlock
        {
            // Set by SetBlockShowState from the topic's IsShowBlock flag.
            get { return _isShowBlock; }
            set { _isShowBlock = value; }
        }

        /// <summary>
        /// word 显示代码
        /// </summary>
        private string codename = string.Empty;

        /// <summary>
        /// word 显示代码
        /// </summary>
        public string Codename
        {
            get { return codename; }
            set { codename = value; }
        }

        /// <summary>
        /// Recomputed on every read. Each read also refreshes listmode through GetFilterMode.
        /// </summary>
        public string ConstructorString
        {
            get
            {
                return CombinationString();
            }
        }

        private SpecialParamObject specialParam;

        public SpecialParamObject SpecialParam
        {
            get { return specialParam; }
            set { specialParam = value; }
        }

        Dictionary<string, SpecialParamObject> dir = new Dictionary<string, SpecialParamObject>();

        /// <summary>
        /// Used by GetEffectiveFilters: when it has entries, a filter with no responding column
        /// whose BindParam is not a key gets dropped. When it is empty, nothing is dropped by this
        /// rule.
        /// </summary>
        protected Dictionary<string, string> FilterKeys = new Dictionary<string, string>();
        /// <summary>
        /// 在Excel中插入专题数据源，封装复制信息
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;

        }

        public delegate void SetExpression(string expression);

        #endregion

        /// <summary>
        /// Starts with an empty layout so btnadd_Click can run its null check before any topic is
        /// shown. NewLayout later swaps in a built layout.
        /// </summary>
        public SpecialManager()
        {
            InitializeComponent();
            _specialLayoutDetails = new TalreRo.SpecialLayoutDetails();
            btnadd.Click += new EventHandler(btnadd_Click);
        }

        /// <summary>
        /// On the matching message the button is restored and the message is consumed without
        /// reaching the base procedure. Every other message goes to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                btnadd.Enabled = true;
                btnadd.Text = SpecialConstData.addinformation;
                return;
            }
            base.WndProc(ref m);
        }

        #region 公共方法和属性

        /// <summary>
        /// 初始化静态支持实体
        /// </summary>
        public static void InitStaticSpecialManager()
        {
            // Makes repeat calls no-ops, so the shared instance is built once.
            if (StaticSpecialManager != null)
                return;
            StaticSpecialManager = new SpecialManager();
            StaticSpecialManager.LayoutlHelper = new LayoutlHelper();
            StaticSpecialManager.LoadSpecialData = new LoadSpecialData();
            // The helper and the manager share one loader instance.
            StaticSpecialManager.LayoutlHelper.LoadSpecialData = StaticSpecialManager.LoadSpecialData;
            StaticSpecialManager.CommonContant = new CommonContant();
        }

        public static void DisposeStaticSpecialManager()
        {
            // Disposes the instance created by InitStaticSpecialManager; it must have been created
            // first.
            StaticSpecialManager.Dispose();
        }

        /// <summary>
        /// Main entry for showing a topic. It clears panel1, resets the button, and returns with
        /// panel1 empty when bt.Entity is not a ModSpecialtopic. Any exception is logged and
        /// swallowed, which can leave the panel partly built.
        /// </summary>
        public void ShowSpecialTopicForModSpecialtopic(BindingType bt)
        {
            StaticBindingType = bt;
            try
            {
                panel1.Controls.Clear();
                btnadd.Enabled = true;
                btnadd.Text = SpecialConstData.addinformation;
                // CommonContant must already be assigned here, otherwise this throws and the whole
                // display is abandoned.
                _dataSourcePath = System.IO.Path.Combine(CommonContant.App.SdataDir, "SpecialReports");
                _modSpecialtopic = bt.Entity as ModSpecialtopic;
                if (_modSpecialtopic == null)
                {
                    return;
                }

                if (_modSpecialtopic != null)
                {
                    // Returns false when NewLayout produced no layout control. Because this runs
                    // before the docking below, the later Dock and Visible settings override those
                    // made in SetBlockShowState.
                    bool blnSuccess = SetBaseFormState(_modSpecialtopic, null);

                    if (!blnSuccess)
                    {
                        panel1.Visible = false;
                        panel2.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        panel2.Dock = DockStyle.Fill;
                        panel1.Visible = true;
                    }
                    _specialLayoutDetails.ModSpecialtopic = _modSpecialtopic;
                    _specialLayoutDetails.AllowFilter = AllFilter;
                    // Only a layout without a SpecialManager is given the shared context and
                    // helper.
                    if (_specialLayoutDetails.SpecialManager == null)
                    {
                        _specialLayoutDetails.CommonContant = CommonContant;
                        _specialLayoutDetails.LayoutlHelper = LayoutlHelper;
                    }


                    // TypeName was just set by InitStatus inside SetBaseFormState. Both branches
                    // attach the topic to the layout and reset ObjDataIndex.
                    if (CommonService.TypeName != CommonService.SpeicalType.MacIndustry)
                    {
                        ShowNewForm(_modSpecialtopic);
                    }
                    else
                    {
                        ShowNewMacForm(_modSpecialtopic);
                    }

                    _specialLayoutDetails.BlnAddUi = false;
                    _specialLayoutDetails.Dock = DockStyle.Fill;
                    // Adds the layout that NewLayout stored in _specialLayoutDetails, so it fills
                    // panel1 next to any controls BuildControl placed there.
                    panel1.Controls.Add(_specialLayoutDetails);

                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 装载Mac行业专题数据
        /// </summary>
        /// <param name="oSpecialtopic"></param>
        private void ShowNewMacForm(ModSpecialtopic oSpecialtopic)
        {
            // Same steps as ShowNewForm for topics typed MacIndustry, taking the topic already
            // typed as ModSpecialtopic.
            try
            {
                ModSpecialtopic par = oSpecialtopic;
                _specialLayoutDetails.ModSpecialtopic = par;
                _modSpecialtopic = par;
                CommonContant.ObjDataIndex = 0;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 装载专题数据
        /// </summary>
        /// <param name="o"></param>
        public void ShowNewForm(object o)
        {
            // The argument is cast with 'as', so a non-ModSpecialtopic object leaves both the
            // layout's topic and _modSpecialtopic null.
            try
            {
                ModSpecialtopic par = o as ModSpecialtopic;
                _specialLayoutDetails.ModSpecialtopic = par;
                _modSpecialtopic = par;
                // Resets the shared data index to 0 for the newly shown topic.
                CommonContant.ObjDataIndex = 0;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // Besides the standard log, the message and stack trace also go to
                // CommonService.Log.
                CommonService.Log(ex.Message + ex.StackTrace);
            }

        }


        /// <summary>
        /// 设置基础专题的状态
        /// </summary>
        /// <param name="modSpecialtopic"></param>
        /// <param name="filepath"></param>
        private bool SetBaseFormState(ModSpecialtopic modSpecialtopic, string filepath)
        {
            // The call order matters. InitStatus sets TypeName, which NewLayout copies into
            // ReportTypeName and InitBlockStatus switches on. The old category is captured before
            // InitBlockStatus overwrites _gategoryCode, and SetBlockShowState then compares the
            // two. CateGoryCode needs at least three characters, or Substring throws to the
            // caller's catch.
            bool blnSuccess = true;
            InitStatus(modSpecialtopic.CateGoryCode.Substring(0, 3));
            blnSuccess = BuildLayout(modSpecialtopic.SpecialTopicCode);
            _oldEBlockCategory = _gategoryCode;
            InitBlockStatus();
            //板块设置
            SetBlockShowState(modSpecialtopic);
            return blnSuccess;
        }

        #endregion

        #region 板块状态改变时间

        /// <summary>
        /// 板块状态改变处理
        /// </summary>
        /// <param name="modSpecialtopic"></param>
        private void SetBlockShowState(ModSpecialtopic modSpecialtopic)
        {
            // Binds, checks and shows or hides the block tree for the topic. It updates the global
            // IsShowBlock flag, and BeginUpdate/EndUpdate batch the tree changes.
            try
            {
                // Page info is created on first use. ReceiveFilter later reads CurModSpecialtopic
                // from it.
                if (CommonContant.CurSpeicalPageInfo == null)
                {
                    CommonContant.CurSpeicalPageInfo = new SpeicalPageInfo();
                }
                CommonContant.CurSpeicalPageInfo.CurModSpecialtopic = modSpecialtopic;
                specialblockTreeList.treeList.BeginUpdate();
                // Cleared for every topic; only a Ggg topic mapped to MAPANDREVERSE sets it back
                // to true.
                CommonContant.BlnManageComp = false;
                // Only the value 1 shows the tree; any other value takes the hide branch.
                if (modSpecialtopic.IsShowBlock == 1) //显示板块
                {
                    if (CommonService.TypeName == CommonService.SpeicalType.Ggg)
                    {
                        // A topic code found in the map overrides the default category. The rebind
                        // check then compares the mapped category with the previous topic's
                        // category.
                        if (CommonContant.SpecialBlockForSpecialTopicCodes.ContainsKey(modSpecialtopic.SpecialTopicCode))
                        {
                            EBlockCategory ebcCategory = CommonContant.SpecialBlockForSpecialTopicCodes[modSpecialtopic.SpecialTopicCode];
                            _gategoryCode = ebcCategory;

                            //在管地图
                            CommonContant.BlnManageComp = ebcCategory == EBlockCategory.MAPANDREVERSE;

                            if (_oldEBlockCategory != _gategoryCode)
                            {
                                specialblockTreeList.BindSysTreeList(ebcCategory);

                            }
                            // One mapped category checks a fixed node id. Every other mapped
                            // category checks the node whose id is the category's GetHashCode as a
                            // string.
                            if (ebcCategory == EBlockCategory.SpecialIndustryChainAndPortfolioIndex)
                            {
                                specialblockTreeList.SetSpeicalNodeCheckState("302001");
                            }
                            else
                                specialblockTreeList.SetSpeicalNodeCheckState(ebcCategory.GetHashCode().ToString());
                            
                        }
                        else
                        {
                            // Unmapped Ggg topics keep the SwsigIndustry default from
                            // InitBlockStatus, bind that tree only when the category changed, and
                            // always check node "507013".
                            if (_oldEBlockCategory != _gategoryCode)
                            {
                                specialblockTreeList.EmShowUserBlockRoot = true;
                                specialblockTreeList.EmOnlyShowSysBlock = false;
                                specialblockTreeList.BindSysTreeList(EBlockCategory.SwsigIndustry);
                            }
                            specialblockTreeList.SetSpeicalNodeCheckState("507013");
                        }

                    }
                    else if (CommonService.TypeName == CommonService.SpeicalType.Jgfxzand)
                    {
                        // For Jgfxzand, rebinding needs the mapped category to differ from both
                        // the current default (WisdomBase) and the previous category. An unmapped
                        // topic binds and checks nothing.
                        if (CommonContant.SpecialBlockForSpecialTopicCodes.ContainsKey(modSpecialtopic.SpecialTopicCode))
                        {
                            EBlockCategory ebcCategory = CommonContant.SpecialBlockForSpecialTopicCodes[modSpecialtopic.SpecialTopicCode];
                            if (_gategoryCode != ebcCategory)
                            {
                                _gategoryCode = ebcCategory;
                                if (_oldEBlockCategory != _gategoryCode)
                                {
                                    specialblockTreeList.EmShowUserBlockRoot = true;
                                    specialblockTreeList.EmOnlyShowSysBlock = false;
                                    specialblockTreeList.BindSysTreeList(ebcCategory);
                                }

                            }

                            specialblockTreeList.SetSpeicalNodeCheckState(ebcCategory.GetHashCode().ToString());
                        }

                    }

                    else
                    {
                        // Normal topics get HySum from InitBlockStatus. MacIndustry,
                        // OverseasWisdomBase and ETF topics are not handled there, so they keep
                        // whatever category the previous topic left and only rebind if that
                        // differs from the old one.
                        if (_gategoryCode == EBlockCategory.HySum)
                        {
                            if (_oldEBlockCategory != _gategoryCode)
                            {
                                specialblockTreeList.EmShowUserBlockRoot = true;
                                specialblockTreeList.EmOnlyShowSysBlock = false;
                                specialblockTreeList.BindSysTreeList(_gategoryCode);
                            }
                            specialblockTreeList.SetSpeicalNodeCheckState("001004");
                        }
                        else
                        {
                            if (_oldEBlockCategory != _gategoryCode)
                            {
                                specialblockTreeList.BindSysTreeList(_gategoryCode);
                            }
                        }

                    }
                    // Showing the tree docks the layout at the top and makes panel2 visible, which
                    // turns on tree codes in CombinationString and checked keys in
                    // GetSpecialSerialObject.
                    panel2.Visible = true;
                    panel1.Dock = DockStyle.Top;
                    IsShowBlock = true;
                    TalreRo.SpecialCommon.CommonService.IsShowBlock = true;
                }
                else //不显示板块
                {
                    // The tree is still rebound when the category changed, so it matches the topic
                    // even while hidden.
                    if (_oldEBlockCategory != _gategoryCode)
                    {
                        specialblockTreeList.EmShowUserBlockRoot = true;
                        specialblockTreeList.EmOnlyShowSysBlock = false;
                        specialblockTreeList.BindSysTreeList(_gategoryCode);

                    }
                    IsShowBlock = false;
                    panel2.Visible = false;
                    panel1.Dock = DockStyle.Fill;
                    TalreRo.SpecialCommon.CommonService.IsShowBlock = false;
                }

                // Expands only the first root, and only when the tree is shown and has nodes.
                if (IsShowBlock && specialblockTreeList.treeList.Nodes.Count > 0)
                {
                    specialblockTreeList.treeList.Nodes[0].Expanded = true;
                }
                specialblockTreeList.treeList.EndUpdate();
            }
            catch (Exception ex)
            {
                // Logged and swallowed; when it fires, EndUpdate above is not reached.
                LogHelper.Error("板块加载异常", ex);

            }
        }
        /// <summary>
        ///  初始化状态
        /// </summary>
        private void InitStatus(string type)
        {
            // Copies IsShowBlock before SetBlockShowState updates it, so for a moment the global
            // flag holds the previous topic's value.
            TalreRo.SpecialCommon.CommonService.IsShowBlock = IsShowBlock;
            //Report
            switch (type)
            {
                case "120":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacIndustry;
                    break;
                case "122":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacIndustry;
                    break;
                case "105":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacIndustry;
                    break;
                case "117":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacIndustry;
                    break;
                case "121":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacIndustry;
                    break;
                case "107":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.Ggg;
                    break;
                case "109":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.Jgfxzand;
                    break;
                case "102":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.Normal;
                    break;
                case "111":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.OverseasWisdomBase;
                    break;
                case "113":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.ETF;

                    break;
                default:
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.Normal;
                    break;
            }

        }

        /// <summary>
        ///  创建布局
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private bool BuildLayout(string filepath)
        {


            // The topic code is passed on as the layout path.
            return NewLayout(filepath);
        }

        /// <summary>
        /// 创建布局对象(新的架构方式)
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private bool NewLayout(string filepath)
        {
            // Two listed topic codes get a blank layout control instead of one built from the XML,
            // so BuildControl adds nothing to panel1 for them. A null layout returns false, and
            // the caller then hides panel1.
            XmlNodeList nlArray = LayoutlHelper.GetLayoutRoot(this, filepath, null);
            TalreRo.SpecialLayoutDetails oRpt = null;
            if (filepath.Contains("100000000014841") || filepath.Contains("100000000014842"))
            {
                oRpt = new TalreRo.SpecialLayoutDetails();
            }
            else
            {
                CreateSpecialControl.BuildControl(panel1, nlArray, CommonContant, LayoutlHelper, out oRpt);
            }
            
            if (oRpt == null)
                return false;
            // Each newly built layout is subscribed to the empty handler below and sized to panel1
            // before it replaces _specialLayoutDetails.
            oRpt.RequestComplete += LayoutRequestComplete;
            oRpt.Dock = DockStyle.Fill;
            oRpt.EMName = null;
            oRpt.Location = new System.Drawing.Point(0, 0);
            oRpt.Name = "layout";
            oRpt.Size = this.panel1.Size;
            oRpt.TabIndex = 0;
            oRpt.ReportTypeName = CommonService.TypeName;
            oRpt.BringToFront();
            oRpt.OwnContainer = this.panel1;
            _specialLayoutDetails = oRpt;
            return true;
        }

        /// <summary>
        /// Handler for the layout's RequestComplete event; it takes no action.
        /// </summary>
        private void LayoutRequestComplete()
        {
        }

        /// <summary>
        /// 初始化板块使用
        /// </summary>
        private void InitBlockStatus()
        {
            // Only three topic types get a default category. Other types leave _gategoryCode
            // unchanged from the previous topic.
            switch (CommonService.TypeName)
            {
                case CommonService.SpeicalType.Jgfxzand:
                    _gategoryCode = EBlockCategory.WisdomBase;

                    break;
                case CommonService.SpeicalType.Normal:
                    _gategoryCode = EBlockCategory.HySum;

                    break;
                case CommonService.SpeicalType.Ggg:
                    _gategoryCode = EBlockCategory.SwsigIndustry;

                    break;
            }

        }
        #endregion

        #region 其他方法

        /// <summary>
        /// Returns null for a null code or when no row is found. SpecialTopicCode uses ToString
        /// directly, while the other columns go through ConvertUtil.
        /// </summary>
        public ModSpecialtopic GetModSpecialtopicFromDataRow(string code)
        {
            if (code == null)
            {
                return null;
            }
            DataRow dr = LoadSpecialData.GetModSpecialtopicForSpecialtopicCode(code);
            if (dr == null)
            {
                return null;
            }
            return new ModSpecialtopic
            {
                CateGoryCode = ConvertUtil.Parsestring(dr["CATEGORYCODE"]),
                SpecialTopicName = ConvertUtil.Parsestring(dr["SPECIALTOPICNAME"]),
                SpecialTopicCode = dr["SPECIALTOPICCODE"].ToString(),
                SortCode = ConvertUtil.ParseInt(dr["SORTCODE"]),
                ConfigFileName = ConvertUtil.Parsestring(dr["CONFIGFILENAME"]),
                IsShowBlock = ConvertUtil.ParseInt(dr["ISSHOWBLOCK"]),
                IsImportant = ConvertUtil.ParseInt(dr["IMPORTANT"])
            };

        }

        /// <summary>
        /// Follows the same-code map until it reaches a code that is not a key, recursing once per
        /// hop. For example, with A→B and B→C, input A returns C. An empty map or an unknown code
        /// returns the input unchanged.
        /// </summary>
        public string NewModSpecialpic(string code)
        {
            if (CommonContant.SameSpecialCodes.Count == 0)
            {
                return code;
            }
            try
            {
                if (CommonContant.SameSpecialCodes.ContainsKey(code))
                {
                    code = CommonContant.SameSpecialCodes[code];
                    if (CommonContant.SameSpecialCodes.ContainsKey(code))
                    {
                        return NewModSpecialpic(code);
                    }
                    return code;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as a null code passed to ContainsKey, are logged and the code
                // reached so far is returned.
                LogHelper.Error(ex);
            }
            return code;
        }
        #endregion

        #region 增加专题(通过EXCEL插入专题)
        /// <summary>
        /// 增加专题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnadd_Click(object sender, EventArgs e)
        {
            // A topic with a code must be selected; otherwise the user gets a message box and
            // nothing is written.
            if (_specialLayoutDetails.ModSpecialtopic == null || string.IsNullOrEmpty(_specialLayoutDetails.ModSpecialtopic.SpecialTopicCode))
            {
                IApp app = ServiceHelper.GetService<IApp>();
                app.ShowMessageBox("错误", "请选择专题!", MessageBoxButtonType.OK, MessageBoxFormType.Information);
                return;
            }
            try
            {
                // Publishes this instance and its window handle through statics, then puts the
                // button into the processing state. Only the WndProc message puts it back, and the
                // catch below only logs, so a failure leaves the button disabled.
                StaticSpecialManager = this;
                ST.SpecialStaticData.SpecialHandle = (int)this.Handle;
                this.btnadd.Enabled = false;
                this.btnadd.Text = SpecialConstData.processing;
                string expression = GetNewCombinationString();

                Range r = null;
                // Creates a sheet named after the current node. Assigning the formula text to
                // Value2 of A1 enters it as an Excel formula.
                Worksheet sheet = ExcelHelper.CreateNewWorkSheet(SpecialConstData.currentNodeText);
                r = sheet.get_Range("A1");
                r.Value2 = expression;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Formulas of 255 characters or more go through setExpress, which moves long arguments
        /// into cells of a hidden sheet.
        /// </summary>
        private string GetNewCombinationString()
        {
            string express = CombinationString();
            if (express.Length >= 255)
            {
                express = setExpress(express);
            }
            return express;
        }

        /// <summary>
        /// Shortens the formula. Long arguments containing '#' are written into row 1 of a very
        /// hidden sheet named node text + "参数", created if missing. The comma-separated pieces that
        /// held those arguments are replaced with references to those cells.
        /// </summary>
        private string setExpress(string express)
        {
            Dictionary<string, string> nameDir = new Dictionary<string, string>();
            Worksheet Sheets = null;
            Range r = null;

            foreach (Worksheet sheet in ExcelGlobal.Application.ActiveWorkbook.Worksheets)
            {
                if (sheet.Name == (SpecialConstData.currentNodeText + "参数"))
                {
                    Sheets = sheet;
                    break;
                }
            }

            if (Sheets == null)
            {
                Sheets = ExcelHelper.CreateNewWorkSheet(SpecialConstData.currentNodeText + "参数");
            }
            Sheets.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;

            Sheets.ClearArrows();

            List<string> names = new List<string>();
            List<string> targets = new List<string>();
            char[] arr = new char[] { ',' };

            // Splits the whole formula into comma pieces; the replaced pieces are rejoined later.
            string[] oriSer = express.Split(arr);
            names.Add("A");
            names.Add("B");
            names.Add("C");

            // Takes the text after the first '(' with trailing ')' removed. Any argument longer
            // than 100 characters, with its quotes stripped, becomes a target.
            int index = express.IndexOf('(') + 1;
            string oriTar = express.Substring(index).TrimEnd(')');//取出包含后面的数据
            arr = new char[] { ',' };

            string[] dirSer = oriTar.Split(arr);
            for (int i = 0; i < dirSer.Length; i++)
            {
                if (dirSer[i].Length > 100)
                {
                    dirSer[i] = dirSer[i].Replace("\"", "");
                    targets.Add(dirSer[i]);
                }
            }

            // The column letter comes from the target's index in targets, so a target without '#'
            // still uses up its letter. Example: =EM_ST("X","a#…#","c") with a 150-character
            // middle argument writes it to A1 and returns =EM_ST("X",Node参数!A1,"c").
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i].Contains(@"#"))
                {
                    string[,] temp = new string[1, 1];
                    temp[0, 0] = targets[i];
                    string tempAddress = names[i] + "1";
                    r = Sheets.get_Range(tempAddress);
                    // The value is written as a 1x1 array, and Missing is passed for the range
                    // value type.
                    r.set_Value(System.Reflection.Missing.Value, temp);
                    // Duplicate target text keeps the first address, so every piece that contains
                    // it points to that cell.
                    if (!nameDir.ContainsKey(targets[i]))
                    {
                        nameDir.Add(targets[i], tempAddress);
                    }
                }
            }


            foreach (KeyValuePair<string, string> tempName in nameDir)
            {
                for (int j = 0; j < oriSer.Length; j++)
                {
                    if (oriSer[j].Contains(tempName.Key))
                    {
                        oriSer[j] = SpecialConstData.currentNodeText + "参数!" + tempName.Value;
                    }
                }
            }
            StringBuilder sbExpress = new StringBuilder();
            for (int i = 0; i < oriSer.Length; i++)
            {
                sbExpress.Append(oriSer[i]);
                if (i < oriSer.Length - 1)
                    sbExpress.Append(",");
            }
            // Replacing the last piece also removes its closing ')', so one is appended when none
            // is left.
            if (!sbExpress.ToString().Contains(")"))
            {
                sbExpress.Append(")");
            }
            return sbExpress.ToString();
        }

        #endregion

        #region 返回拼组字符串

        /// <summary>
        /// Returns "" while the tree is hidden. Otherwise each checked node id is followed by '$',
        /// so ids 1 and 2 give "1$2$".
        /// </summary>
        private string GetTreeListcode()
        {
            if (!panel2.Visible)
                return "";
            StringBuilder sb = new StringBuilder();
            List<string> list = specialblockTreeList.GetCheckedNodeIds();
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append(list[i].ToString());
                sb.Append("$");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the request object from the static tables on CreateSpecialControl and the current
        /// UI. It also stores the filtered column list that GetColumGroups and GetOrders depend on.
        /// </summary>
        public SpecialParamObject GetSpecialSerialObject()
        {
            SpecialParamObject obj = new SpecialParamObject();
            list = CreateSpecialControl.gridcolumn.FindAll(
                    delegate(GridColumn gc)
                    {
                        return gc != null;

                    });
            if (list == null)
            {
                return null;
            }

            // Refreshes listmode from the layout; only its non-null entries are kept.
            GetFilterMode();
            if (listmode != null)
            {
                obj.ListFilterMode =
                    listmode.FindAll(
                        delegate(FilterMode x)
                        {
                            return x != null;

                        });
            }

            obj.Fields = new List<string>();
            foreach (KeyValuePair<string, string> itemss in CreateSpecialControl.columnname)
            {
                obj.Fields.Add(itemss.Key);
            }
            // Each optional key overrides one setting. Boolean entries use Convert.ToBoolean,
            // which accepts only "true" or "false" in any case and throws FormatException
            // otherwise. PageCount uses Convert.ToInt32.
            if (CreateSpecialControl.dirparam.Count > 0)
            {
                if (CreateSpecialControl.dirparam.ContainsKey("DataSourceName"))
                {
                    obj.DataSourceName = CreateSpecialControl.dirparam["DataSourceName"];
                }
                if (CreateSpecialControl.dirparam.ContainsKey("StatisticsEngName"))
                {
                    obj.StatisticsEngName = CreateSpecialControl.dirparam["StatisticsEngName"];
                }
                if (CreateSpecialControl.dirparam.ContainsKey("NeedToGroup"))
                {
                    obj.NeedToGroup = Convert.ToBoolean(CreateSpecialControl.dirparam["NeedToGroup"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("PageCount"))
                {
                    obj.Pagecount = Convert.ToInt32(CreateSpecialControl.dirparam["PageCount"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("Block"))
                {
                    obj.Block = Convert.ToBoolean(CreateSpecialControl.dirparam["Block"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("BlockColumnName"))
                {
                    obj.BlockColumnName = CreateSpecialControl.dirparam["BlockColumnName"];
                }
                if (CreateSpecialControl.dirparam.ContainsKey("BlnRemoteFilterBlock"))
                {
                    obj.BlnRemoteFilterBlock = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnRemoteFilterBlock"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("NativeRespond"))
                {
                    obj.NativeRespond = Convert.ToBoolean(CreateSpecialControl.dirparam["NativeRespond"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("BlnCompoundGrowthRate"))
                {
                    obj.BlnCompoundGrowthRate = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnCompoundGrowthRate"]);
                }

                if (CreateSpecialControl.dirparam.ContainsKey("BlnCompoundAverage"))
                {
                    obj.BlnCompoundAverage = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnCompoundAverage"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("TogetherInTopOrEnd"))
                {
                    obj.TogetherInTopOrEnd = Convert.ToBoolean(CreateSpecialControl.dirparam["TogetherInTopOrEnd"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("ColumnsAsc"))
                {
                    obj.ColumnsAsc = Convert.ToBoolean(CreateSpecialControl.dirparam["ColumnsAsc"]);
                }
                if (CreateSpecialControl.dirparam.ContainsKey("BlnOverCaption"))
                {
                    obj.BlnOverCaption = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnOverCaption"]);
                }

                if (CreateSpecialControl.dirparam.ContainsKey("TogetherName"))
                {
                    obj.TogetherName = CreateSpecialControl.dirparam["TogetherName"];
                }
                if (CreateSpecialControl.dirparam.ContainsKey("TogetherBandCaption"))
                {
                    obj.TogetherBandCaption = CreateSpecialControl.dirparam["TogetherBandCaption"];
                }
                if (CreateSpecialControl.dirparam.ContainsKey("RptRequestConnString"))
                {
                    obj.RptRequestConnString = CreateSpecialControl.dirparam["RptRequestConnString"];
                }
            }

            obj.ColumGroups = GetColumGroups();
            obj.Orders = GetOrders();
            // Sets the global client type to Excel, which ReceiveFilter checks.
            TalreRo.SpecialCommon.CommonService.ISCLIENT = ClientType.SCEXECL;

            CommonContant.SpecialBlockTreeList = specialblockTreeList;
            obj.ScommonContant = CommonContant;

            obj.IsHandle = ST.SpecialStaticData.IsBand;
            if (panel2.Visible)
            {
                // Checked keys are added only when the block tree is visible.
                obj.Keys = specialblockTreeList.CheckedChildNodes.Keys;
            }
            obj.Columnname = CreateSpecialControl.columnname;
            obj.GridColumn = CreateSpecialControl.gridcolumn.ToArray();
            ReceiveFilter(obj);
            return obj;
        }

        /// <summary>
        /// 刷新之前判断是否能否发送到指定窗口
        /// </summary>
        /// <param name="spobj"></param>
        public void ReceiveFilter(SpecialParamObject spobj)
        {

            if (CreateSpecialControl.gridcolumn == null)
            {
                CommonService.Log(new Exception("数据源没有配置,或者配置有错误,请重新配置"));
                return;
            }

            if (spobj.ListFilterMode == null)
            {
                return;
            }


            if (CommonService.ISCLIENT == ClientType.SCEXECL)
            {
                if (!Authentication.IsDebtMember)
                {
                    if (CommonContant.CurSpeicalPageInfo.CurModSpecialtopic.SpecialTopicCode == "100000000013421")
                    {
                        RefreshForm refreshForm = new RefreshForm(ShowMessageBox);
                    }
                }

            }

        }

        public void ShowMessageBox()
        {
            // Permission notice shown through the shared App service.
            CommonContant.App.ShowMessageBox("提醒", "您没有此功能权限！", MessageBoxButtonType.OK, default(MessageBoxFormType));
        }

        /// <summary>
        /// Maps each group type to a column name; a later column with the same type overwrites an
        /// earlier one. Returns null when no column is grouped.
        /// </summary>
        private Dictionary<GROUPTYPE, string> GetColumGroups()
        {
            Dictionary<GROUPTYPE, string> ordtor = new Dictionary<GROUPTYPE, string>();
            foreach (GridColumn obj in list)
            {
                if (obj.IsGroup != GROUPTYPE.NoGroup)
                {
                    ordtor[obj.IsGroup] = obj.Name;
                }

            }
            if (ordtor.Count > 0)
            {
                return ordtor;
            }
            return null;
        }
        string StrOrderValue = null;
        /// <summary>
        /// Maps each ordered column's name to its IsAsc flag in column order. Returns null when no
        /// column has OrderBy set.
        /// </summary>
        protected Dictionary<string, bool> GetOrders()
        {
            Dictionary<string, bool> ordtor = null;

            foreach (GridColumn obj in list)
            {
                if (obj.OrderBy)
                {
                    if (ordtor == null)
                    {
                        ordtor = new Dictionary<string, bool>();
                    }
                    ordtor[obj.Name] = obj.IsAsc;
                    if (StrOrderValue != null)
                    {
                        StrOrderValue = StrOrderValue + ",";
                    }
                    StrOrderValue = StrOrderValue + obj.Name + (obj.IsAsc ? " DESC" : " ASC");


                }
            }
            return ordtor;
        }

        /// <summary>
        /// Filter list refreshed by GetFilterMode. It is null when GetEffectiveFilters finds no
        /// grid columns.
        /// </summary>
        List<FilterMode> listmode = null;

        /// <summary>
        /// Reads the first child of panel1's first control as SCCompanyLnszieE. panel1 must hold at
        /// least one control, which CombinationString checks before calling. An empty layout yields
        /// an empty list.
        /// </summary>
        private void GetFilterMode()
        {
            if (panel1.Controls[0].Controls.Count > 0)
            {
                SCCompanyLnszieE ll = panel1.Controls[0].Controls[0] as SCCompanyLnszieE;
                List<FilterMode> filterModes = ll.GetParameters();
                // 空的文本框也占一个位置(值"")，=EM_ST 的参数和 SpecialFunction 读回的筛选按位置对得上
                filterModes.AddRange(ll.ScItemControl.FindAll(c => c is TalreRo.Controls.SCText && c.GetFilterValues() == null).ConvertAll(c => { FilterMode f = (FilterMode)c.FilterModeItem.Clone(); f.Value = ""; return f; }));
                // Sorting by BindParam with the culture-sensitive string.CompareTo fixes the order
                // of the formula arguments.
                filterModes.Sort((FilterMode a, FilterMode b) => { return a.BindParam.CompareTo(b.BindParam); });
                listmode = GetEffectiveFilters(filterModes);
            }
            else
            {
                listmode = new List<FilterMode>();
            }
           
        }

        /// <summary>
        /// 获取有效的筛选条件
        /// </summary>
        /// <param name="filterModes"></param>
        /// <returns></returns>
        private List<FilterMode> GetEffectiveFilters(List<FilterMode> filterModes)
        {
            List<FilterMode> noUserUserFilters = new List<FilterMode>();
            List<FilterMode> userFilter = new List<FilterMode>();
            if (CreateSpecialControl.gridcolumn == null)
            {
                return null;
            }

            foreach (FilterMode item in filterModes)
            {

                List<GridColumn> responselist = new List<GridColumn>();
                foreach (GridColumn columnitem in CreateSpecialControl.gridcolumn)
                {
                    // A column responds when its Name or ResponseFilterName equals the filter's
                    // BindParam and ResponseFilter is set.
                    if ((columnitem.Name == item.BindParam || columnitem.ResponseFilterName == item.BindParam))
                    {
                        if (columnitem.ResponseFilter)
                        {
                            responselist.Add(columnitem);
                            continue;
                        }
                    }

                    if (item.Tag is ComboxItem)//复制ComboBox形式//根据下拉值确定显示列，并且绑定筛选值，记录隐藏列
                    {
                        ComboxItem com = (ComboxItem)item.Tag;
                        if (columnitem.Name == com.Value &&(string)item.Value==columnitem.Name)
                        {
                            // When a combo filter's chosen value names this column, the filter is
                            // recorded as the hide-control filter. The break then stops column
                            // scanning for this filter, so later responding columns are not
                            // collected.
                            SpecialStaticData._filterModeHideControl = item;
                            break;
                        }
                    }
                }

                //有响应列解析响应列条件，没有直接显示用户设置的条件
                if (responselist.Count > 0)
                {
                    GridColumn responseItem = null;
                    // Columns from index 1 on each get a clone. The clones are built before item
                    // itself is converted, so they start from its original value. Example: two
                    // columns X and Y responding to "D" rebind item to X and append a clone bound
                    // to Y.
                    for (int i = 1; i < responselist.Count; i++)
                    {
                        FilterMode newfilter = (FilterMode)item.Clone();
                        responseItem = responselist[i];
                        // A column's own filter type replaces the user's only when it is not
                        // Default.
                        newfilter.Filter = responseItem.ResponseColumnFilter != FILTER.Default ? responseItem.ResponseColumnFilter : item.Filter;
                        if (!string.IsNullOrEmpty(responseItem.ResponseFilterName) && item.BindParam != responseItem.Name)//要找到没单元
                        {
                            newfilter.BindParam = responselist[i].Name;
                        }
                        else
                        {
                            newfilter.BindParam = item.BindParam;
                        }

                        newfilter.Value = item.Value;
                        //时间，如果有时间日期格式按格式转换
                        if (responselist[i].CustomDate != null && item.Value is DateTime)
                        {
                            newfilter.Value = CommonService.GetCustomDate(responselist[i].CustomDate, (DateTime)item.Value);
                        }

                        if (!string.IsNullOrEmpty(responselist[i].FilterDateValueFormat) && newfilter.Value is DateTime)
                        {

                            newfilter.Value = ((DateTime)newfilter.Value).ToString(responselist[i].FilterDateValueFormat);
                        }
                        userFilter.Add(newfilter);
                    }

                    // The first responding column changes the original filter in place: filter
                    // type, binding and date value converted by CustomDate, then formatted as a
                    // string when FilterDateValueFormat is set.
                    responseItem = responselist[0];
                    if (responseItem.ResponseColumnFilter != FILTER.Default)
                    {
                        item.Filter = responseItem.ResponseColumnFilter;
                    }
                    if (!string.IsNullOrEmpty(responseItem.ResponseFilterName) && item.BindParam != responseItem.Name)//要找到没单元
                    {

                        item.BindParam = responselist[0].Name;
                    }

                    //时间，如果有时间日期格式按格式转换
                    if (responseItem.CustomDate != null && item.Value is DateTime)
                    {
                        item.Value = CommonService.GetCustomDate(responseItem.CustomDate, (DateTime)item.Value);
                    }

                    if (!string.IsNullOrEmpty(responseItem.FilterDateValueFormat) && item.Value is DateTime)
                    {
                        item.Value = ((DateTime)(item.Value)).ToString(responseItem.FilterDateValueFormat);
                    }
                }
                else if (item.BindParam != null && FilterKeys.Count > 0 && FilterKeys != null && !FilterKeys.ContainsKey(item.BindParam))//添加在页面上不可见的控件
                {
                    // Filters with no responding column whose BindParam is not in a non-empty
                    // FilterKeys are removed below.
                    noUserUserFilters.Add(item);
                }

            }

            foreach (FilterMode itemRemove in noUserUserFilters)
            {
                filterModes.Remove(itemRemove);
            }
            filterModes.AddRange(userFilter);


            return filterModes;
        }

        /// <summary>
        /// 通过专题目录树拼组字符串
        /// </summary>
        /// <returns></returns>
        public string CombinationString()
        {

            if (string.IsNullOrEmpty(_specialLayoutDetails.ModSpecialtopic.SpecialTopicCode))
            {
                return "";
            }

            StringBuilder sb = new StringBuilder("=EM_ST(\"" + _specialLayoutDetails.ModSpecialtopic.SpecialTopicCode + "\"");
            // With panel1 empty there are no filter arguments, and listmode is reset to an empty
            // list.
            if (panel1.Controls.Count >= 1)
            {
                GetFilterMode();
                if (listmode != null)
                {
                    foreach (FilterMode fm in listmode)
                    {
                        sb.Append(",");
                        // Every non-empty element is followed by '#', including the last one;
                        // empty elements are skipped.
                        if (fm.Value.GetType() == typeof(string[]))//复合选择//去掉最后一个#
                        {
                            string[] arr = fm.Value as string[];
                            sb.Append("\"");
                            for (int i = 0; i < arr.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(arr[i]))
                                {
                                    sb.Append(arr[i]);
                                    sb.Append("#");
                                }

                            }
                            sb.Append("\"");
                        }
                        else if (!string.IsNullOrEmpty(fm.Value.ToString()) && fm.ControlType == FilterMode.ContnrolModeType.FileApply)//文件导入
                        {
                            sb.Append("\"" + fm.Value);
                            sb.Append(@"@");
                            sb.Append("\"");
                        }
                        else
                        {
                            sb.Append("\"" + fm.Value + "\"");
                        }

                    }


                }

            }
            else
            {
                listmode = new List<FilterMode>();
            }

            // Tree codes become the final argument only when the tree is visible and nodes are
            // checked.
            string tlcode = GetTreeListcode();
            if (!string.IsNullOrEmpty(tlcode))
            {
                sb.Append("," + "\"" + tlcode + "\"");
            }

            sb.Append(")");

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Load handler wired in InitializeComponent; it takes no action.
        /// </summary>
        private void SpecialManager_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer components container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panel1 is 148 pixels at the top for filters, panel2 below it is
        /// anchored on all sides, hidden at first and hosts the tree, and panel3 is 31 pixels at
        /// the bottom with the insert button anchored bottom-right.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnadd = new System.Windows.Forms.Button();
            this.specialblockTreeList = new SpecialTreeList();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(174, 148);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Location = new System.Drawing.Point(0, 148);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(174, 117);
            this.panel2.TabIndex = 1;
            this.panel2.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnadd);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.panel3.Location = new System.Drawing.Point(0, 234);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(174, 31);
            this.panel3.TabIndex = 2;
            // 
            // specialblockTreeList
            // 
            this.specialblockTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // btnadd
            // 
            this.btnadd.Location = new System.Drawing.Point(84, 3);
            this.btnadd.Name = "btnadd";
            this.btnadd.Size = new System.Drawing.Size(75, 23);
            this.btnadd.TabIndex = 0;
            this.btnadd.Text = "插入";
            this.btnadd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnadd.UseVisualStyleBackColor = true;
            // 
            // SpecialManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.specialblockTreeList);
            this.Name = "SpecialManager";
            this.Size = new System.Drawing.Size(174, 265);
            this.Load += new System.EventHandler(this.SpecialManager_Load);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
