/*
 * Holds two action enums with fixed values from 0: stock check, uncheck, delete and clear actions,
 * and tree-source edits at the head or end.
 */
namespace WeltaTia.Entity
{
    public enum EnumStockAction
    {
        CheckOne = 0,

        UncheckOne = 1,

        CheckAll = 2,

        UncheckAll = 3,

        DeleteOne = 4,

        ClearAll = 5,
    }

    public enum EnumTreeSourceAction
    {
        NewSource =0,

        DeleteFromHead = 1,

        PushAtHead = 2,

        AppendAtEnding =3,

        DeleteFromEnding = 4
    }

}
