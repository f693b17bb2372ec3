// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Reads the rows and field values of a list data source (DataTable, DataView, IList of objects).</summary>
    internal static class DataSourceRows
    {
        public static IList GetList(object dataSource)
        {
            if (dataSource == null) return new object[0];
            var list = ListBindingHelper.GetList(dataSource) as IList;
            if (list != null) return list;
            var e = ListBindingHelper.GetList(dataSource) as IEnumerable;
            var result = new ArrayList();
            if (e != null) foreach (var o in e) result.Add(o);
            return result;
        }

        public static object GetValue(object row, string field)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(field)) return row;
            var p = TypeDescriptor.GetProperties(row).Find(field, true);
            return p == null ? null : p.GetValue(row);
        }

        public static PropertyDescriptorCollection GetFields(object dataSource)
        {
            return dataSource == null ? PropertyDescriptorCollection.Empty : ListBindingHelper.GetListItemProperties(dataSource);
        }

        public static bool SameValue(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            return Convert.ToString(a) == Convert.ToString(b);
        }
    }
}
