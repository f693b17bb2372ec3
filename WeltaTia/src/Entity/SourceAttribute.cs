/*
 * Boolean flags telling which date-related fields a data source carries.
 */
namespace WeltaTia.Entity
{
    class SourceAttribute
    {
        //根据枚举类型对其一个数据源给出一种特性:
        public bool WithCHANGEDATE;
        public bool WithCOMBINETYPE;
        public bool WithREPORTDATE;
        public bool NoDate;

    }
}
