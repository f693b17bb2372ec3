/*
 * Holds a sort direction, ASC 0 or DESC 1, and fifteen field identifiers numbered 0 to 14 for
 * financial comparison.
 */
namespace WeltaTia.Entity
{
    public enum EnumDirection
    {
        ASC = 0,

        DESC = 1
    }

    public enum EnumFinancialCompareField
    {
        ID = 0,

        SECURITYCODE = 1,

        ENNAME = 2,

        NAME = 3,

        REPORTDATE = 4,

        CHANGEDATE = 5,

        RESULT = 6,

        SUM = 7,

        AVG = 8,

        TBZZ = 9,

        TBZZL = 10,

        HBZZ = 11,

        HBZZL = 12,

        DJZZ = 13,

        DJZZL = 14
    }
}
