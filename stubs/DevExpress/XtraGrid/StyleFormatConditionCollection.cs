// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;

namespace DevExpress.XtraGrid
{
    /// <summary>A view's conditional appearances, applied in order.</summary>
    public class StyleFormatConditionCollection : CollectionBase
    {
        public StyleFormatCondition this[int index] { get { return (StyleFormatCondition)InnerList[index]; } }
        public int Add(StyleFormatCondition condition) { return InnerList.Add(condition); }
        public void AddRange(StyleFormatCondition[] conditions) { foreach (StyleFormatCondition c in conditions) InnerList.Add(c); }
    }
}
