/*
 * Loads one function-mapping XML file per instance and answers queries and edits on the functions
 * it declares. Reads go through GetFunctions, which deserializes the file once into one of two
 * static lists, chosen by whether the path is the default source's path. Single lookups by name
 * and category go through DomainCache. Edits change the in-memory XmlDocument through
 * RemoveFunction and InsertFunction. Save then writes the file, and the path-based ClearCache runs
 * last.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Reflection;
using System.IO;

using GalraNix.Const;
using GalraNix.Globals;
using BrisaTia.Utils;
using GalraNix.Helper;
using CyriTo;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 函数映射层操作类
    /// </summary>
    public class FFMappingOperator : GaldaLix.OfficeData.OperatorBase
    {
        /// <summary>
        /// Format for DomainCache keys: {0} is the function name and {1} the category. The key has
        /// no file path, so the same name and category in two files share one entry.
        /// </summary>
        private const string FunctionCacheKey = "6F9619FF-8B86-D011-B42D-00C04FC964FF-{0}-{1}";

        /// <summary>
        /// 文件路径
        /// </summary>
        protected string xmlFilePath;

        /// <summary>
        /// Xml文档对象
        /// </summary>
        protected XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// 默认数据源所有函数
        /// </summary>
        private static IEnumerable<FFMappingFunction> emFunctions;

        /// <summary>
        /// 万德所有函数
        /// </summary>
        private static IEnumerable<FFMappingFunction> wdFunctions; 
        
        /// <summary>
        /// 构造函数赋值
        /// </summary>
        /// <param name="filePath">文件路径</param>
        internal FFMappingOperator(string filePath)
        {
            // The file is loaded before the path is stored, so a load failure throws from the
            // constructor.
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }
        /// <summary>
        /// 默认数据源实例
        /// </summary>
        public static FFMappingOperator PelrivexInstance
        {
            // Each access builds a new instance and reloads the file. Only the static function
            // lists and the cache carry over between instances.
            get { return Instance(RuntimeHelper.MapRootPath(ConstPath.PelrivexFFmappingXmlPath)); }
        }
        /// <summary>
        /// 第三方库实例
        /// </summary>
        public static FFMappingOperator ThirdPartyInstance
        {
            get { return Instance(RuntimeHelper.MapRootPath(ConstPath.ThirdPartyFFmappingXmlPath)); }
        }

        /// <summary>
        /// 根据创建数据类别实例化，默认为默认数据源
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static FFMappingOperator GetInstance(string category)
        {
            // Any category other than PelriVex, compared without case and including null, selects
            // the third-party file.
            return string.Compare(category, Category.PelriVex.ToString(), true) == 0 ? PelrivexInstance : ThirdPartyInstance;
        }
        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="filePath">Xml文档路径</param>
        /// <returns>实例化的FFMappingOperator</returns>
        private static FFMappingOperator Instance(string filePath)
        {
            return new FFMappingOperator(filePath);
        }
        /// <summary>
        /// 获取函数对象
        /// </summary>
        /// <returns>返回对应的文件对象</returns>
        public IEnumerable<FFMappingFunction> GetFunctions()
        {
            IEnumerable<FFMappingFunction> raw;
            // Paths are compared as exact strings. Every path other than the default one shares
            // wdFunctions, so the first such file read fills that list for as long as the static
            // field is kept.
            if (xmlFilePath == RuntimeHelper.MapRootPath(ConstPath.PelrivexFFmappingXmlPath))
            {
                if (emFunctions == null)
                {
                    // A file with no items becomes an empty array, so the list counts as loaded
                    // and the file is not read again.
                    raw = Read<FFMapping>(xmlFilePath).Items ?? new FFMappingFunction[] { };
                    emFunctions = raw;
                }
                else
                {
                    raw = emFunctions;
                }
            }
            else
            {
                if (wdFunctions == null)
                {
                    raw = Read<FFMapping>(xmlFilePath).Items ?? new FFMappingFunction[] { };
                    wdFunctions = raw;
                }
                else
                {
                    raw = wdFunctions;
                }
            }

            // Unnamed entries are dropped on every call. FindAll returns a new list, but it holds
            // the same function objects as the static list.
            return DataHelper.ConvertIEnumerable2List(raw).FindAll(function => !string.IsNullOrEmpty(function.Name));
        }
        /// <summary>
        /// 搜索xml文档返回对应的函数
        /// </summary>
        /// <param name="prefix">前缀，名称或说明匹配</param>
        /// <param name="category">类别，区分数据源</param>
        /// <returns>返回对应的函数信息</returns>
        public IEnumerable<FFMappingFunction> GetFunctions(string prefix, string category)
        {
            IEnumerable<FFMappingFunction> raw = GetFunctions();
            // An empty category matches every category. The prefix is upper-cased like the name
            // and description it is compared against.
            return DataHelper.ConvertIEnumerable2List(raw).FindAll(function =>
                (string.Compare(function.Category, category, true) == 0 || string.IsNullOrEmpty(category)) &&
                (string.IsNullOrEmpty(prefix) || function.Name.ToUpper().IndexOf(prefix.ToUpper()) != -1 || function.Description.ToUpper().IndexOf(prefix.ToUpper()) != -1));
        }
        /// <summary>
        /// 根据参数类型获取函数
        /// </summary>
        /// <param name="parameterSqlTypes">参数Sql类型</param>
        /// <returns>返回对应的函数</returns>
        public FFMappingFunction GetFunctionByParameterSqlTypes(IEnumerable<string> parameterSqlTypes)
        {
            // Matches parameter SQL types regardless of order. Both sides are sorted and compared
            // position by position, with case. The first PelriVex function with the same count and
            // types is returned, or null if none matches. For example, ["int","varchar"] matches a
            // function whose parameters are (varchar, int).
            var pelrivexFunctions = GetFunctions(null, Category.PelriVex.ToString());
            foreach (FFMappingFunction function in pelrivexFunctions)
            {
                // Functions whose Parameters array is null never match, even for an empty type
                // list.
                if (function.Parameters != null && DataHelper.GetEnumerableElementCount(parameterSqlTypes) == function.Parameters.Length)
                {
                    List<FFMappingFunctionParameter> functionParameters = DataHelper.ConvertArray2List(function.Parameters);
                    functionParameters.Sort((x, y) => x.SqlType.CompareTo(y.SqlType));

                    List<string> xs = DataHelper.ConvertIEnumerable2List(parameterSqlTypes);
                    xs.Sort((x, y) => x.CompareTo(y));

                    bool sameFunction = true;
                    for (int i = 0; i < xs.Count; i++)
                    {
                        if (functionParameters[i].SqlType != xs[i])
                        {
                            sameFunction = false;
                            break;
                        }
                    }

                    if (sameFunction) return function;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取函数配置对象
        /// </summary>
        /// <param name="name">函数名称</param>
        /// <param name="category">函数类别</param>
        /// <returns>函数配置对象</returns>
        public FFMappingFunction GetFunction(string name, string category)
        {
            // Cache hits are returned before the empty-name check, so the check applies only on a
            // miss.
            string key = string.Format(FunctionCacheKey, name, category);
            object function = null;
            if (DomainCache.Contains(key))
                function = DomainCache.GetData(key);
            else
            {
                if (string.IsNullOrEmpty(name))
                    return null;

                IEnumerable<FFMappingFunction> raw = GetFunctions();
                // Name and category are matched without case; when several entries match, the
                // first in document order wins.
                List<FFMappingFunction> list = DataHelper.ConvertIEnumerable2List(raw).FindAll(function2 => string.Compare(function2.Name, name, true) == 0 && string.Compare(function2.Category, category, true) == 0);
                function = (list.Count > 0) ? list[0] : null;
                // Misses are not cached, so a missing function is searched for again on every
                // call.
                if (function != null)
                    DomainCache.SetData(key, function);
            }

            // The object is passed through DeepCopy before it is returned, rather than returned as
            // cached.
            return (function != null) ? DeepCopy<FFMappingFunction>(function) : null;
        }
        /// <summary>
        /// 分析当前函数， 根据这些信息生产函数头，输出C#声明函数语句
        /// </summary>
        public static string ParseCurrentFunctionToCSharpDeclareString(FFMappingFunction function)
        {
            StringBuilder sbarguments = new StringBuilder();

            if (function.Parameters != null)
            {
                foreach (FFMappingFunctionParameter parameter in function.Parameters)
                {
                    // Each parameter becomes an ExcelArgument-attributed declaration, and a
                    // missing Type becomes object. Prefix "ref", type "double", name "x" and
                    // description "d" give [ExcelArgument(Description = @"d")]ref double x.
                    sbarguments.Append((string.Format("[ExcelArgument(Description = @\"{3}\")]{0} {1} {2}",
                        parameter.TypePrefix,
                        (string.IsNullOrEmpty(parameter.Type) ? "object" : parameter.Type),
                        parameter.Name,
                        parameter.Description)).Trim());
                    sbarguments.Append(',');
                }
            }

            return string.Format("{0}({1})", function.Name, sbarguments.ToString().TrimEnd(','));
        }
        /// <summary>
        /// 根据类别获取函数
        /// </summary>
        /// <param name="category">函数类别</param>
        /// <returns>返回对应的函数集合</returns>
        public IEnumerable<FFMappingFunction> GetFunctionsByCategory(string category)
        {
            IEnumerable<FFMappingFunction> raw = GetFunctions();
            return DataHelper.ConvertIEnumerable2List(raw).FindAll(function => string.Compare(function.Category, category, true) == 0);
        }
        /// <summary>
        /// 批量添加函数映射
        /// </summary>
        /// <param name="functions">批量添加的函数</param>
        public void Add(IEnumerable<FFMappingFunction> functions)
        {
            // All edits happen in memory first. Save and the cache clear run once after the loop,
            // so an exception midway leaves the file on disk unchanged.
            foreach (FFMappingFunction function in functions)
            {
                RemoveFunction(function.Name, function.Category); //先执行删除操作，避免多次添加的重复
                InsertFunction(function);
            }
            Save();
            ClearCache(xmlFilePath);
        }
        /// <summary>
        /// 添加函数
        /// </summary>
        /// <param name="function">函数对象</param>
        public void Add(FFMappingFunction function)
        {
            RemoveFunction(function.Name, function.Category); //先执行删除操作，避免多次添加的重复
            InsertFunction(function);
            Save();
            ClearCache(xmlFilePath);
        }
        /// <summary>
        /// 批量删除函数映射
        /// </summary>
        /// <param name="dicFunctions">批量删除的函数名与类别</param>
        public void Remove(Dictionary<string, string> dicFunctions)
        {
            // Keys are function names and values are categories, so one call can remove only one
            // category per name.
            foreach (KeyValuePair<string, string> kvp in dicFunctions)
            {
                RemoveFunction(kvp.Key, kvp.Value);
            }

            Save();
            ClearCache(xmlFilePath);
        }

        #region 私有方法
        /// <summary>
        /// 删除函数
        /// </summary>
        /// <param name="functionName">函数名</param>
        protected void RemoveFunction(string functionName, string category)
        {
            // The root element must be FFMapping. Only the first matching Function node is
            // removed, and returning at once also avoids changing ChildNodes while the loop
            // iterates over it.
            XmlNode root = xmlDocument.SelectSingleNode("FFMapping");
            foreach (XmlNode node in root.ChildNodes)
            {
                if (string.Compare(node.GetInnerText("Name"), functionName, true) == 0
                    && string.Compare(node.GetInnerText("Category"), category, true) == 0)
                {
                    // Drops the name-category entry that GetFunction would otherwise keep serving.
                    ClearCache(functionName, category);
                    root.RemoveChild(node);
                    return;
                }
            }
        }
        /// <summary>
        /// 插入函数
        /// </summary>
        /// <param name="function"></param>
        protected void InsertFunction(FFMappingFunction function)
        {
            XmlNode root = xmlDocument.SelectSingleNode("FFMapping");

            XmlElement functionElement = xmlDocument.CreateElement("Function");
            // New functions go first, so GetFunction's first-match lookup finds them ahead of
            // older entries.
            if (root.ChildNodes.Count > 0)
                root.InsertBefore(functionElement, root.FirstChild);
            else
                root.AppendChild(functionElement);
            functionElement.Append(xmlDocument, "Name", function.Name);
            functionElement.Append(xmlDocument, "ReturnType", function.ReturnType);
            functionElement.Append(xmlDocument, "Description", function.Description);
            functionElement.Append(xmlDocument, "Category", function.Category);
            functionElement.Append(xmlDocument, "MappingType", function.MappingType);

            //Parameters
            XmlElement parametersElement = xmlDocument.CreateElement("Parameters");
            if (function.Parameters != null)
                foreach (FFMappingFunctionParameter param in function.Parameters)
                {
                    XmlElement parameterElement = xmlDocument.CreateElement("Parameter");
                    parameterElement.Append(xmlDocument, "Name", param.Name);
                    parameterElement.Append(xmlDocument, "TypePrefix", param.TypePrefix);
                    parameterElement.Append(xmlDocument, "Type", param.Type);
                    parameterElement.Append(xmlDocument, "SqlType", param.SqlType);
                    parameterElement.Append(xmlDocument, "Description", param.Description);
                    parameterElement.Append(xmlDocument, "Value", param.Value);
                    parametersElement.AppendChild(parameterElement);
                }
            functionElement.AppendChild(parametersElement);

            //TargetFunction
            XmlElement targetFunctionElement = xmlDocument.CreateElement("TargetFunction");
            // TargetFunction must be set. Parameters and TargetParameters may be null, and then
            // give empty container elements.
            targetFunctionElement.Append(xmlDocument, "Name", function.TargetFunction.Name);
            targetFunctionElement.Append(xmlDocument, "Description", function.TargetFunction.Description); 
            targetFunctionElement.Append(xmlDocument, "ReturnType", function.TargetFunction.ReturnType);

            //TargetParameters
            XmlElement targetParametersElement = xmlDocument.CreateElement("TargetParameters");
            if (function.TargetFunction.TargetParameters != null)
                foreach (FFMappingFunctionTargetFunctionTargetParameter param in function.TargetFunction.TargetParameters)
                {
                    XmlElement targetParameterElement = xmlDocument.CreateElement("TargetParameter");
                    targetParameterElement.Append(xmlDocument,"Name", param.Name);
                    targetParameterElement.Append(xmlDocument, "Description", param.Description);
                    targetParameterElement.Append(xmlDocument, "Type", param.Type);
                    targetParameterElement.Append(xmlDocument, "Value", param.Value);
                    targetParameterElement.Append(xmlDocument, "SubRelatedParameters", param.SubRelatedParameters);
                    targetParameterElement.Append(xmlDocument, "MappingFileName", param.MappingFileName);
                    targetParametersElement.AppendChild(targetParameterElement);
                }
            targetFunctionElement.AppendChild(targetParametersElement);

            functionElement.AppendChild(targetFunctionElement);
        }
        /// <summary>
        /// 保存xml文档对象
        /// </summary>
        protected void Save()
        {
            //文档对象成功修改后，保存xml文档对象
            xmlDocument.Save(xmlFilePath);

            // The save has already happened, so a failed backup copy is only logged and does not
            // affect it.
            try
            {
                // No copy is made until more than 30 minutes have passed since dt; after that
                // every Save makes one.
                if ((DateTime.Now - dt).TotalMinutes > 30)
                {
                    // The backup name is the full path followed by the current time and the
                    // extension.
                    File.Copy(xmlFilePath, string.Format("{0}_{1}.{2}", xmlFilePath, DateTime.Now, Path.GetExtension(xmlFilePath)));
                }
            }
            catch (Exception ex)
            {
                Log.Debug(CyriTo.Module.EMPackage, string.Format("保存xml文件时出现异常！  \r\n 详细信息： {0} \r\n {1}", ex.Message, ex.StackTrace));
            }
        }
        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="name">函数名</param>
        protected void ClearCache(string name, string category)
        {
            // Builds the same key as GetFunction, so only that one name-category entry is cleared.
            string key = string.Format(FunctionCacheKey, name, category);
            DomainCache.Clear(key);
        }

        /// <summary>
        /// Set once when the class's static fields are initialised; Save measures the backup
        /// interval from it.
        /// </summary>
        private static readonly DateTime dt = DateTime.Now;
        #endregion
    }
}
