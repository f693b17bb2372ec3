/*
 * One patch entry read from XML. ReadXml walks the direct child elements of a node, matches their
 * names after upper-casing, and copies the text into From, To, FileName, MD5, CreateTime,
 * Description, Expire, GetFullPatch and DeletePaths. Unknown elements are ignored, and missing
 * ones leave the field at its default. Program reads Expire to choose between the reset window and
 * the normal update.
 */
using System;
using System.Xml;

namespace RalraTo
{
    public class UpdateInfo
    {
        private string from;
        /// <summary>
        /// 从
        /// </summary>
        public string From
        {
            get { return from; }
            set { from = value; }
        }
        private string to;
        /// <summary>
        /// 到
        /// </summary>
        public string To
        {
            get { return to; }
            set { to = value; }
        }
        private string fileName;
        /// <summary>
        /// 补丁名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        private string description;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private DateTime createTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
        /// <summary>
        /// False unless ReadXml finds an EXPIRE element whose text is exactly "1".
        /// </summary>
        private bool expire;
        /// <summary>
        /// 过期
        /// </summary>
        public bool Expire
        {
            get { return expire; }
            set { expire = value; }
        }
        private bool getFullPatch;
        /// <summary>
        /// 获取完整的补丁
        /// </summary>
        public bool GetFullPatch
        {
            get { return getFullPatch; }
            set { getFullPatch = value; }
        }
        private string mD5;
        /// <summary>
        /// MD5
        /// </summary>
        public string MD5
        {
            get { return mD5; }
            set { mD5 = value; }
        }
        /// <summary>
        /// Null until a DELETEPATHS element is read.
        /// </summary>
        private string[] deletePaths;
        /// <summary>
        /// 需要删除的路径
        /// </summary>
        public string[] DeletePaths
        {
            get { return deletePaths; }
            set { deletePaths = value; }
        }
        /// <summary>
        /// 读取节点下的补丁信息
        /// </summary>
        public void ReadXml(XmlNode node)
        {
            // Only direct children are read. When an element name repeats, the later one
            // overwrites the earlier.
            foreach (XmlNode nodo in node.ChildNodes)
            {
                switch (nodo.Name.ToUpper())
                {
                    case "FROM":
                        this.from = nodo.InnerText;
                        break;
                    case "TO":
                        this.to = nodo.InnerText;
                        break;
                    // The element is named NEWFILENAME, but it fills FileName.
                    case "NEWFILENAME":
                        this.fileName = nodo.InnerText;
                        break;
                    case "MD5":
                        this.mD5 = nodo.InnerText;
                        break;
                    case "CREATETIME":
                        DateTime time;
                        // On unparsable text TryParse sets time to DateTime.MinValue, so
                        // createTime becomes MinValue instead of throwing. Parsing follows the
                        // current culture.
                        DateTime.TryParse(nodo.InnerText, out time);
                        this.createTime = time;
                        break;
                    case "DESCRIPTION":
                        this.description = nodo.InnerText;
                        break;
                    case "EXPIRE":
                        // Only the exact text "1" turns the flag on. Text such as "true" or " 1"
                        // leaves it unchanged, and nothing here sets it back to false.
                        if (nodo.InnerText == "1")
                        {
                            this.expire = true;
                        }
                        break;
                    case "GETFULLPATCH":
                        // Same rule as EXPIRE: only the exact text "1" sets the flag.
                        if (nodo.InnerText == "1")
                        {
                            this.getFullPatch = true;
                        }
                        break;
                    case "DELETEPATHS":
                        // Splits on ';' and drops empty parts. Example: "a;;b;" gives ["a", "b"],
                        // and empty text gives an empty array. The parts are not trimmed.
                        this.deletePaths = nodo.InnerText.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                        break;
                }
            }
        }
    }

}
