/*
 * Keeps the user's chart drawings for each security code and K-line cycle, both in memory and in
 * an XML file under the user path. The static constructor loads the file once into a dictionary
 * keyed first by code and then by cycle, and TryGetLineShapes only reads that dictionary.
 * SetLineShapes rewrites the Cycle element for one code and cycle in the file, saves it, and then
 * reloads the whole file so memory matches disk. The file nests Codes, then Code with Id, then
 * Cycle with Id, then LineShape with LineShapeType, Color, DashStyle and Width, then Pointer with
 * Date, Time and Price.
 */
using LorreNor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 画线工具参数保存类
    /// </summary>
    public static class DrawToolCfg
    {
        #region 要读取的XML节点定义

        /// <summary>
        /// 代码节点列表
        /// </summary>
        private const string XML_NODE_CODES = "Codes";

        /// <summary>
        /// 代码节点
        /// </summary>
        private const string XML_NODE_CODE = "Code";

        /// <summary>
        /// 周期节点
        /// </summary>
        private const string XML_NODE_CYCLE = "Cycle";

        /// <summary>
        /// 画线节点
        /// </summary>
        private const string XML_NODE_LINESHAPE = "LineShape";
        /// <summary>
        /// Each Pointer element under a LineShape holds one anchor point of the drawing as a date,
        /// a time and a price.
        /// </summary>
        private const string XML_NODE_POINTER = "Pointer";
        #endregion

        #region 节点属性
        /// <summary>
        /// Code and Cycle both identify themselves by an attribute named Id; the element it sits on
        /// decides which one is meant.
        /// </summary>
        private const string XML_ATTRI_CODE_ID = "Id";
        private const string XML_ATTRI_CYCLE_ID = "Id";
        /// <summary>
        /// LineShapeType holds a ToolType name and DashStyle holds a
        /// System.Drawing.Drawing2D.DashStyle name; both are written with ToString and read back by
        /// TryParse.
        /// </summary>
        private const string XML_ATTRI_LINRSHAPE_LINESHAPTYPE = "LineShapeType";
        /// <summary>
        /// Color holds four decimal numbers for alpha, red, green and blue, joined by ';', as
        /// written in TrySaveDrawToolData and split in TryGetColor.
        /// </summary>
        private const string XML_ATTRI_LINRSHAPE_COLOR = "Color";
        private const string XML_ATTRI_LINRSHAPE_DASHSTYLE = "DashStyle";
        private const string XML_ATTRI_LINRSHAPE_WIDTH = "Width";
        /// <summary>
        /// Date and Time are stored as integers and Price as a float, each written with ToString.
        /// </summary>
        private const string XML_ATTRI_POINTER_DATE = "Date";
        private const string XML_ATTRI_POINTER_TIME = "Time";
        private const string XML_ATTRI_POINTER_PRICE = "Price";
        #endregion

        #region XML查询路径
        /// <summary>
        /// 根节点查询路径
        /// </summary>
        private const string XML_PATH_ROOT = "/Codes";

        /// <summary>
        /// 代码节点查询路径
        /// </summary>
        private const string XML_PATH_CODE = XML_PATH_ROOT + "/" + XML_NODE_CODE;
        #endregion

        /// <summary>
        /// 用户自定义画线配置文件路径
        /// </summary>
        private static readonly string FilePath;

        /// <summary>
        /// K线配置文件夹路径
        /// </summary>
        private readonly static string KLineDirectionFilePath;

        /// <summary>
        /// 画线工具集合
        /// </summary>
        static Dictionary<int, Dictionary<KLineCycle, List<LineShape>>> DictDrawTools;

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static DrawToolCfg()
        {
            // Both paths start from the same user folder; LoadConfig and TrySaveDrawToolData
            // create the Kline folder before they create the file in it.
            FilePath = PathUtilities.UserPath + @"Kline\DrawToolCfg.xml";
            KLineDirectionFilePath = PathUtilities.UserPath + @"Kline\";
            // Loads once when the class is first touched. If the file cannot be read or is not
            // well-formed XML, no drawings are loaded and the file is left as it is. If a shape
            // in it cannot be built, the type initializer throws, and every later use of
            // DrawToolCfg fails for the rest of the process.
            LoadConfig();
        }

        private static void LoadConfig()
        {
            // A missing file is replaced by one holding only an empty Codes root, so the Load
            // below has a document to read and GetDrawTools returns an empty dictionary.
            if (!File.Exists(FilePath))
            {
                if (!Directory.Exists(KLineDirectionFilePath))
                {
                    Directory.CreateDirectory(KLineDirectionFilePath);
                }

                using (XmlWriter writer = XmlWriter.Create(FilePath))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement(XML_NODE_CODES);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }

            XmlDocument xDoc = new XmlDocument();
            // With no resolver set, loading fetches no external DTD or entity that the file refers
            // to.
            xDoc.XmlResolver = null;

            try
            {
                xDoc.Load(FilePath);
            }
            catch (System.IO.IOException ex)
            {
                // The file is left as it is, so the saved lines stay on disk. The earlier
                // drawings are kept, or the class starts with none.
                LogUtilities.LogMessage("Load error : " + ex.Message);
                if (DictDrawTools == null)
                {
                    DictDrawTools = new Dictionary<int, Dictionary<KLineCycle, List<LineShape>>>();
                }
                return;
            }
            catch (System.Xml.XmlException ex)
            {
                LogUtilities.LogMessage("Load error : " + ex.Message);
                if (DictDrawTools == null)
                {
                    DictDrawTools = new Dictionary<int, Dictionary<KLineCycle, List<LineShape>>>();
                }
                return;
            }
            catch (Exception ex)
            {
                // Any other failure, such as denied access, is handled the same way as the two
                // cases above.
                LogUtilities.LogMessage("Load  error : " + ex.Message);
                if (DictDrawTools == null)
                {
                    DictDrawTools = new Dictionary<int, Dictionary<KLineCycle, List<LineShape>>>();
                }
                return;
            }

            try
            {
                // DictDrawTools is replaced only after the whole document is parsed, so a parse
                // that throws during a reload leaves the previous drawings in memory; the
                // exception then leaves SetLineShapes even though the file was already saved.
                DictDrawTools = GetDrawTools(xDoc);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("Load error : " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 尝试读取画线工具集合
        /// </summary>
        /// <param name="code">证券代码</param>
        /// <param name="cycle">周期</param>
        /// <param name="shapes">要返回的结果集合</param>
        /// <returns>若指定代码在该周期下存在用户自定义画线，成功返回true并传出指定要返回的结果集合，失败返回false</returns>
        public static bool TryGetLineShapes(int code, KLineCycle cycle, out List<LineShape> shapes)
        {
            // When the method returns false, the out value depends on where the lookup stopped: an
            // unknown code leaves the empty list set here, while a known code without that cycle
            // leaves null, because Dictionary.TryGetValue writes the default on a miss.
            shapes = new List<LineShape>(0);

            Dictionary<KLineCycle, List<LineShape>> dict;
            if (!DictDrawTools.TryGetValue(code, out dict))
            {
                return false;
            }

            if (!dict.TryGetValue(cycle, out shapes))
            {
                return false;
            }

            // On true the caller gets the list held in DictDrawTools itself, so changes made to it
            // show in later lookups until the next reload replaces the dictionary.
            return true;
        }

        /// <summary>
        /// 设置指定证券代码上指定的周期的画线工具集合
        /// </summary>
        /// <param name="code">要设置的证券代码</param>
        /// <param name="cycle">要设置的周期</param>
        /// <param name="shapes">要设置的画线工具集合</param>
        public static void SetLineShapes(int code, KLineCycle cycle, List<LineShape> shapes)
        {
            // TrySaveDrawToolData either returns true or throws, so the reload runs after every
            // save that completes; it reads the file back instead of storing shapes directly, so
            // memory holds exactly what survived the round trip.
            if (TrySaveDrawToolData(code, cycle, shapes))
            {
                LoadConfig();
            }
        }

        /// <summary>
        /// 尝试获取指定属性名的值
        /// </summary>
        /// <param name="node">要处理的节点</param>
        /// <param name="attriName">要获取的属性名称</param>
        /// <param name="value">要返回的属性值</param>
        /// <returns>获取到属性返回true,否则返回false</returns>
        private static bool TryGetAttrValue(XmlNode node, string attriName, out string value)
        {
            // A missing attribute returns false and leaves value empty; an attribute that is
            // present but empty returns true.
            value = string.Empty;
            XmlAttribute attri = node.Attributes[attriName];
            bool ret = (attri != null);
            if (ret)
            {
                value = attri.Value;
            }
            return ret;
        }

        /// <summary>
        /// 尝试返回指定的节点下子节点集合
        /// </summary>
        /// <param name="parentNode">指定的节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="childNodes">子节点集</param>
        /// <returns>获取到子节点集合返回true,否则返回false</returns>
        private static bool TryGetChildNodes(XmlNode parentNode, string childNodeName, out XmlNodeList childNodes)
        {
            // The bare name is a relative XPath, so only direct children with that name match;
            // finding none returns false, which makes callers skip the parent.
            childNodes = parentNode.SelectNodes(childNodeName);
            return (childNodes != null) && (childNodes.Count > 0);
        }

        /// <summary>
        /// 尝试返回指定的子节点
        /// </summary>
        /// <param name="parentNode">指定的节点</param>
        /// <param name="childNodeName">子节点名称</param>
        /// <param name="childNode">子节点</param>
        /// <returns>获取到子节点返回true,否则返回false</returns>
        private static bool TryGetChildNode(XmlNode parentNode, string childNodeName, out XmlNode childNode)
        {
            childNode = parentNode.SelectSingleNode(childNodeName);
            return (childNode != null);
        }

        /// <summary>
        /// 尝试根据指定的字符串值解析成指定的枚举类型。
        /// </summary>
        /// <typeparam name="TEnum">要解析的枚举类型</typeparam>
        /// <param name="value">要解析的字符串值</param>
        /// <param name="ignoreCase">在解析操作期间是否忽略大小写</param>
        /// <param name="result">要返回的解析结果</param>
        /// <returns>若成功则返回true，失败则返回false</returns>
        private static bool TryParse<TEnum>(string value, bool ignoreCase, out TEnum result) where TEnum : struct
        {
            result = default(TEnum);
            object parseResult = Enum.Parse(typeof(TEnum), value, ignoreCase);
            if (parseResult == null)
            {
                return false;
            }

            result = (TEnum)parseResult;
            return true;
        }

        /// <summary>
        /// 尝试根据指定的字符串值解析成指定的枚举类型。
        /// </summary>
        /// <typeparam name="TEnum">要解析的枚举类型</typeparam>
        /// <param name="value">要解析的字符串值</param>
        /// <param name="result">要返回的解析结果</param>
        /// <returns>若成功则返回true，失败则返回false</returns>
        private static bool TryParse<TEnum>(string value, out TEnum result) where TEnum : struct
        {
            // Enum.TryParse is case-sensitive here and also accepts a numeric string; names
            // produced by ToString in TrySaveDrawToolData parse back to the same value.
            result = default(TEnum);
            TEnum parseResult;
            if (!Enum.TryParse<TEnum>(value, out parseResult))
            {
                return false;
            }

            result = parseResult;
            return true;
        }

        /// <summary>
        /// 返回配置文件中的画线工具集合
        /// </summary>
        /// <param name="doc">配置文件XML Dom对象</param>
        /// <returns>按代码和周期分组的画线工具集合</returns>
        private static Dictionary<int, Dictionary<KLineCycle, List<LineShape>>> GetDrawTools(XmlDocument doc)
        {
            //按证券代码和周期分组的画线集合
            Dictionary<int, Dictionary<KLineCycle, List<LineShape>>> drawTools = new Dictionary<int, Dictionary<KLineCycle, List<LineShape>>>();

            try
            {
                //分析配置文件，只处理代码节点
                XmlNode rootNode = doc.SelectSingleNode(XML_NODE_CODES);
                XmlNodeList codeNodes;
                // With no Code children under the Codes root, the result is an empty dictionary.
                if (!TryGetChildNodes(rootNode, XML_NODE_CODE, out codeNodes))
                {
                    return drawTools;
                }

                foreach (XmlNode codeNode in codeNodes)
                {
                    if (codeNode.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    string strCode;
                    int code;
                    XmlNodeList cycleNodes;
                    // A Code element is skipped if its Id is missing or not an integer, or if it
                    // has no Cycle children; the short-circuit order means the parsed code is used
                    // only after every check passes.
                    if (!TryGetAttrValue(codeNode, XML_ATTRI_CODE_ID, out strCode) ||
                        !int.TryParse(strCode, out code) ||
                        !TryGetChildNodes(codeNode, XML_NODE_CYCLE, out cycleNodes))
                    {
                        continue;
                    }

                    // The indexer overwrites: if two Code elements share an Id, say 1, the later
                    // one replaces everything read for the earlier one. A code whose Cycles all
                    // fail still gets an empty inner dictionary here.
                    drawTools[code] = new Dictionary<KLineCycle, List<LineShape>>(cycleNodes.Count);
                    foreach (XmlNode cycleNode in cycleNodes)
                    {
                        string strCycle;
                        KLineCycle cycle;
                        XmlNodeList lineShapeNodes;
                        // Cycles are matched by KLineCycle name. A Cycle that fails any check is
                        // skipped, and a Cycle with a repeated Id replaces the earlier list for
                        // that code.
                        if (!TryGetAttrValue(cycleNode, XML_ATTRI_CYCLE_ID, out strCycle) ||
                            !TryParse<KLineCycle>(strCycle, out cycle) ||
                            !TryGetChildNodes(cycleNode, XML_NODE_LINESHAPE, out lineShapeNodes))
                        {
                            continue;
                        }

                        drawTools[code][cycle] = new List<LineShape>(lineShapeNodes.Count);
                        {
                            foreach (XmlNode lineShapeNode in lineShapeNodes)
                            {
                                string strType;
                                string strColor;
                                string strDashStyle;
                                string strWidth;
                                System.Drawing.Color color;

                                int width;
                                ToolType shapeType;
                                System.Drawing.Drawing2D.DashStyle dashStyle;

                                XmlNodeList pointerNodes;
                                // A LineShape is added only when all four attributes exist, Color
                                // splits into four integers, Width is an integer, both enum names
                                // parse and it has at least one Pointer child; otherwise it is
                                // dropped with no log entry.
                                if (TryGetAttrValue(lineShapeNode, XML_ATTRI_LINRSHAPE_LINESHAPTYPE, out strType) &&
                                    TryGetAttrValue(lineShapeNode, XML_ATTRI_LINRSHAPE_COLOR, out strColor) &&
                                    TryGetAttrValue(lineShapeNode, XML_ATTRI_LINRSHAPE_DASHSTYLE, out strDashStyle) &&
                                    TryGetAttrValue(lineShapeNode, XML_ATTRI_LINRSHAPE_WIDTH, out strWidth) &&
                                    TryGetColor(strColor, out color) &&
                                    int.TryParse(strWidth, out width) &&
                                    TryParse<ToolType>(strType, out shapeType) &&
                                    TryParse<System.Drawing.Drawing2D.DashStyle>(strDashStyle, out dashStyle) &&
                                    TryGetChildNodes(lineShapeNode, XML_NODE_POINTER, out pointerNodes))
                                {
                                    LineShape shape = new LineShape(shapeType, color, dashStyle, width);
                                    shape.Pointers = new List<PointerParameter>(pointerNodes.Count); //关键点
                                    foreach (XmlNode pointerNode in pointerNodes)
                                    {
                                        string strDate;
                                        string strTime;
                                        string strPrice;
                                        int date;
                                        int time;
                                        float price;
                                        PointerParameter pp;
                                        // Each Pointer needs all three attributes, with integer
                                        // Date and Time and a float Price; a failing Pointer is
                                        // dropped alone, so a shape may load with fewer points
                                        // than were saved, or with none.
                                        if (TryGetAttrValue(pointerNode, XML_ATTRI_POINTER_DATE, out strDate) &&
                                            TryGetAttrValue(pointerNode, XML_ATTRI_POINTER_TIME, out strTime) &&
                                            TryGetAttrValue(pointerNode, XML_ATTRI_POINTER_PRICE, out strPrice) &&
                                            int.TryParse(strDate, out date) &&
                                            int.TryParse(strTime, out time) &&
                                            float.TryParse(strPrice, out price))
                                        {
                                            pp = new PointerParameter(date, time, price);
                                            shape.Pointers.Add(pp);
                                        }
                                    }
                                    // Shapes keep the order of their LineShape elements in the
                                    // file.
                                    drawTools[code][cycle].Add(shape);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return drawTools;
        }

        /// <summary>
        /// 保存画线工具数据到配置文件
        /// <returns>是否保存成功</returns>
        /// </summary>
        private static bool TrySaveDrawToolData(int code, KLineCycle cycle, List<LineShape>shapes)
        {
            // Only the Cycle element for this code and cycle is rebuilt, and other codes and
            // cycles in the file are kept. The shapes passed in replace everything saved for that
            // pair; an empty list leaves an empty Cycle element, which GetDrawTools skips, so the
            // pair then reads as absent.
            bool canSaveFile = false;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            //如果文件不存在即则创建配置文件
            if (!File.Exists(FilePath))
            {
                if (!Directory.Exists(KLineDirectionFilePath))
                {
                    Directory.CreateDirectory(KLineDirectionFilePath);
                }

                using (XmlWriter writer = XmlWriter.Create(FilePath))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement(XML_NODE_CODES);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }

            try
            {
                doc.Load(FilePath);
            }
            catch (System.IO.IOException ex)
            {
                LogUtilities.LogMessage("Load error : " + ex.Message);
                // As in LoadConfig, a bad file is not reset here. The save fails and the file is
                // left as it is.
                throw;
            }
            catch (System.Xml.XmlException ex)
            {
                LogUtilities.LogMessage("Load error : " + ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("Load error : " + ex.Message);
                throw;
            }


            try
            {
                //创建节点
                XmlNode rootNode = doc.SelectSingleNode(XML_PATH_ROOT);

                //1.代码节点:如果没有此节点则创建
                string path = string.Format("{0}[@{1}='{2}']", XML_NODE_CODE, XML_ATTRI_CODE_ID, code);
                // Looks up the Code element by its Id attribute, for example Code[@Id='1'] for
                // code 1.
                XmlNode codeNode = rootNode.SelectSingleNode(path);
                XmlNode cycleNode;
                if (codeNode == null)
                {
                    //创建代码节点
                    codeNode = doc.CreateElement(XML_NODE_CODE);
                    XmlAttribute cAttr = doc.CreateAttribute(XML_ATTRI_CODE_ID);
                    cAttr.InnerXml = code.ToString();
                    codeNode.Attributes.Append(cAttr);
                    // A new Code element is appended at the end of the root and gets a fresh Cycle
                    // child straight away.
                    rootNode.AppendChild(codeNode);

                    //创建周期节点
                    cycleNode = doc.CreateElement(XML_NODE_CYCLE);
                    XmlAttribute mAttr = doc.CreateAttribute(XML_ATTRI_CYCLE_ID);
                    mAttr.InnerXml = cycle.ToString();
                    cycleNode.Attributes.Append(mAttr);
                    codeNode.AppendChild(cycleNode);
                }
                else
                {
                    //2.周期节点:如果已经存在，先移除该节点再重新创建
                    //  如果没有此节点则创建
                    path = string.Format("{0}[@{1}='{2}']", XML_NODE_CYCLE, XML_ATTRI_CYCLE_ID, cycle.ToString());
                    // Only the first Cycle with this Id is removed. The rebuilt one is appended
                    // last, so the Cycle order within a code shifts, and on load the rebuilt one
                    // wins over any older duplicate.
                    cycleNode = codeNode.SelectSingleNode(path);
                    if (cycleNode != null)
                    {
                        // RemoveAll strips the old element's attributes and children before it is
                        // detached.
                        cycleNode.RemoveAll();
                        codeNode.RemoveChild(cycleNode);
                    }

                    //创建周期节点
                    cycleNode = doc.CreateElement(XML_NODE_CYCLE);
                    XmlAttribute mAttr = doc.CreateAttribute(XML_ATTRI_CYCLE_ID);
                    mAttr.InnerXml = cycle.ToString();
                    cycleNode.Attributes.Append(mAttr);
                    codeNode.AppendChild(cycleNode);
                }


                //3.画线节点
                foreach (LineShape shape in shapes)
                {
                    XmlNode shapeNode = doc.CreateElement(XML_NODE_LINESHAPE);

                    XmlAttribute colorAttr = doc.CreateAttribute(XML_ATTRI_LINRSHAPE_COLOR);
                    // Written as A;R;G;B in decimal, so opaque red becomes 255;255;0;0, the form
                    // TryGetColor reads back.
                    colorAttr.InnerXml = string.Format("{0};{1};{2};{3}", shape.Color.A, shape.Color.R, shape.Color.G, shape.Color.B);
                    shapeNode.Attributes.Append(colorAttr);

                    XmlAttribute dashStyleAttr = doc.CreateAttribute(XML_ATTRI_LINRSHAPE_DASHSTYLE);
                    // Enum values are written by name so TryParse can restore them.
                    dashStyleAttr.InnerXml = shape.DashStyle.ToString();
                    shapeNode.Attributes.Append(dashStyleAttr);

                    XmlAttribute typeAttr = doc.CreateAttribute(XML_ATTRI_LINRSHAPE_LINESHAPTYPE);
                    typeAttr.InnerXml = shape.LineShapeType.ToString();
                    shapeNode.Attributes.Append(typeAttr);

                    XmlAttribute widthAttr = doc.CreateAttribute(XML_ATTRI_LINRSHAPE_WIDTH);
                    widthAttr.InnerXml = shape.Width.ToString();
                    shapeNode.Attributes.Append(widthAttr);


                    // A shape with no Pointers is written as a LineShape with no children, which
                    // GetDrawTools later drops.
                    foreach (PointerParameter pPara in shape.Pointers)
                    {
                        XmlNode pointerNode = doc.CreateElement(XML_NODE_POINTER);

                        XmlAttribute dateAttr = doc.CreateAttribute(XML_ATTRI_POINTER_DATE);
                        dateAttr.InnerXml = pPara.Date.ToString();
                        pointerNode.Attributes.Append(dateAttr);

                        XmlAttribute timeAttr = doc.CreateAttribute(XML_ATTRI_POINTER_TIME);
                        timeAttr.InnerXml = pPara.Time.ToString();
                        pointerNode.Attributes.Append(timeAttr);

                        XmlAttribute priceAttr = doc.CreateAttribute(XML_ATTRI_POINTER_PRICE);
                        priceAttr.InnerXml = pPara.Price.ToString();
                        pointerNode.Attributes.Append(priceAttr);

                        shapeNode.AppendChild(pointerNode);
                    }



                    cycleNode.AppendChild(shapeNode);
                }

                canSaveFile = true;

                if (canSaveFile)
                {
                    // Save rewrites the whole file from the edited document.
                    doc.Save(FilePath);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Reached only after a successful save, so the result here is true; every failure
            // leaves by exception.
            return canSaveFile;

        }

        /// <summary>
        /// 转换颜色字符串
        /// </summary>
        /// <param name="colorStr"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        private static bool TryGetColor(string colorStr, out System.Drawing.Color color)
        {
            // Needs exactly four ';'-separated integers, so "255;0;128" has three parts and
            // returns false. Color.FromArgb throws ArgumentException when a part lies outside 0 to
            // 255, as in "300;0;0;0", and that exception leaves GetDrawTools instead of just
            // dropping the shape.
            color = new System.Drawing.Color();
            if (string.IsNullOrEmpty(colorStr))
            {
                return false;
            }

            string[] str = colorStr.Split(';');
            if (str.Length != 4)
            {
                return false;
            }

            int a, r, g, b;
            if (int.TryParse(str[0], out a) &&
                int.TryParse(str[1], out r) &&
                int.TryParse(str[2], out g) &&
                int.TryParse(str[3], out b))
            {
                color = System.Drawing.Color.FromArgb(a, r, g, b);
                return true;
            }
            else
            {
                return false;
            }


        }
    }
}
