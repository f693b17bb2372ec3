/*
 * Internal to the assembly, these eight field identifiers carry fixed values 0 to 7.
 */
namespace WeltaTia.Entity
{
    internal enum EnumIndicatorFields
    {
        STR_CATEGORY_NAME = 0,

        STR_CATEGORY_PARENTCODE = 1,

        DATASOURCEENGNAME = 2,
        
        CATEGORYCODE = 3,

        ENGNAME = 4,

        INDICATORNAME = 5,

        UNITTYPE = 6,

        INDICATORCODE = 7
    }


}
