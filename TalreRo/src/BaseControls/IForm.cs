/*
 * Declares the shared base user control for a form: it implements several send and receive
 * interfaces and holds the state that form logic shares. That state includes the helpers, the
 * disposable child controls, the grid tab pages and the native field names. It also keeps a
 * counter of outstanding requests. Lowering that counter to zero raises RequestComplete.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


using TalreRo.BaseControls;
using TalreRo.Data;
using TalreRo.Entity;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;
using LanraVel;
using TalreRo.SpecialEntity.Interface;
using static TalreRo.Controls.SCGridTabControl;

namespace TalreRo.BaseControls
{
    public partial class IForm : WellaNia.XtraEditors.EMUserControl, ISendFilter, IRecFilter, ISendNative, IRecNative , IRecFilterTable ,IRecStaticticsParams,IRecRowToCol
    {
        /// <summary>
        /// 创建数据表完成事件
        /// </summary>
        public event BindCompleted Completed;

        /// <summary>
        /// 控件请求完成事件
        /// </summary>
        public event CurRequestComplete RequestComplete;

        /// <summary>
        /// 常数类公共属性
        /// </summary>
        public CommonContant CommonContant;

        /// <summary>
        /// 布局小助手
        /// </summary>
        public LayoutlHelper LayoutlHelper;
        
        /// <summary>
        /// 数据加载
        /// </summary>
        public LoadSpecialData LoadSpecialData;

        /// <summary>
        /// 需要清掉的容器
        /// </summary>
        public List<ICustomDispose> OwerControls = new List<ICustomDispose>();

        /// <summary>
        /// 是否继续通知查询
        /// </summary>
        public bool BlnNotStop = true;

        /// <summary>
        /// 当前请求数
        /// </summary>
        protected int _curRequestCount = 0;
        /// <summary>
        /// 请求数锁
        /// </summary>
        public object LockRequestCount = new object();

        /// <summary>
        /// 当前请求数
        /// </summary>
        public int CurRequestCount
        {
            // Setting the count raises RequestComplete only when the new value is lower than the
            // current one and is at or below zero. For example, going from 1 to 0 raises it, but
            // setting 0 again while it is already 0 does not.
            get { return _curRequestCount; }
            set
            {
                //通知筛选完成通知
                if ((value) < _curRequestCount && value <= 0)
                {
                    // Going from 0 to -1 counts as a drop, so the event is raised and the stored
                    // count is clamped back to 0.
                    if (value < 0)
                        value = 0;
                    // The event is raised before the new value is stored, so a handler that reads
                    // CurRequestCount still sees the old count.
                    if (RequestComplete != null)
                        RequestComplete();
                }
                _curRequestCount = value;
            }
        }

        /// <summary>
        /// 是否允许筛选
        /// </summary>
        public bool AllowFilter;

        public SpecialManager SpecialManager;

        /// <summary>
        /// 表格集合
        /// </summary>
        public List<SCGridTabPage> SCGridTabPages = new List<SCGridTabPage>();

        /// <summary>
        /// 原子发送字段集合
        /// </summary>
        public List<string> NativeFields = new List<string>();

        /// <summary>
        /// The base implementation does nothing and returns null; derived forms override it to
        /// build or transform the bound table.
        /// </summary>
        public virtual DataTable native_BindTableCompleted(object sender, DataTable source, string sourcename, string statictcsname, bool isgroup,bool issend)
        {
            return null;
        }

        private ModSpecialtopic _modSpecialtopic;
       
        public ModSpecialtopic ModSpecialtopic
        {
            get { return _modSpecialtopic; }
            set { _modSpecialtopic = value; }
        }
    }
}
