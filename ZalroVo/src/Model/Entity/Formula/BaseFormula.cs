using System;
using ZalroVo.Entity;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;
using ZalroVo.Model.Enum;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 基础公式
    /// </summary>
    [Serializable]
    public class BaseFormula : ICloneable
    {
        
        /// <summary>
        /// 基础公式的设置
        /// </summary>
        private OptionSetting setting;
        /// <summary>
        /// 基础公式的设置
        /// </summary>
        public OptionSetting Setting
        {
            get { return setting; }
            set { setting = value; }
        }
        
        /// <summary>
        /// 设置为默认公式
        /// </summary>
        private bool setDefault;
        /// <summary>
        /// 设置为默认公式
        /// </summary>
        public bool SetDefault
        {
            get { return setDefault; }
            set { setDefault = value; }
        }
        
        /// <summary>
        /// 表达式
        /// </summary>
        private string formulaExpress;
        /// <summary>
        /// 表达式
        /// </summary>
        public string FormulaExpress
        {
            get { return formulaExpress; }
            set { formulaExpress = value; }
        }
        
        /// <summary>
        /// 数档类型
        /// </summary>
        private MacroDataType treeType;
        /// <summary>
        /// 数档类型
        /// </summary>
        public MacroDataType TreeType
        {
            get { return treeType; }
            set { treeType = value; }
        }
        
        /// <summary>
        /// 窗体名称
        /// </summary>
        private string windowTypeName;
        /// <summary>
        /// 窗体名称
        /// </summary>
        public string WindowTypeName
        {
            get { return windowTypeName; }
            set { windowTypeName = value; }
        }
        
        /// <summary>
        /// 指标单位
        /// </summary>
        private string indicatorUnit;
        /// <summary>
        /// 指标单位
        /// </summary>
        public string IndicatorUnit
        {
            get { return indicatorUnit; }
            set { indicatorUnit = value; }
        }
        
        /// <summary>
        /// 原始频率
        /// </summary>
        private DataFrequency previousFrequency;
        /// <summary>
        /// 原始频率
        /// </summary>
        public DataFrequency PreviousFrequency
        {
            get { return previousFrequency; }
            set { previousFrequency = value; }
        }

        /// <summary>
        ///现有频率
        /// </summary>
        private DataFrequency currFrequency;
        public DataFrequency CurrFrequency
        {
            get { return currFrequency; }
            set { currFrequency = value; }
        }

        #region 通用方法

        /// <summary>
        /// 根据窗口名称Type创建窗口,并设置公式窗口的内容为表达式中的设置(供修改默认公式使用)
        /// </summary>
        /// <returns>创建窗口的实例</returns>
        public virtual ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // The base returns null; subclasses supply their own window.
            return null;
        }
        
        /// <summary>
        /// 获取计算后的值
        /// </summary>
        /// <param name="originalValue"></param>
        /// <returns></returns>
        public virtual MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            // The base performs no calculation and returns null.
            return null;
        }
        #endregion

        /// <summary>
        /// Clone is shallow and keeps the formula's own type, so subclass fields such as NewUnit
        /// or the frequency options are copied too; Setting and other objects are shared.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
