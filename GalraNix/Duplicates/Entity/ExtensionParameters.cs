using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 保存一些额外的参数的对象,主要是在xml文件中保存
    ///排序显示和格式 
    ///AddMode, SORT_KEY, SORT_MODE;SORT_KEY;SORT_MODE
    ///1-SORT_KEY是需要排序的索引编号【从第一行开始，不管是否作为函数参数一列】。
    ///2-SORT_MODE排序方式【1升序；0降序】；
    ///3-AddMode为当前所有点加上行限制参数；
    ///数值型格式输出
    ///函数名;函数参数
    /// </summary>
    [System.Serializable]
    public class ExtensionParameters
    {
        /// <summary>
        /// 函数名
        /// </summary>
        private string functionName;
        /// <summary>
        /// 函数参数
        /// </summary>
        private List<LanraVel.ObjectParamter> parameters;

        /// <summary>
        /// One function name with its parameter list per entry.
        /// </summary>
        public string FunctionName
        {
            get { return functionName; }
            set { functionName = value; }
        }

        /// <summary>
        /// Parameters has no initializer and stays null until a list is assigned.
        /// </summary>
        public List<LanraVel.ObjectParamter> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
    }
}
