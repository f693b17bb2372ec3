using System.Collections.Generic;
using System.IO;
using System.Xml;
using LorreNor;

namespace DalsaVexDataIO
{
    /// <summary>
    /// 公式管理用的分类（config/quote/FormulaDict.xml）：公式类型及子类、画法
    /// </summary>
    public class FormulaDict
    {
        public class FormulaSubType
        {
            public int Id;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }

        public class FormulaType
        {
            public int Id;
            public string Name;
            public List<FormulaSubType> SubTypes = new List<FormulaSubType>();

            public override string ToString()
            {
                return Name;
            }
        }

        public class DrawType
        {
            public int Id;
            public string Name;
        }

        public List<FormulaType> FormulaTypes = new List<FormulaType>();
        public List<DrawType> DrawTypes = new List<DrawType>();

        /// <summary>公式函数的说明与写法</summary>
        public class FormulaFunction
        {
            public string Name;
            public string Description;
            public string Usage;
        }

        /// <summary>读配置；文件缺失或有误时各表为空</summary>
        public static FormulaDict Load(string path, Dictionary<string, FormulaFunction> functions)
        {
            FormulaDict dict = new FormulaDict();
            if (!File.Exists(path))
            {
                LogUtilities.LogMessage("没有公式分类配置: " + path);
                return dict;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                foreach (XmlElement t in doc.DocumentElement.SelectNodes("FormulaType"))
                {
                    FormulaType type = new FormulaType { Id = int.Parse(t.GetAttribute("Id")), Name = t.GetAttribute("Name") };
                    foreach (XmlElement s in t.SelectNodes("SubType"))
                    {
                        type.SubTypes.Add(new FormulaSubType { Id = int.Parse(s.GetAttribute("Id")), Name = s.GetAttribute("Name") });
                    }
                    dict.FormulaTypes.Add(type);
                }
                foreach (XmlElement d in doc.DocumentElement.SelectNodes("DrawType"))
                {
                    dict.DrawTypes.Add(new DrawType { Id = int.Parse(d.GetAttribute("Id")), Name = d.GetAttribute("Name") });
                }
                foreach (XmlElement f in doc.DocumentElement.SelectNodes("Function"))
                {
                    FormulaFunction function = new FormulaFunction { Name = f.GetAttribute("Name"), Description = f.GetAttribute("Description"), Usage = f.GetAttribute("Usage") };
                    functions[function.Name.ToUpper()] = function;
                }
            }
            catch (System.Exception ex)
            {
                LogUtilities.LogMessage("公式分类配置有误: " + path + " " + ex.Message);
                dict = new FormulaDict();
                functions.Clear();
            }
            return dict;
        }
    }
}
