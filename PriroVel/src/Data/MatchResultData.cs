/*
 * Holds one match result and converts it to and from a text record of five CRLF-separated lines:
 * start position, match type, matched text, value and tag. ToString writes those lines in that
 * order, and ToClass reads them back from the front of a string and returns the rest. Concatenated
 * records can therefore be consumed by calling ToClass again on each returned tail until it gives
 * "". CompareCodeInt and Index are not part of the text. Both comparers sort by start position,
 * then match type, with Index as the last tie-breaker; the first also compares the matched text
 * before Index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace PriroVel.Data
{
    /// <summary>
    /// 匹配结果数据
    /// </summary>
    public class MatchResultData
    {
        /// <summary>
        /// Not written by ToString, not read by ToClass and not consulted by either comparer below.
        /// </summary>
        public Int32 CompareCodeInt { get { return _compareCodeInt; } set { _compareCodeInt = value; } }

        private int _compareCodeInt = 0;
        /// <summary>
        /// 匹配开始位置
        /// </summary>
        public Int32 MatchStartPostion { get { return _matchStartPostion; } set { _matchStartPostion = value; } }
        /// <summary>
        /// Defaults to Int32.MaxValue, so an instance whose position was never set sorts after any
        /// result with a smaller position under both comparers.
        /// </summary>
        private int _matchStartPostion = Int32.MaxValue;

        /// <summary>
        /// 匹配到的字符
        /// </summary>
        public string MatchFiledValue { get { return _matchFiledValue; } set { _matchFiledValue = value; } }
        private string _matchFiledValue = "";

        /// <summary>
        /// 匹配到的值
        /// </summary>
        public string Value { get { return _value; } set { _value = value; } }
        private string _value = "";

        /// <summary>
        /// 匹配到的标签
        /// </summary>
        public string Tag { get { return _tag; } set { _tag = value; } }
        private string _tag = "";

        /// <summary>
        /// 匹配类型
        /// 1中文首字母 2中文全拼 3英文代码 4数字代码 5首拼全拼
        /// </summary>
        public Int32 OrderType { get { return _orderType; } set { _orderType = value; } }
        /// <summary>
        /// Also defaults to Int32.MaxValue, so an unset type sorts after set types at the same
        /// start position.
        /// </summary>
        private int _orderType = Int32.MaxValue;

        /// <summary>
        /// Final tie-breaker in both comparers; like CompareCodeInt it is not part of the text
        /// form.
        /// </summary>
        private Int32 _index = 0;
        /// <summary>
        /// 索引
        /// </summary>
        public Int32 Index { get { return _index; } set { _index = value; } }

        /// <summary>
        /// Emits the five fields in the order ToClass reads them, with no CRLF after Tag; no field
        /// may contain "\r\n", because ToClass splits on it.
        /// </summary>
        public override string ToString()
        {
            StringBuilder matchInfo = new StringBuilder();
            matchInfo.Append(_matchStartPostion);
            matchInfo.Append("\r\n");

            matchInfo.Append(_orderType);
            matchInfo.Append("\r\n");

            matchInfo.Append(_matchFiledValue);
            matchInfo.Append("\r\n");

            matchInfo.Append(_value);
            matchInfo.Append("\r\n");

            matchInfo.Append(_tag);
            return matchInfo.ToString();
        }
        /// <summary>
        /// Parses one record from the front of str and returns the text after it, or "" when the
        /// tag runs to the end. For example, "3\r\n1\r\nab\r\nv\r\nt\r\nNEXT" sets position 3, type
        /// 1, field "ab", value "v" and tag "t", and returns "NEXT".
        /// </summary>
        public string ToClass(string str)
        {
            try
            {
                int startPos = 0;
                int idx = str.IndexOf("\r\n", startPos);
                string matchStartPostion = str.Substring(startPos, idx);
                // TryParse leaves 0 on failure, so a non-numeric position becomes 0 rather than
                // the MaxValue default.
                Int32 matchStartPos = 0; Int32.TryParse(matchStartPostion, out matchStartPos);
                _matchStartPostion = matchStartPos;

                startPos = idx + "\r\n".Length;
                int idx2 = str.IndexOf("\r\n", startPos);
                // idx2 - idx - 2 equals idx2 - startPos, the length of the second line; the later
                // fields use the same arithmetic.
                string orderType = str.Substring(startPos, idx2 - idx - "\r\n".Length);
                Int32 order = 0; Int32.TryParse(orderType, out order);
                _orderType = order;

                startPos = idx2 + "\r\n".Length;
                int idx3 = str.IndexOf("\r\n", startPos);
                _matchFiledValue = str.Substring(startPos, idx3 - idx2 - "\r\n".Length);

                startPos = idx3 + "\r\n".Length;
                int idx4 = str.IndexOf("\r\n", startPos);
                _value = str.Substring(startPos, idx4 - idx3 - "\r\n".Length);

                startPos = idx4 + "\r\n".Length;
                int idx5 = str.IndexOf("\r\n", startPos);

                // No CRLF after the tag means this was the last record in the string.
                if (idx5 == -1)
                {
                    _tag = str.Substring(startPos);
                    return "";
                }
                else
                {
                    _tag = str.Substring(startPos, idx5 - idx4 - "\r\n".Length);
                    return str.Substring(idx5 + "\r\n".Length);
                }
                
            }
            catch (Exception ex)
            {
                // With fewer than four separators, IndexOf returns -1 and Substring throws. The
                // error is logged, fields parsed so far stay set, and the empty return ends any
                // loop over records.
                LanraVel.LogWriter.Write("键盘精灵", ex.Message, LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("键盘精灵", ex.StackTrace, LanraVel.LogScope.Error);
                return "";
            }
        }
    }

    /// <summary>
    /// 匹配结果排序
    /// </summary>
    public class MatchResultCompare : IComparer<MatchResultData>
    {
        #region IComparer<MatchResultData> 成员

        /// <summary>
        /// Orders by earliest start, then lower OrderType, then culture-sensitive string order of
        /// MatchFiledValue, then Index; for example, two matches at position 0 with types 2 and 1
        /// put type 1 first.
        /// </summary>
        public int Compare(MatchResultData x, MatchResultData y)
        {
            if (x.MatchStartPostion < y.MatchStartPostion) return -1;
            if (x.MatchStartPostion > y.MatchStartPostion) return 1;

            if (x.OrderType < y.OrderType) return -1;
            if (x.OrderType > y.OrderType) return 1;

            if (x.MatchFiledValue.CompareTo(y.MatchFiledValue) < 0) return -1;
            if (x.MatchFiledValue.CompareTo(y.MatchFiledValue) > 0) return 1;

            return x.Index.CompareTo(y.Index);
        }

        #endregion
    }

    /// <summary>
    /// Same ordering without the text step, so results at the same position and type stay in Index
    /// order whatever their text.
    /// </summary>
    public class MatchResultCompareByOrder : IComparer<MatchResultData>
    {
        #region IComparer<MatchResultData> 成员

        public int Compare(MatchResultData x, MatchResultData y)
        {
            if (x.MatchStartPostion < y.MatchStartPostion) return -1;
            if (x.MatchStartPostion > y.MatchStartPostion) return 1;

            if (x.OrderType < y.OrderType) return -1;
            if (x.OrderType > y.OrderType) return 1;

            return x.Index.CompareTo(y.Index);
        }

        #endregion
    }
}
