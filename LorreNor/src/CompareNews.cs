/*
 * Orders news records newest first by negating the default comparison of their PublishTime values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection.Emit;

namespace LorreNor
{
    public class CompareNews : IComparer<OneNews24HDataRec>
    {
        #region IComparer<OneNews24HDataRec> 成员

        public int Compare(OneNews24HDataRec obj1, OneNews24HDataRec obj2)
        {
            return Comparer.Default.Compare(obj1.PublishTime, obj2.PublishTime) * -1;
        }

        #endregion
    }
}
