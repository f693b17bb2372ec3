/*
 * Carries the state of one main-page menu action: a string-keyed menu dictionary, several string
 * identifiers and labels, a count, and two integer node indexes. String fields start empty rather
 * than null, and Clicktime is stamped with the local time, formatted to the second, when the
 * object is created.
 */
using System;
using System.Collections.Generic;

namespace LorreLio
{
    public class MainPageHTMLDataClass
    {
        /// <summary>
        /// 菜单集合
        /// </summary>
        private Dictionary<string, string> menuDic = new Dictionary<string, string>();

        public Dictionary<string, string> MenuDic
        {
            get { return menuDic; }
            set { menuDic = value; }
        }
        /// <summary>
        /// 打开的位置
        /// </summary>
        private string headtitle = string.Empty;

        public string Headtitle
        {
            get { return headtitle; }
            set { headtitle = value; }
        }
        /// <summary>
        /// 打开IE的时间
        /// </summary>
        private string clicktime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string Clicktime
        {
            get { return clicktime; }
            set { clicktime = value; }
        }
        /// <summary>
        /// 当前页
        /// </summary>
        private string moduleid = string.Empty;

        public string Moduleid
        {
            get { return moduleid; }
            set { moduleid = value; }
        }
        /// <summary>
        /// Count is kept apart from MenuDic and is not updated when the dictionary changes; it
        /// stays zero until set.
        /// </summary>
        private int count;
        /// <summary>
        /// 菜单长度
        /// </summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        private string rename = string.Empty;

        public string Rename
        {
            get { return rename; }
            set { rename = value; }
        }
        private string title = string.Empty;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string parentmoduleID = string.Empty;

        public string ParentmoduleID
        {
            get { return parentmoduleID; }
            set { parentmoduleID = value; }
        }


        /// <summary>
        /// Both indexes default to zero, which looks the same as a real first index.
        /// </summary>
        int nodeindex;
        int childnodeindex;
        public int Nodeindex
        {
            get { return nodeindex; }
            set { nodeindex = value; }
        }

        public int Childnodeindex
        {
            get { return childnodeindex; }
            set { childnodeindex = value; }
        }

        private string vkey = string.Empty;

        public string Vkey
        {
            get { return vkey; }
            set { vkey = value; }
        }
    }
}
