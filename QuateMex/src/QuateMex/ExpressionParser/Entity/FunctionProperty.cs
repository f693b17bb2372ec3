/*
 * Describes one function call found in an expression: its kind, start index, raw parameter text,
 * the reflected method to run, and the value it returns once run. Each instance gets a fresh GUID
 * id at construction. FunctionName is fixed at construction from the MethodInfo's Name, or is
 * empty when there is none. FunctionLength derives the number of characters the call spans from
 * the start index, kind, name and parameter text.
 */
using System;
using QuateMex.CustomMath;
namespace QuateMex.ExpressionParser.Entity
{
    /// <summary>
    /// 函数属性类
    /// </summary>
    public class FunctionProperty
    {
        #region 页面参数

        /// <summary>
        /// ID
        /// </summary>
        private string _id;

        /// <summary>
        /// 函数方法属性
        /// </summary>
        private MethodProperty _methodProperty;

        /// <summary>
        /// 开始位置
        /// </summary>
        private int _beginIndex;

        /// <summary>
        /// 函数名称
        /// </summary>
        private string _functionName;

        /// <summary>
        /// 输入参数
        /// </summary>
        private string _inputParams;

        /// <summary>
        /// 函数返回值
        /// </summary>
        private object _returnValue;

        /// <summary>
        /// 函数类型
        /// </summary>
        private FunctionType _functionType;

        #endregion

        #region 构造

        public FunctionProperty(FunctionType functionType, int beginIndex,
            MethodProperty methodProperty, string inputParams)
        {
            _id = Guid.NewGuid().ToString();
            _functionType = functionType;
            _beginIndex = beginIndex;
            _inputParams = inputParams;
            // methodProperty must not be null, since its MethodInfo is read next.
            _methodProperty = methodProperty;
            if (_methodProperty.MethodInfo != null)
            {
                _functionName = _methodProperty.MethodInfo.Name;
            }
            else
            {
                _functionName = "";
            }
        }

        #endregion

        #region 属性定义

        /// <summary>
        /// Replacing MethodProperty later does not change FunctionName, which keeps the name taken
        /// in the constructor.
        /// </summary>
        public MethodProperty MethodProperty
        {
            get
            {
                return _methodProperty;
            }
            set
            {
                _methodProperty = value;
            }
        }

        /// <summary>
        /// 函数注册名称
        /// </summary>
        public string FunctionName
        {
            get
            {
                return _functionName;
            }
        }

        /// <summary>
        /// 输入参数
        /// </summary>
        public string InputParams
        {
            get
            {
                return _inputParams;
            }
        }

        /// <summary>
        /// 函数返回值
        /// </summary>
        public object ReturnValue
        {
            get
            {
                return _returnValue;
            }
            set
            {
                _returnValue = value;
            }
        }

        /// <summary>
        /// 开始位置
        /// </summary>
        public int BeginIndex
        {
            get
            {
                return _beginIndex;
            }
        }

        /// <summary>
        /// 函数类型
        /// </summary>
        public FunctionType FunctionType
        {
            get { return _functionType; }
            set { _functionType = value; }
        }

        /// <summary>
        /// 函数长度类型
        /// </summary>

        public int FunctionLength
        {
            get
            {
                // Examples: name "Max" with InputParams "1,2" gives 3+3+2 = 8, the length of
                // "Max(1,2)". An Arithmetic call with "1+2" gives 3+2 = 5. With a start index of
                // -1 the result is only InputParams.Length + 1.
                if (_beginIndex != -1)
                {
                    if (FunctionType == FunctionType.Arithmetic)
                    {
                        return InputParams.Length + 2;

                    }
                    else
                    {
                        return FunctionName.Length + InputParams.Length + 2;
                    }
                }
                else
                {
                    return InputParams.Length + 1;
                }
            }
        }
        #endregion
    }
}
