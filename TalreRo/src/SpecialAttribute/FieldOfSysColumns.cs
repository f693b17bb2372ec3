/*
 * Enumerates system column fields numbered from 1 in declaration order, so OBJENGNAME is 1 and
 * VALUETYPE is 16.
 */
using System.Xml.Serialization;

namespace TalreRo.SpecialAttribute
{
    public enum FieldOfSysColumns
    {
        OBJENGNAME=1, PE, PC, PROPERTYTYPE, PROPERTYSOURCE, REFERRELATION, ENTRYTIME, UPDATETIME, UPDATEPERSON, UPDATEID, ISMEMORY,
        ORDERNUM, DBTYPE, DBLENGTH, DBPRECISION, VALUETYPE
    }
}
