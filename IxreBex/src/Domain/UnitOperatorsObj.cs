/*
 * Pairs a set of unit type names with the operators that apply to them. UnitTypes may be null,
 * while UnitOperator always yields a list.
 */
using System.Collections.Generic;

namespace IxreBex.Domain
{
    /// <summary>
    ///单位操作类
    /// </summary>
    public class UnitOperatorsObj
    {
        private string[] unitTypes;
        /// <summary>
        /// 指标单位类型
        /// </summary>
        public string[] UnitTypes
        {
            get { return unitTypes; }
            set { unitTypes = value; }
        }

        private List<string> _unitOperator;

        /// <summary>
        /// 指标单位操作运算符
        /// </summary>
        public List<string> UnitOperator
        {
            get {
                // Created on first read, and again after a caller sets null, so callers can add to
                // UnitOperator without a null check.
                if (_unitOperator == null)
                {
                    _unitOperator = new List<string>();
                }
                return _unitOperator; }
            set { _unitOperator = value; }
        }
    }
}
