/*
 * Edits a multi-line text parameter. InitializeData shows the stored default and its length. When
 * SystemInit.DictETFType is set, CheckedParameterIsUnique passes the text to
 * CommonCheck.IsETFParameter under the ParameterName.证券代码 key.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVel;

namespace LordeRex.ParameterForm
{
    public partial class LongText : BaseUserControl
    {
        public LongText()
        {
            InitializeComponent();
        }

        public override void InitializeData(ObjectParamter _objParam)
        {
            DataType = _objParam;
            if (_objParam.DefaultValue != null)
            {
                if (_objParam.DefaultValue != null)
                {
                    this.emTextBoxMultiline.Text = _objParam.DefaultValue.ToString();
                    // The label shows a slash and the text length; for example, a default of abc
                    // gives  / 3.
                    this.labelNumber.Text=" / "+ _objParam.DefaultValue.ToString().Length; ;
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
                dictETFType.Add(LordeRex.ParameterName.证券代码.ToString(), this.emTextBoxMultiline.Text);
                CommonCheck.IsETFParameter(dictETFType);
            }
            // True is returned once the check call completes.
            return true;
        }
    }
}
