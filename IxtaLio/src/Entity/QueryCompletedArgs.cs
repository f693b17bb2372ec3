/*
 * Event data carrying a string array and a flag, both set once in the constructor and exposed
 * read-only.
 */
using System;

namespace IxtaLio.Entity
{
    internal class QueryCompletedArgs : EventArgs
    {
        /// <summary>
        /// 公式Id
        /// </summary>
        private string[] _formulas;

        private bool _ifGetActualValue;

        public string[] Formulas
        {
            get
            {
                return _formulas;
            }
        }

        /// <summary>
        /// 是否更改为实时行情
        /// </summary>
        public bool IfGetActualValue
        {
            get
            {
                return _ifGetActualValue;
            }
        }

        /// <summary>
        /// Stores the caller's array reference, so later changes to it by the caller show through
        /// Formulas.
        /// </summary>
        public QueryCompletedArgs(string[] ids, bool ifGetActualValue)
        {
            _formulas = ids;

            _ifGetActualValue = ifGetActualValue;
        }
    }
}
