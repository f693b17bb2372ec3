/*
 * A labelled user control wraps a CustomTextBox and keeps its ObjectParamter's DefaultValue in
 * step with the typed text. Text changes are forwarded to the base class change event, and the
 * handler registered in the constructor copies the text into DataType.DefaultValue. InitializeData
 * works the other way, filling the box from DefaultValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WellaNia;
using LanraVel;

namespace LordeRex.ParameterForm
{
    /// <summary>
    /// 文本框的参数控件
    /// </summary>
    public partial class TextBoxParamFrm : BaseUserControl
    {
        /// <summary>
        /// 构造
        /// </summary>
        public TextBoxParamFrm()
        {
            InitializeComponent();

            this.cbList.TextChanged += new EventHandler(cbList_TextChanged);
            base.ChengedEvent += new EventHandler(TextBoxParamFrm_ChengedEvent);
         }

        void cbList_TextChanged(object sender, EventArgs e)
        {
            // This forwards the text change to whatever handlers the base class holds in
            // _chengedEvent, and does nothing when there are none.
            if (base._chengedEvent != null)
            {
                base._chengedEvent.Invoke(sender, e);
            }
        }

        void TextBoxParamFrm_ChengedEvent(object sender, EventArgs e)
        {
            // DataType must be non-null before the first text change; the public InitializeData
            // sets it before assigning the text.
            base.DataType.DefaultValue = cbList.Text;
        }

        #region 成员变量
        #endregion

        #region 初始化数据信息
        /// <summary>
        /// 初始化参数对象的数据信息
        /// </summary>
        public override void InitializeData(ObjectParamter _objParam)
        {
            if (_objParam != null)
            {
                this.DataType = _objParam;
            }
            // A null argument keeps any existing DataType, and a new ObjectParamter is created
            // only when none exists.
            if (DataType == null)
            {
                this.DataType = new ObjectParamter();
            }
            // Convert.ToString turns a null DefaultValue into an empty string, so the box shows
            // nothing.
            this.cbList.Text = Convert.ToString(DataType.DefaultValue);
          
        }
        #endregion        

        #region 平台默认事件和方法

        private void TextBoxItemParamFrm_Load(object sender, EventArgs e)
        {
            // This calls the private parameterless overload, whose body is empty; the box is
            // filled only when the public overload is called.
            InitializeData();
        }

        #endregion

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="text">标题名称</param>
        public void SetTitle(string text)
        {
            lblText.Text = text; 
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitializeData()
        {

        }  
    }
}
