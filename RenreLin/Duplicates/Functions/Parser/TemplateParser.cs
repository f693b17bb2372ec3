/*
 * Generates Excel-DNA add-in source and a batch script that packs it into an xll. Two templates
 * are read from disk on first use and cached. BuildClass fills the class template with stubs built
 * from the "Brivovo" mapping functions and from the financial function list. It writes the .dna
 * file and a .bat file and returns the batch path, which ExecuteBat can then launch. Each stub is
 * a fresh copy of the function template with its signature, category, description and script
 * placeholders replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Imaging;
using System.IO;
using RenreLin.OfficeData;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using BrisaTia.Entity.FunctionLib;
using LanraVel;
using RenreLin.Functions.Convertor;
using EmPAD;

namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// 模板解析器
    /// </summary>
    public static class TemplateParser
    {
        /// <summary>
        /// 函数模板
        /// </summary>
        static string _FunctionTemplateContent;
        /// <summary>
        /// xll模板
        /// </summary>
        static string _XllTemplateContent;

        /// <summary>
        /// 函数模板内容
        /// </summary>
        static string FunctionTemplateContent
        {
            get
            {
                // An empty template file is reread on every access, because the cache test treats
                // empty text as missing.
                if (string.IsNullOrEmpty(_FunctionTemplateContent))
                {
                    _FunctionTemplateContent = File.ReadAllText(RuntimeHelper.MapRootPath(ConstPath.FunctiontemplateTplPath));
                }
                return _FunctionTemplateContent;
            }
        }

        /// <summary>
        /// 类模板内容
        /// </summary>
        static string XllTemplateContent
        {
            get
            {
                if (string.IsNullOrEmpty(_XllTemplateContent))
                {
                    _XllTemplateContent = File.ReadAllText(RuntimeHelper.MapRootPath(ConstPath.XlltemplateTplPath));
                }
                return _XllTemplateContent;
            }
        }

        #region 创建函数
        /// <summary>
        /// 构建函数
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        private static string BuildFunctions(string category)
        {
            string result = FunctionTemplateContent;
            StringBuilder sbBuilder = new StringBuilder();
            var functions = FFMappingOperator.GetInstance(category).GetFunctionsByCategory(category);
        
            // Each function gets its own copy of the template, and the copies are concatenated in
            // the order returned.
            foreach (var item in functions)
            {
                StringBuilder sb = new StringBuilder(result);
                // The call body comes from the C# convertor and the declaration from
                // FFMappingOperator.
                string scripts = ConvertorFactory.Instance.Create(Language.CSharp.ToString()).GenerateTargetFunction(item);
                string funParaString = FFMappingOperator.ParseCurrentFunctionToCSharpDeclareString(item);
                sb = sb.Replace(ConstTemplateLabel.FunctiontemplateFunctionnameandparameters, funParaString);
                sb = sb.Replace(ConstTemplateLabel.FunctiontemplateCategory, item.Category);
                sb = sb.Replace(ConstTemplateLabel.FunctiontemplateDescription, item.Description);
                sb = sb.Replace(ConstTemplateLabel.FunctiontemplateFunctionscript, scripts);
                sbBuilder.Append(sb);
            }
            return sbBuilder.ToString();
        }

        //读取财务函数内容
        private static string BuildFinancalFunctions()
        {
            // Builds one stub per financial function from its FuncPara JSON. That JSON must decode
            // to a list of at least two entries: the parameters of entry 0 come first, then those
            // of entry 1.
            string result = FunctionTemplateContent;
            StringBuilder sbBuilder = new StringBuilder();

            IList<BrisaTia.Entity.FunctionLib.PAD_FinaFunction> list = FunctionsData.GetList();
            if (list != null)
            {
                foreach (var item in list)
                {
                    try
                    {
                        //反序列化
                        List<FuncParameterJson> listFun = JSONHelper.DeserializeObject<List<FuncParameterJson>>(item.FuncPara);
                        List<FuncParameter> funcP = listFun[0].ParameterValue;
                        List<FuncParameter> funcO = listFun[1].ParameterValue;

                        StringBuilder sb = new StringBuilder(result);
                        //声明变量
                        string scripts = "";
                        string funParaString = "";
                        // Each parameter is declared as object in the signature and passed by name
                        // in the call. Example: FuncName F with parameters a and class gives
                        // "F(object a,object @class)" and "F(a,@class)".
                        foreach (var itemJson in funcP)
                        {
                            FuncParameter jsonP = itemJson;
                            funParaString = funParaString + "object " + FixParameterName(jsonP.ParamEngName) + ",";
                        }
                        foreach (var itemJson in funcP)
                        {
                            FuncParameter jsonP = itemJson;
                            scripts = scripts + FixParameterName(jsonP.ParamEngName) + ",";
                        }

                        foreach (var itemJson in funcO)
                        {
                            FuncParameter jsonO = itemJson;
                            funParaString = funParaString + "object " + FixParameterName(jsonO.ParamEngName) + ",";
                        }
                        foreach (var itemJson in funcO)
                        {
                            FuncParameter jsonO = itemJson;
                            scripts = scripts + FixParameterName(jsonO.ParamEngName) + ",";
                        }
                        // Trim(',') removes the trailing comma; a function with no parameters
                        // gives "F()".
                        funParaString = string.Format("{0}({1})", item.FuncName, funParaString.Trim(','));
                        scripts = string.Format("{0}({1})", item.FuncName, scripts.Trim(','));

                        sb = sb.Replace(ConstTemplateLabel.FunctiontemplateFunctionnameandparameters, funParaString);
                        // Financial stubs always get the fixed category text "brivovo".
                        sb = sb.Replace(ConstTemplateLabel.FunctiontemplateCategory, "brivovo");
                        sb = sb.Replace(ConstTemplateLabel.FunctiontemplateDescription, item.FuncDesc);
                        sb = sb.Replace(ConstTemplateLabel.FunctiontemplateFunctionscript, scripts);
                        sbBuilder.Append(sb);
                    }
                    catch (Exception ex)
                    {
                        // A bad entry is logged and then aborts the whole build rather than being
                        // skipped.
                        LogHelper.Error(ex);
                        throw new Exception(ex.ToString());
                    }
                }
            }

            return sbBuilder.ToString();
        }
        #endregion

        /// <summary>
        /// 修正参数名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string FixParameterName(string name)
        {
            // Only these four C# keywords are escaped with '@'; any other reserved word passes
            // through unchanged.
            if (name == "class" || name == "value" || name == "abstract" || name == "static")
            {
                name = "@" + name;
            }
            return name;
        }

        /// <summary>
        /// 构建类
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static string BuildClass(string category)
        {
            StringBuilder sb = new StringBuilder(XllTemplateContent);
            // The class is named after the category plus "Extensions".
            sb = sb.Replace(ConstTemplateLabel.ClasstemplateClassname, string.Format("{0}Extensions", category));
            // Category-based functions are always built from "Brivovo" whatever category is passed
            // in. Financial functions are appended after them.
            sb = sb.Replace(ConstTemplateLabel.ClasstemplateFunctions, BuildFunctions("Brivovo") + Environment.NewLine + BuildFinancalFunctions());

            // The output path template is formatted with the category, and the file is recreated
            // on each run in UTF-8.
            string outputDnaFile = string.Format(RuntimeHelper.MapRootPath(ConstPath.ExcceldnaOutputPath), category);

            using (FileStream fs = new FileStream(outputDnaFile, FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.Write(sb.ToString());
                }
            }
            string outputBatchFile = outputDnaFile + ".bat";
            // Assumes the output path ends in ".dna": "X.dna" gives "X.dna.bat" and the final
            // add-in "X-packed.xll".
            string packedXllFile = outputBatchFile.Replace(".dna.bat", "-packed.xll");

            // A GUID prefix gives each run its own temporary copy. PackedName gives the packed
            // name that the script later renames.
            string relativeTempDnaFile = string.Format("{0}_{1}", Guid.NewGuid(), Path.GetFileName(outputDnaFile));
            string relativeTempPackedDnaFile = PackedName(relativeTempDnaFile);

            using (FileStream fs = new FileStream(outputBatchFile, FileMode.Create))
            {
                // The batch file uses the system ANSI code page, unlike the UTF-8 .dna file.
                using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
                {
                    sw.WriteLine("@echo off");
                    sw.WriteLine("pushd %~dp0");
                    sw.WriteLine("set cp=%~dp0");
                    sw.WriteLine(@"::/Office/Excel/Tools");
                    // filerpl.exe receives the generated file, the token {$BIN}, the batch folder
                    // minus its last 19 characters followed by "bin", and the temporary file name.
                    // The next lines pack that temporary file and then delete it.
                    sw.WriteLine(string.Format("call filerpl.exe {0} {1} {2} {3}", Path.GetFileName(outputDnaFile), "{$BIN}", @"%cp:~0,-19%bin", relativeTempDnaFile));
                    sw.WriteLine(string.Format("call ExcelDnaPack.exe {0} /y", relativeTempDnaFile));
                    sw.WriteLine(string.Format("del /f /q {0}", relativeTempDnaFile));
                    sw.WriteLine(@"call Brivovo.Dlh.Excel.Facade.reg");
                    sw.WriteLine("@echo ===============================================");
                    sw.WriteLine("@echo \"The xll file has been generated to \" %~dp0 \".");
                    sw.WriteLine("@echo ===============================================");
                    sw.WriteLine("@echo off");
                    // The previous add-in is deleted before the temporary packed file is renamed
                    // to take its place. The result is then copied into the Office12 XLSTART
                    // folder.
                    sw.WriteLine(string.Format("del /f /q {0}", Path.GetFileName(packedXllFile)));
                    sw.WriteLine(string.Format("rename {0} {1}", relativeTempPackedDnaFile, Path.GetFileName(packedXllFile)));
                    sw.WriteLine(string.Format("copy \"{0}\" \"C:\\Program Files\\Microsoft Office\\Office12\\XLSTART\" /y", Path.GetFileName(packedXllFile)));
                    sw.WriteLine(@"popd");
                }
            }
            // Path.Combine returns outputBatchFile unchanged when it is already rooted.
            return Path.Combine(RuntimeHelper.CurrentApplicationPath, outputBatchFile);
        }

        /// <summary>
        /// 封装的xll文件名称
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        static string PackedName(string filename)
        {
            // "abc_X.dna" becomes "abc_X-packed.xll".
            return Path.GetFileNameWithoutExtension(filename) + "-packed.xll";
        }
        /// <summary>
        /// 运行批处理命令
        /// </summary>
        /// <param name="batFile"></param>
        public static void ExecuteBat(string batFile)
        {
            // Starts the batch file without a shell or window and does not wait. Close only
            // releases the process handle, so the script keeps running.
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(batFile);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = false;
            process.StartInfo = startInfo;
            process.StartInfo.CreateNoWindow = true; //不显示dos程序窗口
            process.Start();
            process.Close();
        }
    }
}
