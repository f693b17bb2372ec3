/*
 * Carries one quote reply, keyed by a GUID string, with per-board results held in two
 * dictionaries: one of plain string lists and one of BlockElementInfo lists. The string dictionary
 * starts empty while the BlockElementInfo one starts null, so readers must check the latter before
 * use.
 */
using System;
using System.Collections.Generic;
using LanraVel.Data.Entity;

namespace LanraVel.Data.Entity
{
    /// <summary>
    /// 返回的报价数据
    /// </summary>
    public class QuotoBlockElemenetResultData
    {
        private string _guid = "";
        /// <summary>
        /// 唯一标识数值
        /// </summary>
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Starts as an empty Dictionary so callers can add entries without assigning one first,
        /// though the setter may still replace it with null.
        /// </summary>
        private IDictionary<string, List<string>> _dicBlockElements = new Dictionary<string, List<string>>();

        /// <summary>
        /// 请求报价对应的board报价数字列表
        /// Key:为请求的board之一
        /// List为key的报价结果
        /// </summary>
        public IDictionary<string, List<string>> DicBlockElements
        {
            get { return _dicBlockElements; }
            set { _dicBlockElements = value; }
        }

        private IDictionary<string, List<BlockElementInfo>> _dicBlockElementsMarshal;

        /// <summary>
        /// 跨域marshalbyrefobject返回字典值类型
        /// Key:board
        /// Value:二级板块列表,包含xid 及对应的childern
        /// </summary>
        public IDictionary<string, List<BlockElementInfo>> DicBlockElementsMarshal
        {
            get { return _dicBlockElementsMarshal; }
            set { _dicBlockElementsMarshal = value; }
        }

    }
}
