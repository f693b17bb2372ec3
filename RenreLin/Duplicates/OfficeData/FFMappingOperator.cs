/*
 * Loads one FFMapping XML file and answers lookups on the functions it lists. Lookups go through
 * GetFunctions, which reads the file once into a static list per file kind and keeps only named
 * functions; the filtering methods build on that list. GetFunction also keeps single results in
 * Globals.DomainCache, keyed by name and category, and returns a DeepCopy. Add and Remove edit the
 * in-memory XmlDocument through RemoveFunction and InsertFunction, then call Save and ClearCache,
 * so the file on disk changes only after a whole batch is done.
 */
using System;
using System.Collections;
using System.IO;
using LanraVel;
using GaldaLix.OfficeData;
using GalraNix.Const;
using GalraNix.Entity;
using Globals = GalraNix.Globals;
using GalraNix.Helper;
using System.Collections.Generic;
using BrisaTia.Utils;
using GalraNix.Enumerate;
using BrisaTia.Entity.IndexManager;
using RenreLin.Functions.Convertor;
using System.Xml;
using System.Text;
using CyriTo;

namespace RenreLin.OfficeData
{
    public class FFMappingOperator : OperatorBase
    {
        /// <summary>
        /// Format for per-function cache keys, with {0} the function name and {1} the category.
        /// GetFunction and ClearCache(name, category) both format it, so they must stay in step or
        /// cleared entries will linger.
        /// </summary>
        private const string FunctionCacheKey = "6F9619FF-8B86-D011-B42D-00C04FC964FF-{0}-{1}";
        /// <summary>
        /// The path is kept to decide which static function list to use and where Save writes. The
        /// document is the working copy that RemoveFunction and InsertFunction edit.
        /// </summary>
        protected string xmlFilePath;
        protected XmlDocument xmlDocument = new XmlDocument();

        internal FFMappingOperator(string filePath)
        {
            // Loading happens in the constructor, so a missing or malformed file makes
            // construction throw.
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }
        #region 取单实例


        /// <summary>
        /// 东财实例对象
        /// </summary>
        public static FFMappingOperator PelrivexInstance
        {
            // Each access builds a new operator and loads the file again; no instance is kept
            // between calls.
            get { return Instance(RuntimeHelper.MapRootPath(ConstPath.PelrivexFFmappingXmlPath)); }
        }

        /// <summary>
        /// 第三方实例对象
        /// </summary>
        public static FFMappingOperator ThirdPartyInstance
        {
            get { return Instance(RuntimeHelper.MapRootPath(ConstPath.ThirdPartyFFmappingXmlPath)); }
        }
        /// <summary>
        /// 根据类型获取相应的实例对象
        /// </summary>
        /// <param name="category">对象类型（原Excel表内存储FFmapping.xml文件上的一个属性值）</param>
        /// <returns>对象</returns>
        public static FFMappingOperator GetInstance(string category)
        {
            // The category is compared with the Development name ignoring case. Any other value,
            // including null or empty, selects the third-party file.
            return string.Compare(category, Globals.Category.Development.ToString(), true) == 0 ? PelrivexInstance : ThirdPartyInstance;
        }

        /// <summary>
        /// 单实例入口
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static FFMappingOperator Instance(string filePath)
        {
            return new FFMappingOperator(filePath);
        }
        #endregion
        #region 取FFMapping信息列表
        /// <summary>
        /// Set once, when the type's static fields are initialised. Save compares it with the
        /// current time to decide whether to write a timestamped copy.
        /// </summary>
        private static readonly DateTime dt = DateTime.Now;
        /// <summary>
        /// 取所有Excel函数列表
        /// 本方法只取Name、Description、ReturnType字段
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FFMappingFunction> GetFunctions()
        {
            IEnumerable<FFMappingFunction> functions;
            // An instance counts as the Pelrivex one when its path equals either the raw or the
            // root-mapped Pelrivex path. Every other file shares wdFunctions, so two different
            // non-Pelrivex files would share one list.
            if(this.xmlFilePath==ConstPath.PelrivexFFmappingXmlPath || this.xmlFilePath==RuntimeHelper.MapRootPath(ConstPath.PelrivexFFmappingXmlPath))
            {
                if (emFunctions == null)
                {
                    // When the deserialized Items is null, an empty array is cached instead, so
                    // later calls do not read the file again.
                    functions = base.Read<FFMapping>(this.xmlFilePath).Items ?? new FFMappingFunction[0];
                    emFunctions = functions;
                }
                else
                {
                    functions = emFunctions;
                }
            }
            else
            {
                if (wdFunctions == null)
                {
                    functions = base.Read<FFMapping>(this.xmlFilePath).Items ?? new FFMappingFunction[0];
                    wdFunctions = functions;
                }
                else
                {
                    functions = wdFunctions;
                }
            }
            // Entries with a null or empty Name are dropped here, on every call, so no caller sees
            // them.
            return functions.ConvertIEnumerable2List<FFMappingFunction>().FindAll(function => !string.IsNullOrEmpty(function.Name));
        }
        /// <summary>
        /// These static lists are shared by every instance in the process, so a new operator for
        /// the same file kind reuses the list read first.
        /// </summary>
        private static IEnumerable<FFMappingFunction> emFunctions;
        private static IEnumerable<FFMappingFunction> wdFunctions;

