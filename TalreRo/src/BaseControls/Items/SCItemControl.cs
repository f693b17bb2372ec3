/*
 * A base query-condition control that turns its FilterModeItem into zero, one or two FilterMode
 * entries for building a query. GetFilterValues checks BlnSend and the value, then works on the
 * object returned by Clone. It converts the value through GetValue according to the ComboxItem
 * tag's ValueType, and may append a second filter built from the tag's SubFilter fields. Setting
 * FilterModeItem also sets the control's width. CompareTo orders controls by FilterModeItem.Index,
 * and WndProc drops one window message when the parent implements Controls.IUserControl.
 */
using System;
using System.Collections.Generic;
using TalreRo.SpecialCommon;
using System.Windows.Forms;
using TalreRo.SpecialEntity.Entity;
using DorsaTec.PageResultDataSet;
using ValueType = TalreRo.SpecialEntity.Entity.ValueType;

namespace TalreRo.BaseControls.Items
{
    [Serializable]
    public partial class SCItemControl : WellaNia.XtraEditors.EMUserControl, SpecialEntity.Interface.IBuildFilter, IComparable<SCItemControl>
    {
        #region 是否提交字段
        /// <summary>
        /// Defaults to true, so a new control takes part in filter building until BlnSend is set
        /// false.
        /// </summary>
        private bool _blnSend = true;
        #endregion
        public SCItemControl()
        {
            InitializeComponent();
            this.Visible = true;
        }

        /// <summary>
        /// Returns null, never an empty array, when nothing applies: BlnSend is false, there is no
        /// item or value, the value is an empty string or empty string array, or BindParam is
        /// empty.
        /// </summary>
        public virtual FilterMode[] GetFilterValues()
        {
            List<FilterMode> list = new List<FilterMode>();
            if (!this.BlnSend || this.FilterModeItem == null || this.FilterModeItem.Value == null)
            {
                return null;
            }
            if (this.FilterModeItem.Value is string && string.Empty == (string)this.FilterModeItem.Value)
            {
                return null;
            }
            FilterMode mode = (FilterMode)this.FilterModeItem.Clone();
            ComboxItem tag = mode.Tag as ComboxItem;
            // For a combo item of non-string type, the value is parsed from tag.Value instead of
            // the selected value; for example, ValueType.INT with "12" gives 12, and with "abc"
            // gives 0.
            if (tag != null && tag.ValueType != ValueType.STRING)
            {
                mode.Value = this.GetValue(tag.Value, tag.ValueType);
            }
            // Runs after conversion and expects Value to be a DateTime, which it replaces with
            // yyyy-MM-dd text.
            if (mode.BlnDateToString)
            {
                mode.Value = ((DateTime)mode.Value).ToString("yyyy-MM-dd");
            }
            // BindParam is only checked after conversion, so a missing bind parameter discards the
            // filter even when a value is present.
            if (string.IsNullOrEmpty(mode.BindParam))
            {
                return null;
            }
            if (mode.Value is string[] && ((string[])mode.Value).Length == 0)
            {
                return null;
            }
            list.Add(mode);
            // Without a ComboxItem tag that has both SubFilter and SubFilterValue, the result
            // holds just the one entry.
            if (!(mode.Tag is ComboxItem) || string.IsNullOrEmpty(tag.SubFilter) || string.IsNullOrEmpty(tag.SubFilterValue))
            {
                return list.ToArray();
            }
            // The second entry binds to SubFilter, uses SubFilterSign as its operator, and parses
            // SubFilterValue by the tag's ValueType; text that fails to parse becomes 0.
            mode = new FilterMode();
            mode.BindParam = tag.SubFilter;
            mode.Filter = tag.SubFilterSign;
            switch (tag.ValueType)
            {
                case ValueType.INT:
                    int tagr;
                    int.TryParse(tag.SubFilterValue, out tagr);
                    mode.Value = tagr;
                    break;
                case ValueType.DOUBLE:
                    double pddr;
                    double.TryParse(tag.SubFilterValue, out pddr);
                    mode.Value = pddr;
                    break;
                default:
                    mode.Value = tag.SubFilterValue;
                    break;
            }
            // A NULL sign is replaced by FILTER.DENGYU, so the second entry always carries a real
            // operator.
            if (mode.Filter == FILTER.NULL)
            {
                mode.Filter = FILTER.DENGYU;
            }
            // SubFilter was already checked as non-empty above, so this entry is added and the
            // array holds two items.
            if (!string.IsNullOrEmpty(mode.BindParam))
            {
                list.Add(mode);
            }
            return list.ToArray();
        }

        /// <summary>
        /// TryParse leaves 0 on failure, so bad numeric text yields 0 or 0.0 rather than an
        /// exception; any other type returns the text unchanged.
        /// </summary>
        private object GetValue(string value, ValueType type)
        {
            object obj2 = null;
            switch (type)
            {
                case ValueType.INT:
                    int result;
                    int.TryParse(value, out result);
                    obj2 = result;
                    break;

                case ValueType.DOUBLE:
                    double num2;
                    double.TryParse(value, out num2);
                    obj2 = num2;
                    break;

                default:
                    obj2 = value;
                    break;
            }
            return obj2;
        }

        /// <summary>
        /// 初始化公共共享数据
        /// </summary>
        public virtual void InitCommon()
        {
        }

        /// <summary>
        /// Any exception from disposal is logged through CommonService.Log and not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                CommonService.Log(exception);
            }
        }

        /// <summary>
        /// 是否参与查询条件产生
        /// </summary>
        public bool BlnSend
        {
            get
            {
                return _blnSend;
            }
            set
            {
                _blnSend = value;
            }
        }

        public virtual string TextInfo
        {
            get { return _textInfo; }
            set { _textInfo = value; }
        }

        /// <summary>
        /// 参与查询条件产生
        /// </summary>
        public FilterMode FilterModeItem
        {
            get { return _filterModeItem; }
            set
            {
                // Assigning a non-null filter resizes the control to its XmlWidth; assigning null
                // leaves the width as it was.
                _filterModeItem = value;
                if (value != null)
                {
                    this.Width = value.XmlWidth;
                }
            }
        }

        private string _textInfo = null;
        private FilterMode _filterModeItem = null;

        #region IComparable<SCItemControl> 成员

        /// <summary>
        /// Sorts by FilterModeItem.Index in ascending order, and equal indexes compare as 0; both
        /// controls need a non-null FilterModeItem.
        /// </summary>
        public int CompareTo(SCItemControl other)
        {
            if (FilterModeItem.Index < other.FilterModeItem.Index)
            {
                return -1;
            }
            else if (FilterModeItem.Index == other.FilterModeItem.Index)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        #endregion

        protected override void WndProc(ref Message m)
        {
            // Only controls hosted in a Controls.IUserControl parent skip the message; all other
            // messages, and all messages under other parents, go to the base handler.
            if (this.Parent is Controls.IUserControl)
            {
                if (m.Msg == 0x14) // 0x14 = WM_ERASEBKGND, avoid filling the background
                    return;
            }
            base.WndProc(ref m);
        }
    }
}
