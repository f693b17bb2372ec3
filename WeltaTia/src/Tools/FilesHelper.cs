/*
 * Builds HTML header tables from DevExpress banded grid views, and stores, lists, reads and
 * deletes customer configuration templates kept as files in a directory. ConvertHeaderToHTML picks
 * a two-row or three-row builder, and both size each band cell with the recursive leaf-column
 * count from GetColspan. Templates are written as XML through XmlSerializer or copied as raw text.
 * GetTemplate tries XML first; if that throws, it reopens the file as binary data whose types are
 * screened by the nested TemplateBinder. Directory methods join directory and file name by plain
 * concatenation, so the directory string must end with a separator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.BandedGrid;
using CyriTo;
using WeltaTia.Entity;

namespace WeltaTia.Tools
{
    public static class FilesHelper
    {
        /// <summary>
        /// 应用接口
        /// </summary>
        public static IApp App
        {
            get
            {
                // The service is looked up through ServiceHelper on every get; nothing is cached
                // here.
                return ServiceHelper.GetService<IApp>();
            }
        }

        #region 导出为htlm

        /// <summary>
        /// 将BandedGridView视图中的表头数据转换为bgv1_EmailView用Html格式类型
        /// </summary>
        /// <param name="bgv"></param>
        /// <param name="layCount"></param>
        /// <returns></returns>
        public static string ConvertHeaderToHTML(BandedGridView bgv, int layCount)
        {
            // Any layCount other than 2 or 3 falls through and returns an empty string.
            string sHtmlHeader = string.Empty;
            if (layCount == 2)
            {
                sHtmlHeader = ConvertHeaderToHTMLwith2Layer(bgv);
            }
            else if (layCount == 3)
            {
                sHtmlHeader = ConvertHeaderToHTMLwith3Layer(bgv);
            }
            return sHtmlHeader;
        }

        /// <summary>
        /// BandedGridView包含三层时将表头数据转换为bgv1_EmailView用HTML类型。
        /// 并采用横式表头
        /// </summary>
        /// <param name="bgv"></param>
        /// <returns></returns>
        private static string ConvertHeaderToHTMLwith3Layer(BandedGridView bgv)
        {
            StringBuilder stb_Header_first = new StringBuilder();
            StringBuilder stb_Header_second = new StringBuilder();
            StringBuilder stb_Header_thrid = new StringBuilder();
            stb_Header_first.Append("<tr>");
            stb_Header_second.Append("<tr>");
            stb_Header_thrid.Append("<tr>");
            // Each top band always gets a first-row cell. Only bands with children or columns add
            // cells to the lower rows.
            foreach (GridBand grb in bgv.Bands)
            {
                stb_Header_first.Append("<td colspan = '" + GetColspan(grb) + "'>" + grb.Caption + "</td>");
                // Only one level of children is expanded here. A grandchild band's columns are
                // counted in GetColspan but never written to the third row.
                if (grb.Children.Count > 0)
                {
                    foreach (GridBand grb_sub in grb.Children)
                    {
                        stb_Header_second.Append("<td colspan = '" + GetColspan(grb_sub) + "'>" + grb_sub.Caption + "</td>");
                        if (grb_sub.Columns.Count > 0)
                        {
                            foreach (BandedGridColumn bgc in grb_sub.Columns)
                            {
                                stb_Header_thrid.Append("<td colspan = '1'>" + bgc.Caption + "</td>");
                            }
                        }
                    }
                    // A band with children skips its own Columns, matching GetColspan, which also
                    // ignores them.
                    continue;
                }
                if (grb.Columns.Count > 0)
                {
                    // A childless band repeats its caption in the second row, so it spans the two
                    // upper rows as two stacked cells above its columns.
                    stb_Header_second.Append("<td colspan = '" + GetColspan(grb) + "'>" + grb.Caption + "</td>");
                    foreach (BandedGridColumn bgc in grb.Columns)
                    {
                        stb_Header_thrid.Append("<td colspan = '1'>" + bgc.Caption + "</td>");
                    }
                }
            }
            stb_Header_thrid.Append("</tr>");
            stb_Header_second.Append("</tr>");
            stb_Header_first.Append("</tr>");
            // The rows are joined first, second, third regardless of the order in which their
            // closing tags were appended.
            return "<table>" + stb_Header_first.ToString() + stb_Header_second.ToString() + stb_Header_thrid.ToString() + "</table>";
        }

        /// <summary>
        /// 获取列宽，即跨列数量
        /// </summary>
        /// <param name="gb"></param>
        /// <returns></returns>
        private static int GetColspan(GridBand gb)
        {
            // A leaf band spans its own column count, which can be 0 for an empty band. For a band
            // with children 3 and 2 columns wide, the result is 3 + 2 = 5.
            if (gb.Children.Count == 0)
            {
                return gb.Columns.Count;
            }
            int mm_colspan = 0;
            foreach (GridBand grb in gb.Children)
            {
                mm_colspan = mm_colspan + GetColspan(grb);
            }
            return mm_colspan;
        }

        /// <summary>
        /// BandedGridView包含二层时将表头数据转换为bgv1_EmailView用HTML类型
        /// </summary>
        /// <param name="bgv"></param>
        /// <returns></returns>
        private static string ConvertHeaderToHTMLwith2Layer(BandedGridView bgv)
        {
            StringBuilder stb_Header_first = new StringBuilder();
            StringBuilder stb_Header_second = new StringBuilder();
            stb_Header_first.Append("<tr>");
            stb_Header_second.Append("<tr>");
            // Child bands are not written in this layout, although GetColspan still counts their
            // columns in the first-row span.
            foreach (GridBand grb in bgv.Bands)
            {
                stb_Header_first.Append("<td colspan = '" + GetColspan(grb) + "'>" + grb.Caption + "</td>");
                if (grb.Columns.Count > 0)
                {
                    foreach (BandedGridColumn bgc in grb.Columns)
                    {
                        stb_Header_second.Append("<td colspan = '1'>" + bgc.Caption + "</td>");
                    }
                }
            }
            stb_Header_second.Append("</tr>");
            stb_Header_first.Append("</tr>");
            return "<table>" + stb_Header_first.ToString() + stb_Header_second.ToString() + "</table>";
        }

        #endregion

        #region 配置模板
        /// <summary>
        /// 保存当前模版
        /// </summary>
        /// <param name="customerConfig"></param>
        /// <param name="filePathAndName"></param>
        public static void SaveTemplate(CustomerConfig customerConfig, string filePathAndName)
        {
            XmlSerializer xs = new XmlSerializer(typeof(CustomerConfig));
            // FileMode.Create truncates an existing file of the same name, so saving overwrites
            // the template.
            using (FileStream fs = new FileStream(filePathAndName, FileMode.Create))
            {
                xs.Serialize(fs, customerConfig);
            }
        }

        /// <summary>
        /// 获取所有模版名-包括文件名
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static List<string> GetAllTemplateName(string FilePath)
        {
            List<string> templatenames = new List<string>();
            // Only top-level files of every extension are listed, by name without the directory. A
            // missing directory is created and yields an empty list.
            if (Directory.Exists(FilePath))
            {
                string[] filenames = Directory.GetFiles(FilePath);
                string filename;
                foreach (string filepath in filenames)
                {
                    filename = Path.GetFileName(filepath);
                    templatenames.Add(filename);
                }
            }
            else
            {
                Directory.CreateDirectory(FilePath);
            }
            return templatenames;
        }

        /// <summary>
        /// 获取指定模版
        /// </summary>
        /// <param name="FilePathAndName"></param>
        /// <returns></returns>
        public static CustomerConfig GetTemplate(string FilePathAndName)
        {
            // Stays null when the file is missing or when the deserialized object is not a
            // CustomerConfig.
            CustomerConfig customerConfig = null;
            if (File.Exists(FilePathAndName))
            {
                using (FileStream fs = new FileStream(FilePathAndName, FileMode.Open))
                {
                    object ob = null;
                    XmlSerializer xs = new XmlSerializer(typeof(CustomerConfig));
                    try
                    {
                        ob = xs.Deserialize(fs);
                    }
                    catch (Exception)
                    {
                        // The first stream is closed before reopening. Its default sharing mode
                        // would block a second read-write open of the same file, and the XML
                        // attempt has already moved its position.
                        fs.Close();
                        using (FileStream fs1 = new FileStream(FilePathAndName, FileMode.Open))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Binder = new TemplateBinder();
                            // Any binary failure, including a type refused by TemplateBinder, is
                            // not caught and reaches the caller.
                            ob = bf.Deserialize(fs1);
                        }
                    }

                    if (ob != null)
                    {
                        customerConfig = ob as CustomerConfig;
                    }
                }
            }

            return customerConfig;
        }

        /// <summary>
        /// 获取所有报表模版信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetAllTemplate(string FilePath)
        {
            Dictionary<string, string> templates = new Dictionary<string, string>();
            List<string> templatenames = GetAllTemplateName(FilePath);
            if (templatenames.Count > 0)
            {
                foreach (string filename in templatenames)
                {
                    // File names within one directory are distinct, so Add does not meet a
                    // duplicate key. Each value is the file's raw text, not a parsed template.
                    templates.Add(filename, GetTemplateString(FilePath + filename));
                }
            }
            return templates;
        }

        /// <summary>
        /// 获取指定的客户端设置模版
        /// </summary>
        /// <param name="FilePathAndName"></param>
        /// <returns></returns>
        public static string GetTemplateString(string FilePathAndName)
        {
            // Throws if the file does not exist, unlike GetTemplate, which returns null.
            return File.ReadAllText(FilePathAndName);
        }

        /// <summary>
        /// 保存当前模版
        /// </summary>
        /// <param name="templates"></param>
        /// <param name="directory"></param>
        public static void SaveTemplate(Dictionary<string, string> templates, string directory)
        {
            string template, path;
            // Each entry overwrites a file of the same name. Paired with GetAllTemplate, this
            // copies a set of templates between directories.
            foreach (string filename in templates.Keys)
            {
                template = templates[filename];
                path = directory + filename;
                File.WriteAllText(path, template);
            }
        }

        /// <summary>
        /// 删除指定模版
        /// </summary>
        /// <param name="FilePathAndName"></param>
        public static void DeleteTemplate(string FilePathAndName)
        {
            // A missing file is silently ignored.
            if (File.Exists(FilePathAndName))
            {
                File.Delete(FilePathAndName);
            }
        }
        #endregion 

        /// <summary>
        /// 旧版二进制模版只允许反序列化模版自身及基础集合类型
        /// </summary>
        private sealed class TemplateBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The name is resolved without throwing. An unresolved or disallowed type then
                // raises SerializationException, which stops the whole binary read in GetTemplate.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("不允许的模版类型: " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, so string[] passes and an array of a
                // rejected type fails.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                // Delegates are refused before the generic check, so a generic delegate such as
                // Func<int> fails here.
                if (typeof(Delegate).IsAssignableFrom(type))
                {
                    return false;
                }
                // Every type argument must pass recursively before the open definition is checked.
                // Dictionary<string, List<int>> passes, while any argument that is a delegate
                // fails.
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg))
                        {
                            return false;
                        }
                    }
                    type = type.GetGenericTypeDefinition();
                }
                // Types from CustomerConfig's own assembly are accepted whatever their namespace.
                if (type.Assembly == typeof(CustomerConfig).Assembly)
                {
                    return true;
                }
                // Enums pass from any assembly. The other listed value types are matched exactly.
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                {
                    return true;
                }
                // The last case admits only the core library's System.Collections.Generic
                // namespace. For example, List<> passes, but a collection type from
                // System.Collections or from another assembly is refused.
                return type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
