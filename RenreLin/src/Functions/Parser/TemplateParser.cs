/*
 * Generates the C# source of an Excel-DNA add-in class and a batch script that packs it into an
 * .xll. BuildClass fills the class template with one function block per mapped function from
 * BuildFunctions and one per financial function from BuildFinancalFunctions. It writes the result
 * to the output path for the category, writes a .bat beside it and returns that script's path,
 * which ExecuteBat can run. Both template texts are read from disk on first use and cached in
 * static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalraNix.Const;
using System.IO;
using GalraNix.Entity;
using GalraNix.Globals;
using RenreLin.Functions.Convertor;
using GalraNix.Helper;
using RenreLin.OfficeData;
using System.Data.Common;
using System.Diagnostics;
using BrisaTia.Entity.FunctionLib;
using LanraVel;

namespace RenreLin.Functions.Parser
{
    public static class TemplateParser
    {
        #region private variable

        /// <summary>
        /// Cached template text; because the check is IsNullOrEmpty, an empty template file is read
        /// again on every access.
        /// </summary>
        private static string _FunctionTemplateContent;
        private static string _XllTemplateContent;

        #endregion

        #region private property

        private static string FunctionTemplateContent
        {
            get
            {
                if (string.IsNullOrEmpty(_FunctionTemplateContent))
                {
                    _FunctionTemplateContent = File.ReadAllText(RuntimeHelper.MapRootPath(ConstPath.FunctiontemplateTplPath));
                }
                return _FunctionTemplateContent;
            }
        }

        private static string XllTemplateContent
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

        #endregion

        #region private methodes

        /// <summary>
        /// Each function gets its own copy of the template with four labels replaced, and
        /// StringBuilder.Replace changes every occurrence of a label. The script body comes from
        /// the EMFunction convertor and the declaration from FFMappingOperator.
        /// </summary>
        private static string BuildFunctions(string category)
        {
            var template = FunctionTemplateContent;
            var sb = new StringBuilder();
            var functions = FFMappingOperator.GetInstance(category).GetFunctionsByCategory(category);
            foreach (var bll in functions)
            {
                var current = new StringBuilder(template);
                var targetFunction = Singleton<ConvertorFactory>.Instance.Create(Language.EMFunction.ToString()).GenerateTargetFunction(bll);
                var functionname = FFMappingOperator.ParseCurrentFunctionToCSharpDeclareString(bll);
                current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionnameandparameters, functionname);
                current = current.Replace(ConstTemplateLabel.FunctiontemplateCategory, bll.Category);
                current = current.Replace(ConstTemplateLabel.FunctiontemplateDescription, bll.Description);
                current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionscript, targetFunction);
                sb.Append(current);
            }
            return sb.ToString();
        }

        private static string BuildFinancalFunctions()
        {
            var template = FunctionTemplateContent;
            var sb = new StringBuilder();
            var functions = FunctionsData.GetList();
            if (functions != null)
            {
                foreach (var bll in functions)
                {
                    try
                    {
                        // FuncPara must be a JSON list with at least two entries: the first holds
                        // the call parameters and the second the UI parameters, and both are
                        // emitted in that order.
                        var parsParameter = JSONHelper.DeserializeObject<List<FuncParameterJson>>(bll.FuncPara);
                        var paramList = parsParameter[0].ParameterValue;
                        var paramListUI = parsParameter[1].ParameterValue;
                        var current = new StringBuilder(template);
                        var functionnameSSL = "";
                        var functionnameUDF = "";
                        foreach (var item in paramList)
                        {
                            functionnameUDF += "object " + FixParameterName(item.ParamEngName) + ",";
                        }
                        foreach (var item in paramList)
                        {
                            functionnameSSL += FixParameterName(item.ParamEngName) + ",";
                        }
                        foreach (var item in paramListUI)
                        {
                            functionnameUDF += "object " + FixParameterName(item.ParamEngName) + ",";
                        }
                        foreach (var item in paramListUI)
                        {
                            functionnameSSL += FixParameterName(item.ParamEngName) + ",";
                        }
                        // E.g. FuncName F with parameters x and class gives the declaration
                        // "F(object x,object @class)" and the call "F(x,@class)"; Trim removes the
                        // trailing comma, so no parameters gives "F()".
                        functionnameUDF = string.Format("{0}({1})", bll.FuncName, functionnameUDF.Trim(','));
                        functionnameSSL = string.Format("{0}({1})", bll.FuncName, functionnameSSL.Trim(','));

                        current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionnameandparameters, functionnameUDF);
                        // Every financial function is given the same fixed category text.
                        current = current.Replace(ConstTemplateLabel.FunctiontemplateCategory, "brivovo");
                        current = current.Replace(ConstTemplateLabel.FunctiontemplateDescription, bll.FuncDesc);
                        current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionscript, functionnameSSL);
                        sb.Append(current);

                    }
                    catch (Exception exp)
                    {
                        // Any failure is logged and rethrown as a plain Exception carrying the
                        // full text, which ends the whole build.
                        LogHelper.Error(exp);
                        throw new Exception(exp.ToString());
                    }
                }
            }
            return sb.ToString();
        }

        private static string FixParameterName(string name)
        {
            // Prefixes @ to these four C# keywords so they compile as parameter names; other
            // keywords pass through unchanged.
            if (name == "class" || name == "value" || name == "abstract" || name == "static")
            {
                name = "@" + name;
            }
            return name;
        }
        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="category">要生成的类型</param>
        /// <returns></returns>
        public static string BuildClass(string category)
        {
            var begin = new StringBuilder(XllTemplateContent);

            begin = begin.Replace(ConstTemplateLabel.ClasstemplateClassname, String.Format("{0}Extensions", category));
            // The category passed in only names the class. The functions listed are always those
            // of the "Brivovo" category plus the financial list.
            begin = begin.Replace(ConstTemplateLabel.ClasstemplateFunctions, BuildFunctions("Brivovo")
                + Environment.NewLine
                + BuildFinancalFunctions());

            // The output path setting is a format string whose {0} takes the category.
            // FileMode.Create overwrites any existing file, and Encoding.UTF8 writes a byte order
            // mark.
            var executecsfullname = string.Format(RuntimeHelper.MapRootPath(ConstPath.ExcceldnaOutputPath), category);
            using (var fs = new FileStream(executecsfullname, FileMode.Create))
            {
                using (var sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.Write(begin.ToString());
                }
            }
            //-- 生成批处理文件
            var batfile = executecsfullname + ".bat";
            // For an output named X.dna, the script is X.dna.bat and the final add-in
            // X-packed.xll. The GUID-prefixed copy gives each run its own temp file, and
            // PackedName yields the name the script renames from.
            var xllname = batfile.Replace(".dna.bat", "-packed.xll");
            var xllnameTemp = string.Format("{0}_{1}", Guid.NewGuid(), Path.GetFileName(executecsfullname));
            var packedname = PackedName(xllnameTemp);
            using (var fs = new FileStream(batfile, FileMode.Create))
            {
                // Encoding.Default writes the script in the system ANSI code page.
                using (var sw = new StreamWriter(fs, Encoding.Default))
                {
                    sw.WriteLine("@echo off");
                    sw.WriteLine("pushd %~dp0");
                    sw.WriteLine(@"set cp=%~dp0");
                    sw.WriteLine("::/Office/Excel/Tools");
                    // filerpl.exe receives the .dna name, the {$BIN} token, a bin path made from
                    // the script folder minus its last 19 characters, and the temp name.
                    // ExcelDnaPack then packs the temp file, and the temp copy is deleted.
                    sw.WriteLine(string.Format(@"call filerpl.exe {0} {1} {2} {3}",
                        Path.GetFileName(executecsfullname), "{$BIN}", @"%cp:~0,-19%bin", xllnameTemp));
                    sw.WriteLine(string.Format(@"call ExcelDnaPack.exe {0} /y", xllnameTemp));
                    sw.WriteLine(string.Format(@"del /f /q {0}", xllnameTemp));
                    sw.WriteLine(@"call Brivovo.Dlh.Excel.Facade.reg");
                    sw.WriteLine(@"@echo ===============================================");
                    sw.WriteLine(@"@echo ""The xll file has been generated to "" %~dp0 "".");
                    sw.WriteLine(@"@echo ===============================================");
                    sw.WriteLine(@"@echo off");
                    sw.WriteLine(string.Format(@"del /f /q {0}", Path.GetFileName(xllname)));
                    sw.WriteLine(string.Format(@"rename {0} {1}", packedname, Path.GetFileName(xllname)));
                    sw.WriteLine(@"copy ""{0}"" ""C:\Program Files\Microsoft Office\Office12\XLSTART"" /y",Path.GetFileName(xllname));
                    sw.WriteLine(@"popd");
                }
            }
            // Path.Combine returns batfile unchanged when it is already absolute.
            return Path.Combine(RuntimeHelper.CurrentApplicationPath, batfile);
        }

        private static string PackedName(string filename)
        {
            // E.g. "abc_X.dna" gives "abc_X-packed.xll".
            return Path.GetFileNameWithoutExtension(filename) + "-packed.xll";
        }

        public static void ExecuteBat(string batFile)
        {
            // Starts the script without a window and returns at once; Close releases the process
            // handle without waiting for the script or stopping it.
            Process pro = new Process();
            ProcessStartInfo info = new ProcessStartInfo(batFile); //启动批处理文件
            info.UseShellExecute = false;            //不使用系统外壳程序启动
            info.RedirectStandardOutput = false;     //不重定向输出
            pro.StartInfo = info;
            pro.StartInfo.CreateNoWindow = true;     //不创建窗口
            pro.Start();
            pro.Close();
        }   
        #endregion
    }
}
