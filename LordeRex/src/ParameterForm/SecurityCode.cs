/*
 * Shows a security-code parameter in a label. When SystemInit.DictETFType is set, that label text
 * is passed to CommonCheck.IsETFParameter under the ParameterName.证券代码 key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CyriTo;
using LanraVel;

namespace LordeRex.ParameterForm
{
    public partial class SecurityCode : BaseUserControl
    {
        public SecurityCode()
        {
            InitializeComponent();
		}

		public override void InitializeData(ObjectParamter _objParam)
		{
            // A null parameter leaves DataType and the label unchanged.
            if (_objParam == null)
            {
                return;
            }
            DataType = _objParam;
            if (_objParam.DefaultValue != null)
            {
                if (_objParam.DefaultValue != null)
                {
                    emLabelControl1.Text = _objParam.DefaultValue.ToString();
                }
            }
        }
        /// <summary>
        /// 唯一参数类型检查
        /// </summary>
        /// <returns></returns>
        public override bool CheckedParameterIsUnique()
        {
            if (LanraVel.SystemInit.DictETFType != null)
            {
                // A new one-entry dictionary is built on each call, keyed by the enum member's
                // name.
                Dictionary<string, string> dictETFType = new Dictionary<string, string>();
                dictETFType.Add(LordeRex.ParameterName.证券代码.ToString(), emLabelControl1.Text);
                CommonCheck.IsETFParameter(dictETFType);
            }
            // True is returned once the check call completes.
            return true;
        }
	}
}
