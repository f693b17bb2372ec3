/*
 * Shows one labelled combo box that edits a single parameter. The value is either a plain or
 * multi-select drop-down value stored in DataType.DefaultValue, or a unit choice copied into
 * UnitCodeItemProperty. The host first calls InitializeData or InitializeUnitData, which only
 * store the lists and the parameter. On Load the stored lists fill cbList, and an initial item is
 * chosen from the saved value. cbList_SelectedIndexChanged raises _chengedEvent, and the
 * constructor attaches DropDownParamFrm_ChengedEvent through ChengedEvent to write each choice
 * back. Mouse and Enter handling then call SetOkButtonFocus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LanraVel;
using WellaNia.XtraEditors; 
using LordeRex.Entity;
namespace LordeRex.ParameterForm
{
    public partial class DropDownParamFrm : BaseUserControl
    {
        #region 字段
        /// <summary>
        /// Items for an ordinary parameter; when set before Load, the Load handler fills cbList
        /// from it.
        /// </summary>
        private List<DropDownItem> _DropDownItemList;        //绑定的数据
        /// <summary>
        /// Unit choices; when set before Load they are added to cbList and matched by ShowUnitCode.
        /// </summary>
        private List<UnitDropDownItem> _UnitDropDownItemList;    //单位绑定数据
        #endregion

        #region 构造函数

        public DropDownParamFrm()
        {
            InitializeComponent();
            // The handler attached here is what turns a selection into a stored value;
            // cbList_SelectedIndexChanged only forwards to _chengedEvent.
            ChengedEvent += new EventHandler(DropDownParamFrm_ChengedEvent);
            cbList.SelectedIndexChanged += new EventHandler(cbList_SelectedIndexChanged); // 选择改变事件
            cbList.MouseUp += new MouseEventHandler(cbList_MouseUp); // 鼠标弹起
            cbList.KeyDown += new KeyEventHandler(cbList_KeyDown);// 键盘按下
        }

        #endregion

        #region 键盘事件
        /// <summary>
        /// 鼠标弹起事件的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbList_MouseUp(object sender, MouseEventArgs e)
        {
            // A click that leaves the popup open keeps focus on the combo; a click after which it
            // is closed hands focus to SetOkButtonFocus.
            if (cbList.IsPopupOpen) // 是否已经是处于 鼠标点击下拉状态
            {
                cbList.Focus();
                return;
            }
            SetOkButtonFocus();
        }
       /// <summary>
       /// 键盘按下事件的处理
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        void cbList_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus on only when pressed with the popup open, that is, when it
            // confirms an item from the list; Enter on a closed combo is ignored here.
            if (cbList.IsPopupOpen == true && e.KeyCode == Keys.Return)
            {
                SetOkButtonFocus();
            }
        }

        #endregion

        #region 属性及事件处理

        /// <summary>
        /// 选择改变时 保存参数值
        /// </summary>
        void DropDownParamFrm_ChengedEvent(object sender, EventArgs e)
        {
            // SelectedItem may be a DropDownItem for an ordinary parameter or a UnitDropDownItem
            // for a unit; nothing is stored when it is null, but focus still moves at the end.
            if (cbList.SelectedItem != null)
            {
                if (cbList.SelectedItem is DropDownItem)
                {
                    string value = ((DropDownItem)cbList.SelectedItem).Value;
                    string type = DataType.Type;
                    // For a multi-select type, DefaultValue holds a JSON list of NameValue entries
                    // rather than a single value, so the choice is recorded by setting Selected
                    // flags in that list.
                    if (CreateParameter.IsDropDownSet(type))
                    {
                        List<NameValue> _list = JSONHelper.DeserializeObject<List<NameValue>>(DataType.DefaultValue.ToString());
                        if (_list != null)
                        {
                            string currentSelectedText = ((DropDownItem)cbList.SelectedItem).Name;
                            for (int i = 0; i < _list.Count; i++)
                            {
                                // Matching is by display Name, and every entry is rewritten so
                                // that only matching ones are Selected; e.g. [A:true, B:false]
                                // with B chosen becomes [A:false, B:true]. Entries sharing a Name
                                // would all be set true.
                                if (_list[i].Name == currentSelectedText)
                                {
                                    _list[i].Selected = true;
                                }
                                else
                                {
                                    _list[i].Selected = false;
                                }
                            }
                        }
                        DataType.DefaultValue = JSONHelper.SerializeObject(_list);
                    }
                    else
                    {
                        // Ordinary types store the item's Value, not its Name.
                        DataType.DefaultValue = value;
                    }
                }
                else
                {
                    if (cbList.SelectedItem != null)
                    {
                        try
                        {
                            // Any other item is cast to UnitDropDownItem and its six unit fields
                            // are copied one by one onto UnitCodeItemProperty; an exception here,
                            // such as a failed cast, is swallowed, and fields already copied keep
                            // their new values.
                            UnitCodeItem unitCodeItem = ((UnitDropDownItem)cbList.SelectedItem).UnitCodeItemProperty;

                            UnitCodeItemProperty.ShowUnitCode = unitCodeItem.ShowUnitCode;
                            UnitCodeItemProperty.UnitCoefficient = unitCodeItem.UnitCoefficient;
                            UnitCodeItemProperty.UnitName = unitCodeItem.UnitName;
                            UnitCodeItemProperty.UnitRelationDesc = unitCodeItem.UnitRelationDesc;
                            UnitCodeItemProperty.UnitRelationName = unitCodeItem.UnitRelationName;
                            UnitCodeItemProperty.UnitType = unitCodeItem.UnitType;
                        }
                        catch(Exception)
                        {
                        }
                    }
                   
                }
            }
            SetOkButtonFocus();
        }

        /// <summary>
        /// Keeps the caller's list reference without copying; it is read when the control loads, so
        /// it must be set before then.
        /// </summary>
        public List<DropDownItem> DropDownItemList
        {
            get
            {
                return _DropDownItemList;
            }
            set
            {
                _DropDownItemList = value;
            }
        }

        public List<UnitDropDownItem> UnitDropDownItemList
        {
            get
            {
                return _UnitDropDownItemList;
            }
            set
            {
                _UnitDropDownItemList = value;
            }
        }

        #endregion



        #region 给控件赋值

        /// <summary>
        /// 绑定数据
        /// </summary>
        public override void InitializeData(ObjectParamter _objParam,List<DropDownItem> list)
        {
            // DataType is replaced only when both the current DataType and _objParam are non-null,
            // so a null DataType is not filled from _objParam here.
            if (DataType != null && _objParam != null)
            {
                DataType = _objParam;
            }
            DropDownItemList = new List<DropDownItem>();
            DropDownItemList = list;
        }

        /// <summary>
        /// 绑定数据
        /// 这里的参数 主要是为了 给 用户最终填写的一些数据
        /// </summary>

        public override void InitializeUnitData(List<UnitDropDownItem> list, UnitCodeItem unitCodeItem)
        {
            // Reconfigures the existing DataType as an Int32 unit parameter, so DataType must
            // already be set; Description becomes the label text on load, and DefaultValue starts
            // at "0".
            UnitCodeItemProperty = unitCodeItem;
            DataType.DefaultValue = "0";//设计的时候可能会有多个单位的类型 这里设置一个默认的 启示位置
            DataType.Name = "UnitType";
            DataType.Sign = SignType.ED;
            DataType.ParaType = "Int32";
            DataType.Type = "";
            DataType.Description = "单位";
            UnitDropDownItemList = new List<UnitDropDownItem>();
            UnitDropDownItemList = list;
        }

        #endregion

        #region 加载事件

        private void DropDownParamFrm_Load(object sender, EventArgs e)
        {
            // The two lists are checked independently; if both were set, ordinary items are added
            // first and unit items after them in the same combo.
            if (DropDownItemList != null)
            {

                InitializeData();
            }
            if (UnitDropDownItemList != null)
            {
                InntializeUnitData();
            }
        }

        private void InitializeData()
        {
            try
            {
                cbList.Properties.Items.AddRange(DropDownItemList);

                // 如果是多选的头下拉框 则会 直接设置该框
                string type = DataType.Type;
                // For a multi-select type the last entry flagged Selected wins, and its position
                // in the JSON list is used as the combo index, so the JSON list and the items must
                // be in the same order.
                if (CreateParameter.IsDropDownSet(type))
                {
                    List<NameValue> _list = JSONHelper.DeserializeObject<List<NameValue>>(DataType.DefaultValue.ToString());
                    if (_list != null)
                    {
                        for (int i = 0; i < _list.Count; i++)
                        {
                            if (_list[i].Selected == true)
                            {
                                cbList.SelectedIndex = i;
                            }
                        }

                    }
                }
                // Runs after the multi-select case too; it can still replace that selection when
                // DefaultValue's text equals an item's Value, and it falls back to the first item.
                InitializeCbListItemSelect();
            }
            catch (Exception ex)
            {
                LogWriter.Write("***客户端***\r\n", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }
        /// <summary>
        /// 给标题赋值
        /// </summary>
        /// <param name="text"></param>
        public void SetDropDownTitle(string text)
        {
            lblText.Text = text;
        }
        /// <summary>
        /// 设计期的表达式中 需要这样设置 空
        /// </summary>
        public void SetEmptyDataType()
        {
            if (DataType == null)
            {
                DataType = new ObjectParamter { };
            }
            // A single space is stored; on load it matches only an item whose Value or Name is
            // exactly " ", otherwise the first item is selected.
            DataType.DefaultValue = " ";
        }
        /// <summary>
        /// 单位的初始化处理方式
        /// </summary>
        private void InntializeUnitData()
        {
            try
            {
                // The label is taken from DataType.Description, which InitializeUnitData sets.
                lblText.Text = DataType.Description;
                cbList.Properties.Items.AddRange(UnitDropDownItemList);
                IniticalizeUnitCbListItemSelect();
            }
            catch (Exception ex)
            {
                LogWriter.Write("***客户端***\r\n", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }
        /// <summary>
        /// 设置items 的 selected
        /// </summary>
        private void InitializeCbListItemSelect()
        {
            for (int j = 0; j < DropDownItemList.Count; j++)
            {
                // Every match is assigned, so with duplicate Values the last one stays selected.
                // Each assignment raises SelectedIndexChanged and can rewrite DefaultValue through
                // the change handler.
                if (DataType.DefaultValue.ToString() == DropDownItemList[j].Value)
                {
                    cbList.SelectedItem = DropDownItemList[j];
                }
            }
            // Fallback match on display Name. Because a selection stores the item's Value, stored
            // "Red" matching {Name "Red", Value "R"} leaves DefaultValue as "R", and later
            // iterations compare against "R".
            if (cbList.SelectedItem == null)
            {
                for (int j = 0; j < DropDownItemList.Count; j++)
                {
                    if (DataType.DefaultValue.ToString() == DropDownItemList[j].Name)
                    {
                        cbList.SelectedItem = DropDownItemList[j];
                    }
                }
            }
            try
            {
                // With nothing matched the first item is chosen; any exception from this
                // assignment is ignored.
                if (cbList.SelectedIndex == -1)
                {
                    cbList.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 设置单位items 的 selected
        /// </summary>
        private void IniticalizeUnitCbListItemSelect()
        {
            for (int j = 0; j < UnitDropDownItemList.Count; j++)
            {
                // Units match on ShowUnitCode only; the last matching entry wins, and an unmatched
                // code selects the first unit when the list is not empty.
                if (UnitCodeItemProperty.ShowUnitCode == UnitDropDownItemList[j].UnitCodeItemProperty.ShowUnitCode)
                {
                    cbList.SelectedItem = UnitDropDownItemList[j];
                }
            }
            if (cbList.SelectedItem == null && UnitDropDownItemList.Count > 0) //说明这个没有找到 符合条件的
            {
                cbList.SelectedIndex = 0;
            }
        }
        
        #endregion

        /// <summary>
        /// Forwards every index change to _chengedEvent when it has subscribers, including changes
        /// made in code during Load.
        /// </summary>
        private void cbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }
    }
}
