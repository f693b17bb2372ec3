/*
 * Holds one formula-function parameter as plain get/set properties over private fields, with no
 * validation, conversion or defaults. Unset strings stay null and unset ints stay 0.
 */
namespace BrisaTia.Entity.FunctionLib
{
    /// <summary>
    /// 函数库中的参数，主要用于公式专家
    /// </summary>
    public class FuncParameter
    {
        private string paramChiName;

        /// <summary>
        /// 参数的中文名称
        /// </summary>
        public string ParamChiName
        {
            get { return paramChiName; }
            set { paramChiName = value; }
        }
        private string paramEngName;

        /// <summary>
        /// 参数的英文名称
        /// </summary>
        public string ParamEngName
        {
            get { return paramEngName; }
            set { paramEngName = value; }
        }
        /// <summary>
        /// Stored as a raw int; this class maps it to no named type.
        /// </summary>
        private int paramType;

        /// <summary>
        /// 参数的类型
        /// </summary>
        public int ParamType
        {
            get { return paramType; }
            set { paramType = value; }
        }
        /// <summary>
        /// Kept as plain text; nothing here interprets Multi, ITEM or the category lookup the
        /// summary describes.
        /// </summary>
        private string baseParam;

        /// <summary>
        /// 枚举类型，Multi如果为多选择，需要打开多选择界面，打开的菜单根椐该ID的PCATEGORYCODE找到对应选择列表。如果为ITEM.表示下拉列表有多行可供选择
        /// </summary>
        public string BaseParam
        {
            get { return baseParam; }
            set { baseParam = value; }
        }
        private string paramRemark;

        /// <summary>
        /// 关联枚举时枚举的ID，枚举的PCATEGORYCODE,该参数作为枚举菜单参数传递
        /// </summary>
        public string ParamRemark
        {
            get { return paramRemark; }
            set { paramRemark = value; }
        }
        private string paramIllustration;

        /// <summary>
        /// 说明
        /// </summary>
        public string ParamIllustration
        {
            get { return paramIllustration; }
            set { paramIllustration = value; }
        }
        /// <summary>
        /// A raw int like ParamType; ParamDefaultValue is not checked against it here.
        /// </summary>
        private int paramControlType;

        /// <summary>
        /// 控件类型
        /// </summary>
        public int ParamControlType
        {
            get { return paramControlType; }
            set { paramControlType = value; }
        }
        /// <summary>
        /// Kept as a string whatever the control type; matching it to ParamControlType is left to
        /// the code that reads it.
        /// </summary>
        private string paramDefaultValue;

        /// <summary>
        /// 默认参数，此处一定与控件类型一致
        /// </summary>
        public string ParamDefaultValue
        {
            get { return paramDefaultValue; }
            set { paramDefaultValue = value; }
        }
        /// <summary>
        /// An int rather than a bool, so any value can be stored; nothing here limits it to 0 or 1.
        /// </summary>
        private int paramJudgment;

        /// <summary>
        /// 是否必填
        /// </summary>
        public int ParamJudgment
        {
            get { return paramJudgment; }
            set { paramJudgment = value; }
        }
        private string paramLayerType;

        /// <summary>
        /// 未使用,值为A,B
        /// </summary>
        public string ParamLayerType
        {
            get { return paramLayerType; }
            set { paramLayerType = value; }
        }
        /// <summary>
        /// Only stored here; this class does no sorting by it.
        /// </summary>
        private int paramOrder;

        /// <summary>
        /// 参数排序
        /// </summary>
        public int ParamOrder
        {
            get { return paramOrder; }
            set { paramOrder = value; }
        }

    }
}
