/*
 * A single text-box parameter control. Every edit copies the text into DefaultValue.Value and
 * DataType.DefaultValue, sets MethodName to "custom" and raises _chengedEvent. InitializeData
 * fills the label and text box from the parameter, and the range button fills the box through
 * GetRangeSelect.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanraVel;
using LordeRex.Properties;

namespace LordeRex.ParameterForm.Office
{
    public partial class OfficeTextBoxParaFrm : BaseUserControl
    {
        public OfficeTextBoxParaFrm()
        {
            InitializeComponent();
            DefaultValue.Value = "";
            DefaultValue.MethodName = "custom";
        }

        /// <summary>
        /// DataType is replaced only when it is already non-null; the label and default value are
        /// set either way.
        /// </summary>
        public override void InitializeData(ObjectParamter _objParam)
        {
            //绑定值
            if (DataType != null)
            {
                DataType = _objParam;
            }
            //绑定描述 对标签绑定描述
            emLabelControl1.Text = _objParam.Description;
            //绑定默认值 对 开头股票代码txt绑定默认值
            DefaultValue.Value = _objParam.DefaultValue;
            // Setting Text raises TextChanged when the text differs, which writes
            // DataType.DefaultValue and raises _chengedEvent.
            txtStockCode.Text = _objParam.DefaultValue.ToString();
        }


        public override void SetRangeSelectVisible(bool flag)
        {
            btnSelect.Visible = flag;
        }

        /// <summary>
        /// Despite its name, this sets the text box rather than a label, so it goes through
        /// TextChanged and changes the stored value.
        /// </summary>
        public void SetTitle(string text)
        {
            txtStockCode.Text = text;
        }

        #region 范围查询
        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The box text is copied afterwards, so whatever GetRangeSelect leaves in it becomes
            // the value.
            GetRangeSelect(txtStockCode, e, false);
            DefaultValue.Value = txtStockCode.Text;
            DefaultValue.MethodName = "custom";
        }

        #endregion

        private void txtStockCode_TextChanged(object sender, EventArgs e)
        {
            //修改默认值
            DefaultValue.Value = txtStockCode.Text;
            DataType.DefaultValue = DefaultValue.Value;
            DefaultValue.MethodName = "custom";
            if (_chengedEvent != null) _chengedEvent(sender, e);
        }
    }
}
