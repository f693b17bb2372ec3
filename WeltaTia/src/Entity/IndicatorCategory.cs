/*
 * Serializable data holder for one indicator category: a code, a display name and a parent code.
 * Each is a plain string property backed by its own field with no validation, so null or empty
 * values pass through unchanged.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using LanraVel;
namespace WeltaTia.Entity
{
    /// <summary>
    /// 指标分类类
    /// </summary>
    [Serializable]
    public class IndicatorCategory
    {
        private string _Code;
        private string _Name;
        private string _PCode;

        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// 父编码
        /// </summary>
        public string PCode
        {
            get { return _PCode; }
            set { _PCode = value; }
        }
    }
}
