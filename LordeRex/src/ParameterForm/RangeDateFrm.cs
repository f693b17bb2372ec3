/*
 * Edits a time parameter either as one item from cbList or, when chMulti is checked, as a year
 * range. The range comes from two spin editors limited to 1990 through the current year. Changes
 * to the combo, the checkbox and either spin editor all raise _chengedEvent. The handler attached
 * in the constructor writes the result into DataType.DefaultValue, either as the item's Value or
 * as "start-end". The host calls InitializeData before the control loads; on Load the stored value
 * is parsed back, and a hyphen selects range mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WellaNia.XtraEditors;
using LanraVel;
using LordeRex.Entity;
namespace LordeRex.ParameterForm
{
    /// <summary>
    /// 这个类用在设计任务时间管理的
    /// 下拉列表的作用 已经减弱 ，主要是 外面的年类型
    /// 可以被选择
    /// </summary>
    public partial class RangeDateFrm : BaseUserControl
    {
        #region 字段
        /// <summary>
        /// Items for cbList; read only on Load, so it must be assigned before the control is first
        /// shown.
        /// </summary>
        private List<DropDownItem> _DropDownItemList;        //绑定数据
        #endregion

        #region 构造函数

        public RangeDateFrm()
        {
            InitializeComponent();
            ChengedEvent += new EventHandler(DropDownParamFrm_ChengedEvent);
            cbList.MouseUp += new MouseEventHandler(cbList_MouseUp);
            cbList.KeyDown += new KeyEventHandler(cbList_KeyDown);
        }
        /// <summary>
        /// 键盘按下 事件
        /// </summary>
        private void cbList_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms an item only while the popup is open, and then focus moves on.
            if (cbList.IsPopupOpen == true && e.KeyCode == Keys.Return)
            {
                SetOkButtonFocus();
            }
        }
        /// <summary>
        /// 鼠标弹起事件的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbList_MouseUp(object sender, MouseEventArgs e)
        {
            // A click that leaves the popup open keeps focus on the combo; otherwise focus is
            // handed to SetOkButtonFocus.
            if (cbList.IsPopupOpen) // 是否已经是处于 鼠标点击下拉状态
            {
                cbList.Focus();
                return;
            }
            SetOkButtonFocus();
        }

        #endregion

        #region 属性及事件处理


        #region 属性及事件处理

        /// <summary>
        /// 选择改变时 在这儿需要 设置 返回值
        /// </summary>
        void DropDownParamFrm_ChengedEvent(object sender, EventArgs e)
        {
            // In range mode the years become "start-end", e.g. 2005 and 2010 give "2005-2010"; the
            // hyphen is what InitializeData later uses to recognise a range.
            if (chMulti.Checked)
            {
                string type = DataType.Type;
                DataType.DefaultValue = cbStart.Value.ToString() + "-" + cbEnd.Value.ToString();
            }
            else
            {
                // Otherwise only a DropDownItem's Value is stored; there is no multi-select JSON
                // handling and no focus change here.
                if (cbList.SelectedItem != null)
                {
                    if (cbList.SelectedItem is DropDownItem)
                    {
                        string value = ((DropDownItem)cbList.SelectedItem).Value;
                        string type = DataType.Type;
                        DataType.DefaultValue = value;

                    }
                }
            }
        }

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


        #endregion

        #endregion


        #region 给控件赋值

        /// <summary>
        /// 绑定数据
        /// </summary>
        public override void InitializeData(ObjectParamter _objParam, List<DropDownItem> list)
        {
            // DataType is replaced only when both it and _objParam are non-null; the list
            // reference is kept as given.
            if (DataType != null && _objParam != null)
            {
                DataType = _objParam;
            }
            DropDownItemList = list;
        }


        #region 加载事件

        private void DropDownParamFrm_Load(object sender, EventArgs e)
        {
            // Without a list nothing is loaded, so a stored year range is not restored either.
            if (DropDownItemList != null)
            {
                InitializeData(); //做初始化处理
            }
        }

        #endregion

        private void InitializeData()
        {
             try
            {
                 cbList.Properties.Items.AddRange(DropDownItemList);
                 // The first item is the fallback when nothing matches. Selecting it stores its
                 // value, so the stored value is taken first.
                 object storedValue = DataType.DefaultValue;
                 cbList.SelectedIndex = 0;
                 string type = DataType.Type;
                 if (storedValue != null)
                 {
                     string defaultValue = storedValue.ToString();
                     // Any hyphen means a range. Checking chMulti and setting each year each raise
                     // the change handler, which rewrites DefaultValue. With "2005-2010" stored,
                     // DefaultValue passes through "Y-Y" (Y being the current year) and "2005-Y"
                     // before ending at "2005-2010", which is why the parsed text comes from
                     // storedValue.
                     if(defaultValue.IndexOf("-")!=-1)
                     {
                         string[] str = defaultValue.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                         chMulti.Checked = true;
                         // Convert.ToInt32 throws on non-numeric parts, and str[1] throws when
                         // only one non-empty part exists, as with "2005-"; the catch below logs
                         // it, and steps already done stay in effect.
                         cbStart.Value = Convert.ToInt32(str[0]);
                         cbEnd.Value = Convert.ToInt32(str[1]);
                     }
                     else
                     {
                         // The first item whose Value equals the stored text is selected and the
                         // search stops; with no match the first item chosen above remains.
                         foreach (DropDownItem item in cbList.Properties.Items)
                         {
                             if (item.Value.ToString()==defaultValue.ToString())
                             {
                                 cbList.SelectedItem = item;
                                 break;
                             }
                         }
                     }

                 }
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
            // A single space holds no hyphen, so on load it is compared with item Values and
            // otherwise leaves the first item selected.
            DataType.DefaultValue = " ";
        }
        /// <summary>
        /// 设置items 的 selected
        /// </summary>
        private void InitializeCbListItemSelect()
        {
            cbList.SelectedIndex = 0;
            for (int j = 0; j < DropDownItemList.Count; j++)
            {
                if (DataType.DefaultValue.ToString() == DropDownItemList[j].Value)
                {
                    cbList.SelectedItem = DropDownItemList[j];
                }
            }

            try
            {
                if (cbList.SelectedIndex == -1)
                {
                    cbList.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
            }
        }


        #endregion

        #region 控件编辑 事件处理


        /// <summary>
        /// Each spin change re-stores the whole range through the change handler.
        /// </summary>
        private void cbEnd_ValueChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }

        private void cbStart_ValueChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }

        /// <summary>
        /// Switches the active input between the range panel and the combo, then raises the change
        /// so DefaultValue switches format at once.
        /// </summary>
        private void chMulti_CheckedChanged(object sender, EventArgs e)
        {
            emPanelControl2.Enabled = chMulti.Checked;
            cbList.Enabled = !chMulti.Checked;
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }
        /// <summary>
        /// Forwards list changes; while chMulti is checked the combo is disabled and the handler
        /// ignores it.
        /// </summary>
        private void cbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }


        #endregion
    }
}