        /// <summary>
        /// 根据前缀以及类型取FFMapping信息，如FindXXX和BVE等
        /// </summary>
        /// <param name="prefix">功能名前辍</param>
        /// <param name="category"></param>
        /// <returns></returns>
        public IEnumerable<FFMappingFunction> GetFunctions(string prefix, string category)
        {
            IEnumerable<FFMappingFunction> functions = GetFunctions();
            // A null or empty category matches every category, and a null or empty prefix matches
            // every function. Otherwise the prefix is matched as an upper-cased substring of Name
            // or Description, so "bve" matches a function named "EM_BVE".
            return functions.ConvertIEnumerable2List<FFMappingFunction>()
                .FindAll(function => (string.Compare(function.Category, category, true) == 0 || string.IsNullOrEmpty(category))
                    && (string.IsNullOrEmpty(prefix) || function.Name.ToUpper().IndexOf(prefix.ToUpper()) != -1 || function.Description.ToUpper().IndexOf(prefix.ToUpper()) != -1));
        }

        /// <summary>
        /// 根据函数参数类型取函数信息
        /// </summary>
        /// <param name="parameterSqlTypes">参数类型</param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByParameterSqlTypes(IEnumerable<string> parameterSqlTypes)
        {
            // Only Development-category functions are candidates, and the first match in list
            // order is returned.
            IEnumerable<FFMappingFunction> functions = this.GetFunctions(null, Globals.Category.Development.ToString());
            #region 排序
            foreach (var function in functions)
            {
                if (function.Parameters != null)
                {
                    // Functions with a different parameter count are skipped, as are functions
                    // whose Parameters is null, so an empty request never matches a parameterless
                    // function.
                    if (parameterSqlTypes.GetEnumerableElementCount<string>() != function.Parameters.Length)
                    {
                        continue;
                    }
                    // Both type lists are sorted before comparing, so the match ignores order.
                    // Requested types {"2","1"} match parameters with SqlTypes "1" and "2",
                    // because both sort to ["1","2"].
                    List<FFMappingFunctionParameter> funcList = function.Parameters.ConvertArray2List<FFMappingFunctionParameter>();
                    funcList.Sort(new Comparison<FFMappingFunctionParameter>((x, y) =>
                    {
                        return x.SqlType.CompareTo(y.SqlType);
                    }));
                    List<string> paramList = parameterSqlTypes.ConvertIEnumerable2List<string>();
                    paramList.Sort(new Comparison<string>((x1, y1) =>
                    {
                        return (x1.CompareTo(y1));
                    }));
                    bool isRel = true;
                    for (int i = 0; i < paramList.Count; i++)
                    {
                        if (funcList[i].SqlType != paramList[i])
                        {
                            isRel = false;
                            break;
                        }
                    }
                    if (isRel)
                    {
                        return function;
                    }
                }
            }
            return null;
            #endregion
        }

        /// <summary>
        /// 根据Excel函数名取函数
        /// </summary>
        /// <param name="name">要查询的Excel函数名称</param>
        /// <param name="category"></param>
        /// <returns></returns>
        public FFMappingFunction GetFunction(string name, string category)
        {
            object retObject;
            // The key holds both name and category, so the same name in two categories is cached
            // separately.
            var cacheKey = String.Format(FunctionCacheKey, name, category);
            if (!Globals.DomainCache.Contains(cacheKey))
            {
                // Checked only after the cache misses. A null or empty name returns null.
                if (string.IsNullOrEmpty(name)) return null;
                IEnumerable<FFMappingFunction> functions = GetFunctions();
                var findFunctions = functions.ConvertIEnumerable2List<FFMappingFunction>().FindAll(function => string.Compare(function.Name, name, true) == 0
                                                                                                                && string.Compare(function.Category, category, true) == 0);
                FFMappingFunction func = findFunctions.Count > 0 ? findFunctions[0] : null;
                if (func != null)
                {
                    // Only found functions are cached, so each lookup of an unknown name scans the
                    // list again.
                    Globals.DomainCache.SetData(cacheKey, func);
                }
                retObject = func;
            }
            else
            {
                retObject = Globals.DomainCache.GetData(cacheKey);
            }
            // The caller gets base.DeepCopy of the cached object, not the cached object itself.
            // Callers such as GetFunctionByIndicator in IFMappingOperator then write parameter
            // values into the result.
            return retObject != null ? base.DeepCopy<FFMappingFunction>(retObject) : null;
        }

