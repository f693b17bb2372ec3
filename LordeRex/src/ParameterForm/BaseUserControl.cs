/*
 * Serves as the base for parameter-entry user controls. It holds a parameter's description name,
 * data type, default value, unit code item and link and review flags, and offers virtual hooks
 * that do nothing here so each subclass overrides only the ones it needs. Three events store their
 * handlers in protected delegate fields, so subclasses raise them directly or through
 * GetRangeSelect. The constructor fills the data type, default value and unit item with fresh
 * objects, so they start non-null until a caller replaces them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using LanraVel;
using DevExpress.XtraGrid.Views.BandedGrid;
using LordeRex.Entity;
using LordeRex.Entity.EventArgs;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using CyriTo;

namespace LordeRex.ParameterForm
{
    public partial class BaseUserControl : UserControl
    {
        #region 组件参数

        /// <summary>
        /// 参数主体改变事件
        /// </summary>
        public event EventHandler ParameterCompletedEventHandler;

        /// <summary>
        /// 参数主体赋值加载事件
        /// </summary>
        public virtual void OnParameterCompletedEventHandler(ParameterCompletedEventArgs e)
        {
            // When no handler is attached, raising the event does nothing; otherwise each handler
            // receives this control as sender and the given ParameterCompletedEventArgs.
            if (ParameterCompletedEventHandler != null)
                ParameterCompletedEventHandler(this, e);
        }

        /// <summary>
        /// 描述名称
        /// </summary>
        public string DescriptionName
        {
            set
            {
                this._DescriptionName = value;
            }
            get
            {
                return this._DescriptionName;
            }
        }

        private string _DescriptionName;

        /// <summary>
        /// 数据类型
        /// </summary>
        public ObjectParamter DataType
        {
            set
            {
                this._DataType = value;
            }
            get
            {
                return this._DataType;
            }
        }

        private ObjectParamter _DataType;

        /// <summary>
        /// 默认值
        /// </summary>
        public ReturnItem DefaultValue
        {
            set
            {
                this._DefaultValue = value;
            }
            get
            {
                return this._DefaultValue;
            }
        }

        public UnitCodeItem UnitCodeItemProperty
        {
            set
            {
                this._UnitCodeItemProperty = value;
            }
            get
            {
                return this._UnitCodeItemProperty;
            }
        }

        public bool IsLinkControl
        {
            set
            {
                this._IsLinkControl = value;
            }
            get
            {
                return this._IsLinkControl;
            }
        }

        private UnitCodeItem _UnitCodeItemProperty;

        private ReturnItem _DefaultValue;
      
        private bool _IsLinkControl;

        public BaseUserControl()
        {
            InitializeComponent();
            // These run after InitializeComponent so a new control never exposes null for these
            // three properties; the setters do no checks, so a caller can still assign null later.
            this.DataType = new ObjectParamter();
            this.DefaultValue = new ReturnItem();
            this.UnitCodeItemProperty = new UnitCodeItem();
        }

        public bool IsReView
        {
            set
            {
                this._IsReView = value;
            }
            get
            {
                return this._IsReView;
            }
        }

        private bool _IsReView;

        /// <summary>
        /// Empty in the base; subclasses override this to wire their own child-control events.
        /// </summary>
        public virtual void InitEvents()
        {
        
        }

        /// <summary>
        /// All InitializeData overloads are empty here; the caller picks one by the data it has
        /// (none, a grouped dictionary with captions, a flat list, or a list with a caption), and a
        /// subclass overrides the matching one.
        /// </summary>
        public virtual void InitializeData(ObjectParamter _objParam)
        {
        
        }

        /// <summary>
        /// 控件赋值时构造默认值
        /// </summary>
        /// <param name="_objParam"></param>
        public virtual void InitializeData(ObjectParamter _objParam, Dictionary<DropDownItem, List<DropDownItem>> dict, string[] captions)
        {
        
        }

        public virtual void InitializeData(ObjectParamter _objParam, List<DropDownItem> list)
        {
        
        }

        public virtual void InitializeData(ObjectParamter _objParam, List<DropDownItem> list,string caption)
        {

        }

        /// <summary>
        /// Empty in the base; unit-aware controls override this to fill their unit choices and take
        /// the selected UnitCodeItem.
        /// </summary>
        public virtual void InitializeUnitData(List<UnitDropDownItem> list, UnitCodeItem unitCodeItem)
        {

        }

        public virtual void SetRangeSelectVisible(bool flag)
        {
        
        }

        public virtual void SetLableText(string name)
        {

        }

        public virtual void SetBindControl(TableLayoutControlCollection controls)
        {

        }

        public virtual void ShowSecurityCheckBox(bool isShow)
        {

        }

        /// <summary>
        /// 唯一参数类型检查：需要检查的控件（证券代码等）重写
        /// </summary>
        public virtual bool CheckedParameterIsUnique()
        {
            // Returning true means a control without an override always passes the uniqueness
            // check.
            return true;
        }

        /// <summary>
        /// 各控件单位相关事件处理入口
        /// </summary>
        [Category("自定义事件"), Description("单位内容改变事件")]
        public event EventHandler UnitChangedEvent
        {
            add
            {
                // Nothing in this class raises the unit event; subclasses invoke _unitChangeEvent
                // themselves.
                this._unitChangeEvent += value;
            }
            remove
            {
                this._unitChangeEvent -= value;
            }
        }

        /// <summary>
        /// 各控件通用事件入口
        /// </summary>
        [Category("自定义事件"), Description("控件内容改变事件")]
        public event EventHandler ChengedEvent
        {
            add
            {
                this._chengedEvent += value;
            }
            remove
            {
                this._chengedEvent -= value;
            }
        }

        /// <summary>
        /// Excel选择数据事件入口
        /// </summary>
        [Category("自定义事件"), Description("Excel单元格拾取事件")]
        public event EventHandler ExcelRangeSelectEvent
        {
            add
            {
                // Removing before adding keeps at most one copy of a handler: subscribing h twice
                // leaves the list as [h], so a range pick calls h once, not twice.
                this._excelRangeSelectHandler -= value;
                this._excelRangeSelectHandler += value;
                
            }
            remove
            {
                this._excelRangeSelectHandler -= value;
            }
        }

        /// <summary>
        /// 各控件通用事件触发,只有拾取数据格动作影响值才触发所有勾选Change
        /// </summary>
        /// <param name="e"></param>
        protected void GetRangeSelect(object sender, EventArgs e,bool flag)
        {
            // Range-select handlers are always notified first; change handlers run only when flag
            // is true, meaning the picked cells changed the value.
            if (_excelRangeSelectHandler != null)
                _excelRangeSelectHandler(sender, e);
            if (flag && _chengedEvent != null)
                _chengedEvent(sender, e);
        } 

        /// <summary>
        /// 各控件通用事件
        /// </summary>
        protected EventHandler _unitChangeEvent;
        /// <summary>
        /// Protected so derived controls can invoke these delegates directly; the event accessors
        /// above add and remove handlers on these same fields.
        /// </summary>
        protected EventHandler _chengedEvent;
        protected EventHandler _excelRangeSelectHandler;

        /// <summary>
        /// 确认控件设置焦点
        /// </summary>
        protected void SetOkButtonFocus()
        {
            try
            {
                // Walks five Parent levels up, then takes the second child of that ancestor and
                // that child's first child; each level and count is checked so indexing cannot go
                // out of range.
                if (    this.Parent != null  && this.Parent.Parent != null &&
                        this.Parent.Parent.Parent != null &&
                        this.Parent.Parent.Parent.Parent != null &&
                        this.Parent.Parent.Parent.Parent.Parent != null &&
                        this.Parent.Parent.Parent.Parent.Parent.Controls != null &&
                        this.Parent.Parent.Parent.Parent.Parent.Controls.Count >= 2 &&
                        this.Parent.Parent.Parent.Parent.Parent.Controls[1].Controls != null &&
                        this.Parent.Parent.Parent.Parent.Parent.Controls[1].Controls.Count>=1)
                {
                    // The as cast yields null when that child is not a ConfirmFrm; any exception
                    // in the following call is caught and ignored, so focus simply stays where it
                    // was.
                    ConfirmFrm ctrl = this.Parent.Parent.Parent.Parent.Parent.Controls[1].Controls[0] as ConfirmFrm;
                    ctrl.SetOkButtonFocus();
                }
            }
            catch (Exception)
            { 
            }
        }

        #endregion
    }
}
