/*
 * Links one DataTable, by name, to the grid columns it feeds. CustomIndexHandle sets the name from
 * the accepted table's TableName.
 */
using System.Collections.Generic;

namespace QuateMex.Entity
{
    /// <summary>
    /// 各个子视图需要用到的指标合集
    /// </summary>
   public class GridBindingHash
    {
        List<GridColumnUnit> _gridColumnUnitList;
        string _dataTableName;

        public List<GridColumnUnit> GridColumnUnitList
        {
            get { return _gridColumnUnitList; }
            set { _gridColumnUnitList = value; }
        }

        public string DataTableName
        {
            get { return _dataTableName; }
            set { _dataTableName = value; }
        }
    }
}