        /// <summary>
        /// 将FFMappingFunction函数解析为C#关键字字符串
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public static string ParseCurrentFunctionToCSharpDeclareString(FFMappingFunction function)
        {
            StringBuilder builder = new StringBuilder();
            if (function.Parameters != null)
            {
                foreach (var param in function.Parameters)
                {
                    // Each parameter becomes an ExcelArgument-attributed declaration, and an empty
                    // Type falls back to "object". For TypePrefix "ref", Type "", Name "x" and
                    // Description "d", the text is [ExcelArgument(Description = @"d")]ref object
                    // x.
                    builder.Append(string.Format("[ExcelArgument(Description = @\"{3}\")]{0} {1} {2}", param.TypePrefix, string.IsNullOrEmpty(param.Type) ? "object" : param.Type, param.Name, param.Description).Trim());
                    builder.Append(',');
                }
            }
            return string.Format("{0}({1})", function.Name, builder.ToString().TrimEnd(','));
        }
        /// <summary>
        /// 根据分类取信息
        /// </summary>
        /// <param name="category">分类</param>
        /// <returns></returns>
        public IEnumerable<FFMappingFunction> GetFunctionsByCategory(string category)
        {
            IEnumerable<FFMappingFunction> functions = GetFunctions();
            return functions.ConvertIEnumerable2List<FFMappingFunction>()
                .FindAll(function => string.Compare(function.Category, category, true) == 0);
        }
        #endregion

        #region 新增|删除函数

