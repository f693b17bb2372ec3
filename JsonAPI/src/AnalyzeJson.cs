/*
 * Reads a JSON array from a GBK-encoded file or a StringReader into a tree of JSONElement nodes,
 * and writes such a tree back out as JSON text. ConvertToObject must run first. It creates one
 * root element per array item and walks each item through AnalyzeToken, CreateElement and
 * Cotroller, which share the currentElement and parentElement fields as a cursor into the tree.
 * Save later serializes the children of every root element by appending to the stringReader field
 * through the recursive ConvertJSON, then writes the result to a new file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace JsonAPI
{
    /// <summary>
    /// 解析json
    /// </summary>
    public partial class AnalyzeJson
    {
        /// <summary>
        /// 根节点
        /// </summary>
        public List<JSONElement> RootElement
        {
            get { return rootElement; }
        }

        //读取json对象
        private StringReader reader = null;

        //输出的json字符串
        private string stringReader = string.Empty;

        //根元素
        private List<JSONElement> rootElement = new List<JSONElement>();

        //当前元素
        private JSONElement currentElement = null;

        //父元素
        private JSONElement parentElement = null;
        private int index = 2;

        /// <summary>
        /// 解析json文件
        /// </summary>
        /// <param name="path">json文件路径</param>
        public AnalyzeJson(string path)
        {
            // The file is decoded as GBK, and Save writes with the same encoding, so round-tripped
            // text keeps that encoding.
            StreamReader sr = new StreamReader(path, Encoding.GetEncoding("gbk"));
            string sjson = sr.ReadToEnd();
            reader = new StringReader(sjson);
        }

        /// <summary>
        /// 解析json字符串
        /// </summary>
        /// <param name="reader">json字符串</param>
        public AnalyzeJson(StringReader reader)
        {
            this.reader = reader;
        }

        public void ConvertToObject(bool isValid)
        {
            try
            {
                JsonSerializer serializer = new JsonSerializer();
                // The top level of the input must be a JSON array; each of its items becomes a
                // root element.
                var jarray = serializer.Deserialize(reader, null) as JArray;
                int i = 0;
                foreach (var item in jarray.Children())
                {
                    // Root keys are 1-based positions, so the third item gets Key "3"; Save never
                    // writes these keys, only the roots' children.
                    parentElement = new JSONElement() { Key = (++i).ToString() };
                    rootElement.Add(parentElement);
                    AnalyzeToken(item);
                }
            }
            catch (JsonReaderException jsonEx)
            {
                // Only syntax errors from the reader are wrapped here; other exceptions pass
                // through unchanged.
                throw new Exception("JSON文件格式有错误", jsonEx);
            }
        }

        /// <summary>
        /// 解析对象
        /// </summary>
        /// <param name="prop"></param>
        private void AnalyzeObject(JToken prop)
        {
            // The element just created for this property becomes the parent of the nested object's
            // properties during the recursive walk.
            parentElement = currentElement;
            AnalyzeToken(prop);
            // Climbs two levels from whatever element was created last, which is a child of the
            // nested object when it had properties, to get back to the parent in force before the
            // call.
            parentElement = currentElement.ParentElement.ParentElement;
        }

        /// <summary>
        /// 将value值添加到集合
        /// </summary>
        /// <param name="value"></param>
        private void AddElementInArray(JValue value)
        {
            // The child has no Key, so ConvertJSON writes it as a bare quoted string; for example,
            // value 5 becomes "5",.
            this.currentElement.ChildElements.Add(new JSONElement() { Value = value.Value.ToString() });
        }

        /// <summary>
        /// 保存值
        /// </summary>
        /// <param name="token"></param>
        private void SetKeyValue(JToken token)
        {
            JProperty prop = (JProperty)token;
            // A JSON null is stored as an empty string, so Save writes it back as "" rather than
            // null.
            if (((JValue)prop.Value).Value == null)
            {
                this.currentElement.Value = string.Empty;
            }
            else
            {
                this.currentElement.Value = ((JValue)prop.Value).Value.ToString();
            }
        }

        /// <summary>
        /// 跳转控制器
        /// </summary>
        /// <param name="token"></param>
        private void AnalyzeToken(JToken token)
        {
            // Walks the direct children of the token, which for an object are its JProperty
            // entries in document order.
            var ie = token.Children().GetEnumerator();
            while (ie.MoveNext())
            {
                var parent = ie.Current as JToken;
                object target = null;
                if (!(parent is JValue))
                {
                    // Each property gets an element under the current parentElement before its
                    // value is dispatched, so Cotroller always works on that new currentElement.
                    this.CreateElement(((JProperty)parent).Name, false);
                }

                target = ((JProperty)parent).First;
                this.Cotroller(target, parent);
            }
        }

        /// <summary>
        /// 判断对象类型
        /// </summary>
        /// <param name="target"></param>
        /// <param name="parent"></param>
        private void Cotroller(object target, object parent)
        {
            // The NodeType strings set here are the ones ConvertJSON checks; any token that is
            // neither a value nor an array is handled as an object.
            if (target is JValue)
            {
                this.currentElement.NodeType = "KV";
                this.SetKeyValue((JProperty)parent);
            }
            else if (target is JArray)
            {
                this.currentElement.NodeType = "ARRAY";
                this.AnalyzeArray((JProperty)parent);
            }
            else
            {
                this.currentElement.NodeType = "OBJ";
                AnalyzeObject(((JProperty)parent).First);
            }
        }

        //创建元素
        private void CreateElement(string key, bool flag)
        {
            // With flag true, the previous element becomes the new parent before the child is
            // created; AnalyzeToken passes false, which keeps the parent unchanged.
            if (flag)
            {
                this.parentElement = this.currentElement;
            }

            currentElement = new JSONElement()
                {
                    Key = key,
                    ParentElement = this.parentElement
                };
            this.parentElement.ChildElements.Add(currentElement);
        }

        /// <summary>
        /// 保存json文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="isCover">是否覆盖</param>
        /// <param name="isFormat">是否格式化</param>
        public string Save(string path, bool isCover, bool isFormat)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                // Failed checks return a message instead of throwing, so the caller can tell
                // success from failure only by comparing the result with a path.
                if (file.Extension.ToLower() != ".json")
                {
                    return "文件不是'.json'";
                }

                if (!Directory.Exists(file.Directory.FullName))
                {
                    return "路径不存在";
                }

                // An existing target is not overwritten: "data.json" becomes "data(1).json" in the
                // same folder. Only one such suffix is tried.
                if (File.Exists(file.FullName))
                {
                    var name = file.Name;
                    name = name.Replace(file.Extension, string.Empty) + "(1)" + file.Extension;
                    path = path.Replace(file.Name, name);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("保存路径不对！", ex);
            }

            // The children of all root elements are written into one object inside a single array;
            // for example, two roots holding keys a and b give [{"a":...,"b":...}].
            stringReader += "[{";
            foreach (var item in rootElement)
            {
                ConvertJSON(item);
            }

            // Scalar entries end with a comma, so the comma after the last entry is dropped before
            // closing.
            if (stringReader.Substring(stringReader.Length - 1, 1) == ",")
            {
                stringReader = stringReader.Remove(stringReader.Length - 1, 1);
            }

            stringReader += "}]";
            // ConvertJSON opens arrays keyed ArrayObject without their key; this removes any
            // "ArrayObject": prefix still left in the text.
            var saveStr = stringReader.ToString().Replace("\"ArrayObject\":", string.Empty);
            // CreateNew throws if the file already exists, including when the "(1)" name is
            // already taken.
            FileStream file1 = new FileStream(path, FileMode.CreateNew);
            StreamWriter writer = new StreamWriter(file1, Encoding.GetEncoding("gbk"));
            writer.Write(saveStr);
            writer.Close();
            file1.Close();
            return path;
        }

        private void ConvertJSON(JSONElement element)
        {
            for (int i = 0; i < element.ChildElements.Count; i++)
            {
                var item = element.ChildElements[i];

                //以]或}结尾则添加逗号
                if ((stringReader.Substring(stringReader.Length - 1, 1) == "]"
                        || stringReader.Substring(stringReader.Length - 1, 1) == "}")
                   && i != element.ChildElements.Count)
                {
                    // Containers are closed without a trailing comma, so one is added before the
                    // next sibling when the text ends with ] or }.
                    stringReader += ",";
                }

                if (item.NodeType == "ARRAY")
                {
                    // An array whose key is ArrayObject is written as an anonymous array, as an
                    // item inside its parent array.
                    if (item.Key != "ArrayObject")
                    {
                        stringReader += string.Format("\"{0}\":[", item.Key);
                    }
                    else
                    {
                        stringReader += "[";
                    }

                    ConvertJSON(item);
                    // The trailing comma left by the last scalar child is removed before closing;
                    // an empty container comes out as [] or {}.
                    if (stringReader.Substring(stringReader.Length - 1, 1) == ",")
                    {
                        stringReader = stringReader.Remove(stringReader.Length - 1, 1);
                    }

                    stringReader += "]";
                }
                else if (item.NodeType == "OBJ")
                {
                    stringReader += string.Format("\"{0}\":", item.Key);
                    stringReader += "{";
                    ConvertJSON(item);
                    if (stringReader.Substring(stringReader.Length - 1, 1) == ",")
                    {
                        stringReader = stringReader.Remove(stringReader.Length - 1, 1);
                    }

                    stringReader += "}";
                }
                else
                {
                    // Keyless entries that have a value are array items and are written without a
                    // key; all other entries become "key":"value" pairs.
                    if (string.IsNullOrEmpty(item.Key) && !string.IsNullOrEmpty(item.Value))
                    {
                        var value = string.IsNullOrEmpty(item.Value) ? string.Empty : item.Value;
                        // Only double quotes are escaped, and every value, numbers and booleans
                        // included, is written as a JSON string, so 3 becomes "3".
                        value = value.Replace("\"", "\\\"");
                        stringReader += string.Format("\"{0}\",", value);
                    }
                    else
                    {
                        var value = string.IsNullOrEmpty(item.Value) ? string.Empty : item.Value;
                        value = value.Replace("\"", "\\\"");
                        stringReader += string.Format("\"{0}\":\"{1}\",", item.Key.ToString(), value);
                    }
                }
            }
        }
    }
}
