/*
 * Holds shared static state and small helpers for the rest of the application. The state is two
 * public static fields for a previous fund tree node and its data, plus a menu dictionary that the
 * favourites dialog rebuilds its tree from. The helpers fetch a dictionary pair by position, show
 * message boxes through Constant.App, cut a string after its first colon, and map range names to
 * display names through Constant.RangeType and Constant.RangeNameArr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using CyriTo;

namespace LorreLio.Models
{
    public static class Commons
    {
        /// <summary>
        /// Both fields start null and are public static, so every caller reads and writes one
        /// shared value.
        /// </summary>
        public static string PreFundTreeNode = null;
        public static DataTable PreFundData = null;
        /// <summary>
        /// value format: 0:menuName
        /// </summary>
        public static Dictionary<string, string> DicMenuList = new Dictionary<string, string>(16);

        #region 基本方法
        /// <summary>
        /// 按index顺序查找数组元素值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="P"></typeparam>
        /// <param name="dic"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static KeyValuePair<T, P> FindElementAt<T, P>(Dictionary<T, P> dic, int index)
        {
            // Copies the pairs into a list in the dictionary's enumeration order and indexes that
            // list, so each call copies the whole dictionary; an index below zero or at or past
            // dic.Count throws ArgumentOutOfRangeException.
            List<KeyValuePair<T, P>> list = new List<KeyValuePair<T, P>>(dic.Count);
            foreach (KeyValuePair<T, P> pair in dic)
            {
                KeyValuePair<T, P> pair2 = new KeyValuePair<T, P>(pair.Key, pair.Value);
                list.Add(pair2);
            }

            return list[index];
        }
        #endregion

        #region Constant引用
        public static DialogResult Show(string text, string caption, MessageBoxButtonType buttons, MessageBoxFormType icon)
        {
            // The caption is passed before the text here, the reverse of this method's own
            // parameter order.
            return Constant.App.ShowMessageBox(caption, text, buttons, icon);
        }

        public static DialogResult Show(string text)
        {
            return Show(text, "提示", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
        }
        #endregion
        #region json解析
        /// <summary>
        /// 得到oriJsonStr第一个冒号之后的部分
        /// </summary>
        /// <param name="oriJsonStr">{XX:XX,XX:XX}</param>
        /// <returns></returns>
        public static string GetRestOfJsonStr(string oriJsonStr)
        {
            var outKey = oriJsonStr;
            // With no colon IndexOf gives -1, so the whole string comes back: "abc" returns "abc"
            // and "a:b" returns "b", while "a:" and "" return an empty string.
            int startIndex = outKey.IndexOf(":");
            if (startIndex + 1 < outKey.Length)
            {
                return outKey.Substring(startIndex + 1);
            }
            return string.Empty;
        }
        #endregion

        #region EmKeyWizard对其他类的引用
        /// <summary>
        /// 把字母范围值转化为相应的中文范围值
        /// </summary>
        /// <param name="list">a, b</param>
        /// <returns>1M以下, 1M-1.5M</returns>
        internal static List<string> Change2keyWizardRanges(List<string> list)
        {
            List<string> retList = null;
            // Null or empty input returns null, not an empty list, so callers must check the
            // result for null.
            if (list == null || list.Count == 0)
            {
                return retList;
            }

            Type type = (typeof(Constant.RangeType));
            retList = new List<string>(list.Count);
            Constant.RangeType rangeType;
            int i;
            foreach (var item in list)
            {
                // Parsing ignores case, so "A" and "a" give the same member, and a name not
                // defined in RangeType throws ArgumentException; the member's integer value is
                // then used as the index into RangeNameArr.
                rangeType = (Constant.RangeType)Enum.Parse(type, item, true);
                i = (int)rangeType;
                retList.Add(Constant.RangeNameArr[i]);
            }

            return retList;
        }

        #endregion

    }
}