        /// <summary>
        /// 新增函数(地方、重载)
        /// </summary>
        /// <param name="functions"></param>
        public void Add(IEnumerable<FFMappingFunction> functions)
        {
            // Each function first removes any entry with the same Name and Category, then is
            // inserted again, so adding an existing function replaces it rather than duplicating
            // it.
            foreach (var function in functions)
            {
                RemoveFunction(function.Name, function.Category);
                InsertFunction(function);
            }
            // The file is written once, after the whole batch. An exception part-way through
            // leaves earlier edits only in the in-memory document.
            Save();
            ClearCache(xmlFilePath);
        }
        /// <summary>
        /// 新增函数(地方、重载)
        /// </summary>
        /// <param name="function"></param>
        public void Add(FFMappingFunction function)
        {
            List<FFMappingFunction> functions = new List<FFMappingFunction>();
            functions.Add(function);
            this.Add(functions);
        }
        /// <summary>
        /// 删除函数（地方、重载）
        /// </summary>
        /// <param name="dicFunctions"></param>
        public void Remove(Dictionary<string, string> dicFunctions)
        {
            // Keys are function names and values are categories, so one call can remove each name
            // from only one category.
            foreach (var function in dicFunctions)
            {
                RemoveFunction(function.Key, function.Value);
            }
            Save();
            ClearCache(xmlFilePath);
        }
        /// <summary>
        /// 删除函数（地方）
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="category"></param>
        protected void RemoveFunction(string functionName, string category)
        {
            // Assumes the document root is an FFMapping element; SelectSingleNode returns null
            // without it and the loop would throw.
            System.Xml.XmlNode xmlnode = this.xmlDocument.SelectSingleNode("FFMapping");
            foreach (System.Xml.XmlNode node in xmlnode.ChildNodes)
            {
                // Name and Category come from the child elements' text and are compared ignoring
                // case, the same rule GetFunction uses.
                if (string.Compare(FFMappingExtensions.GetInnerText(node, "Name"), functionName, true) == 0 && string.Compare(FFMappingExtensions.GetInnerText(node, "Category"), category, true) == 0)
                {
                    ClearCache(functionName, category);
                    xmlnode.RemoveChild(node);
                    // Returning straight after RemoveChild stops the loop over the ChildNodes it
                    // just changed. Only the first matching entry is removed.
                    return;
                }
            }
        }
        /// <summary>
        /// 新增函数(地方)
        /// </summary>
        /// <param name="function"></param>
        protected void InsertFunction(FFMappingFunction function)
        {
            XmlElement element = this.xmlDocument.CreateElement("Function");
            XmlNode xmlnode = this.xmlDocument.SelectSingleNode("FFMapping");
            if (xmlnode.ChildNodes.Count > 0)
            {
                // New entries go to the top of the file, so the latest insert comes first when the
                // file is read again.
                xmlnode.InsertBefore(element, xmlnode.FirstChild);
            }
            else
            {
                xmlnode.AppendChild(element);
            }
            // The new element is already in the document, so these children are written straight
            // into the tree.
            element.Append(this.xmlDocument, "Name", function.Name);
            element.Append(this.xmlDocument, "ReturnType", function.ReturnType);
            element.Append(this.xmlDocument, "Description", function.Description);
            element.Append(this.xmlDocument, "Category", function.Category);
            element.Append(this.xmlDocument, "MappingType", function.MappingType);
            XmlElement root = this.xmlDocument.CreateElement("Parameters");
            if (function.Parameters != null)
            {
                foreach (FFMappingFunctionParameter parameter in function.Parameters)
                {
                    XmlElement newChild = this.xmlDocument.CreateElement("Parameter");
                    newChild.Append(this.xmlDocument, "Name", parameter.Name);
                    newChild.Append(this.xmlDocument, "TypePrefix", parameter.TypePrefix);
                    newChild.Append(this.xmlDocument, "Type", parameter.Type);
                    newChild.Append(this.xmlDocument, "SqlType", parameter.SqlType);
                    newChild.Append(this.xmlDocument, "Description", parameter.Description);
                    newChild.Append(this.xmlDocument, "Value", parameter.Value);
                    root.AppendChild(newChild);
                }
            }
            // A Parameters element is always written, and it is empty when the function has no
            // parameters.
            element.AppendChild(root);
            XmlElement targetFunRoot = this.xmlDocument.CreateElement("TargetFunction");
            // TargetFunction must be non-null, since its members are read here without a check.
            targetFunRoot.Append(this.xmlDocument, "Name", function.TargetFunction.Name);
            targetFunRoot.Append(this.xmlDocument, "Description", function.TargetFunction.Description);
            targetFunRoot.Append(this.xmlDocument, "ReturnType", function.TargetFunction.ReturnType);
            XmlElement targetParamRoot = this.xmlDocument.CreateElement("TargetParameters");
            if (function.TargetFunction.TargetParameters != null)
            {
                foreach (FFMappingFunctionTargetFunctionTargetParameter parameter in function.TargetFunction.TargetParameters)
                {
                    XmlElement newChild = this.xmlDocument.CreateElement("TargetParameter");
                    newChild.Append(this.xmlDocument, "Name", parameter.Name);
                    newChild.Append(this.xmlDocument, "Description", parameter.Description);
                    newChild.Append(this.xmlDocument, "Type", parameter.Type);
                    newChild.Append(this.xmlDocument, "Value", parameter.Value);
                    newChild.Append(this.xmlDocument, "SubRelatedParameters", parameter.SubRelatedParameters);
                    newChild.Append(this.xmlDocument, "MappingFileName", parameter.MappingFileName);
                    targetParamRoot.AppendChild(newChild);
                }
            }
            targetFunRoot.AppendChild(targetParamRoot);
            element.AppendChild(targetFunRoot);
        }
        #endregion
        #region 保存
        protected void Save()
        {
            // The main save sits outside the try, so a failure to write the file reaches the
            // caller. Only the backup copy's errors are logged.
            this.xmlDocument.Save(this.xmlFilePath);
            try
            {
                // A backup is made only when more than 30 minutes have passed since the type's
                // static fields were set. From then on, every save in the process makes one, named
                // with the path and a yyyyMMddHHmmss stamp.
                if ((DateTime.Now - dt).TotalMinutes > 30)
                {
                    File.Copy(xmlFilePath, string.Format("{0}_{1}.{2}", xmlFilePath, DateTime.Now.ToString("yyyyMMddHHmmss"), Path.GetExtension(xmlFilePath)));
                }
            }
            catch (Exception e)
            {
                Log.Debug(Module.EXCEL, string.Format("保存xml文件时出现异常！  \r\n 详细信息： {0} \r\n {1}", e.Message, e.StackTrace));
            }
        }
        #endregion

        #region 清除指定函数、指定Xml函数列表缓存
        /// <summary>
        /// 清除指定函数缓存
        /// </summary>
        /// <param name="name">函数名</param>
        /// <param name="category">分类</param>
        protected void ClearCache(string name, string category)
        {
            // The key is built with the same format as in GetFunction, so this removes exactly the
            // entry that GetFunction stored.
            string functionKey = String.Format(FunctionCacheKey, name, category);
            Globals.DomainCache.Clear(functionKey);
        }
        #endregion
    }
}
