/*
 * Sorts BindingType items by three string keys in turn, then by their entities' numeric OrderNum,
 * as a Comparer usable by List.Sort and similar calls.
 */
using System.Collections.Generic;
using LanraVel;

namespace TorroVan.Data
{
    /// <summary>
    /// Orders by CategoryCode, then ParentID, then ID, then OrderNum. Both Entity values must be
    /// BlockSectorEntity, because a null from the cast throws.
    /// </summary>
    public class BindingTypeSort : Comparer<BindingType>
    {
        public override int Compare(BindingType x, BindingType y)
        {
            // string.Compare is culture-sensitive and ranks null below any non-null string; a key
            // that compares equal falls through to the next key.
            if (string.Compare(x.CategoryCode, y.CategoryCode) > 0)
            {
                return 1;
            }
            if (string.Compare(x.CategoryCode, y.CategoryCode) < 0)
            {
                return -1;
            }
            if (string.Compare(x.ParentID, y.ParentID) > 0)
            {
                return 1;
            }
            if (string.Compare(x.ParentID, y.ParentID) < 0)
            {
                return -1;
            }

            // Reached only when CategoryCode and ParentID both match; IDs "A1" and "A2" return -1
            // at the test below.
            if (string.Compare(x.ID, y.ID) > 0)
            {
                return 1;
            }
            if (string.Compare(x.ID, y.ID) < 0)
            {
                return -1;
            }

            BlockSectorEntity xb = x.Entity as BlockSectorEntity;
            BlockSectorEntity yb = y.Entity as BlockSectorEntity;
            // Equal OrderNum gives 0.
            if (xb.OrderNum == yb.OrderNum)
            {
                return 0;
            }
            // Ascending order: OrderNum 3 against 7 returns -1.
            if (xb.OrderNum > yb.OrderNum)
            {
                return 1;
            }
            return -1;
        }
    }
}
