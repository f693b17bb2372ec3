/*
 * Keeps a list of public methods loaded by reflection from named classes in named assemblies,
 * answers lookups over them by return type or fixed name, and invokes a chosen method for a
 * FunctionProperty. AddFunctions appends the methods of one class and skips any already held with
 * the same library, class and MethodInfo. InvokeMethod loads the assembly and creates a fresh
 * instance on each call, passes the inputs as one array argument, and stores the result on the
 * FunctionProperty. ExpressionContext, also declared here, only holds an expression string and a
 * return value.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using QuateMex.ExpressionParser.Entity;
using QuateMex.CustomMath;

namespace QuateMex.ExpressionParser
{
    public class FunctionManager
    {
        #region 私有变量定义

        /// <summary>
        /// 库名
        /// </summary>
        private string _libraryName;
        /// <summary>
        /// 类名
        /// </summary>
        private string _className;
        /// <summary>
        /// 方法属性列表
        /// </summary>
        private IList<MethodProperty> _methods;
       
        #endregion

        #region 构造函数

        /// <summary>
        /// 函数管理器构造函数
        /// </summary>
        public FunctionManager()
        {
            _methods = new List<MethodProperty>();
        }

        #endregion

        #region 函数管理

        /// <summary>
        /// 是否重复加载
        /// </summary>
        /// <param name="methodProperty"></param>
        /// <returns></returns>
        private bool FindMethodProperty(MethodProperty methodProperty)
        {
            if (_methods != null)
            {
                foreach (MethodProperty method in _methods)
                {
                    // Two entries count as one only when library name, class name and MethodInfo
                    // all compare equal with ==.
                    if (method.LibraryName == methodProperty.LibraryName &&
                        method.ClassName == methodProperty.ClassName &&
                        method.MethodInfo == methodProperty.MethodInfo)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void AddFunctions(string libraryName, string className)
        {
            // These fields hold only the latest call's names; each added MethodProperty keeps its
            // own copy.
            _libraryName = libraryName;
            _className = className;

            //反射指标库中的类
            Assembly library = Assembly.Load(_libraryName);

            // GetType returns null for a missing class, and the GetMethods call below then throws.
            System.Type type = library.GetType(_className);

            // The instance created here is not kept; InvokeMethod creates its own for every call.
            library.CreateInstance(className, false);

            // GetMethods() without flags returns public instance and static methods, including
            // those inherited from object such as ToString and GetHashCode, so those are
            // registered as well.
            foreach (MethodInfo methodInfo in type.GetMethods())
            {
                MethodProperty methodProperty = new MethodProperty();
                methodProperty.LibraryName = _libraryName;
                methodProperty.ClassName = _className;
                methodProperty.MethodInfo = methodInfo;
                if (!FindMethodProperty(methodProperty))
                {
                    _methods.Add(methodProperty);
                }
            }
        }

        public IList<MethodProperty> GetMethods()
        {
            // Returns a new list, so callers can change it without touching _methods; the
            // MethodProperty objects themselves are shared.
            IList<MethodProperty> ms = new List<MethodProperty>();
            foreach (MethodProperty methodProperty in _methods)
            {
                ms.Add(methodProperty);
            }
            return ms;
        }

        public IList<MethodProperty> GetDoubleMethods()
        {
            IList<MethodProperty> ms = new List<MethodProperty>();
            foreach (MethodProperty methodProperty in _methods)
            {
                // Only an exact double return type counts; methods returning int, float or a
                // nullable double are left out.
                if (methodProperty.MethodInfo.ReturnType == typeof(double))
                {
                    ms.Add(methodProperty);
                }
            }
            return ms;
        }

        public IList<MethodProperty> GetDateTimeMethods()
        {
            IList<MethodProperty> ms = new List<MethodProperty>();
            foreach (MethodProperty methodProperty in _methods)
            {
                if (methodProperty.MethodInfo.ReturnType == typeof(DateTime))
                {
                    ms.Add(methodProperty);
                }
            }
            return ms;
        }

        /// <summary>
        /// 获取代数类
        /// </summary>
        /// <returns></returns>
        public MethodProperty GetArithmeticMethod()
        {
            foreach (MethodProperty methodProperty in _methods)
            {
                // The first method named Arithmetic that returns double and takes exactly one
                // parameter is returned; null when none was loaded.
                if (methodProperty.MethodInfo.ReturnType == typeof(double) && methodProperty.MethodInfo.Name == "Arithmetic" && methodProperty.MethodInfo.GetParameters().Length == 1)
                {
                    return methodProperty;
                }
            }
            return null;
        }

        /// <summary>
        /// 比较类
        /// </summary>
        /// <returns></returns>
        public MethodProperty GetComparingMethod()
        {
            foreach (MethodProperty methodProperty in _methods)
            {
                // Same rule as GetArithmeticMethod, with the name Comparing and a bool return
                // type.
                if (methodProperty.MethodInfo.ReturnType == typeof(bool) && methodProperty.MethodInfo.Name == "Comparing" && methodProperty.MethodInfo.GetParameters().Length == 1)
                {
                    return methodProperty;
                }
            }
            return null;
        }

        /// <summary>
        /// 函数类
        /// </summary>
        /// <returns></returns>
        public MethodProperty GetToBooleanMethod()
        {
            foreach (MethodProperty methodProperty in _methods)
            {
                // Same rule again, with the name ToBoolean and a bool return type.
                if (methodProperty.MethodInfo.ReturnType == typeof(bool) && methodProperty.MethodInfo.Name == "ToBoolean" && methodProperty.MethodInfo.GetParameters().Length == 1)
                {
                    return methodProperty;
                }
            }
            return null;
        }

        public void InvokeMethod(FunctionProperty functionProperty, object[] inputParams)
        {
            object returnValue = null;

            //反射指标库中的类
            Assembly library = System.Reflection.Assembly.Load(functionProperty.MethodProperty.LibraryName);

            // The class is loaded and a new instance is created on every call, so no state carries
            // over between calls.
            System.Type type = library.GetType(functionProperty.MethodProperty.ClassName);
            object objectInstance = library.CreateInstance(functionProperty.MethodProperty.ClassName, false);

            // The whole inputParams array, or null, is passed as one single argument, which fits
            // the one-parameter lookups above.
            try
            {
                //调用成员
                returnValue = type.InvokeMember(functionProperty.FunctionName, BindingFlags.InvokeMethod, null, objectInstance, new object[] { inputParams });
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a new Exception that keeps the original as
                // InnerException; an exception thrown inside the invoked method arrives wrapped in
                // a TargetInvocationException.
                Exception eee = new Exception("调用函数出错: " + ex.Message, ex);
                throw eee;
            }

            // A null result returned by the method is stored as an
            // error string instead of a value, and callers see it as ReturnValue.
            if (returnValue == null)
            {
                // For example, a method named Max that returns null leaves "Max error:返回为空" as the
                // ReturnValue.
                functionProperty.ReturnValue = functionProperty.FunctionName + " error:返回为空";
            }
            else
            {
                functionProperty.ReturnValue = returnValue;
            }
        }
        #endregion
    }
    /// <summary>
    /// Holder for an expression text and a result; nothing in this class evaluates the text.
    /// </summary>
    public class ExpressionContext
    {
        public ExpressionContext() { }

        #region 私有变量定义

        /// <summary>
        /// 表达式
        /// </summary>
        private string _expressionText;

        /// <summary>
        /// 返回值
        /// </summary>
        private object _returnValue;

        #endregion

        #region 公共方法和属性

        /// <summary>
        /// 表达式
        /// </summary>
        public string ExpressionText
        {
            get
            {
                return _expressionText;
            }
            set
            {
                _expressionText = value;
            }
        }

        /// <summary>
        /// 返回字符串
        /// </summary>
        public string ReturnString
        {
            get
            {
                // Removes every leading and trailing double quote, not just one pair, so the text
                // "a" wrapped in two quotes on each side becomes a. Reading this while
                // ExpressionText is null throws.
                string trimmed=_expressionText.TrimStart('\"');
                return trimmed.TrimEnd('\"');
            }
        }

        /// <summary>
        /// 返回值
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

        #endregion

    }
}
