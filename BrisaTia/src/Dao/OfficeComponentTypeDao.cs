/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing, so
 * it holds no state.
 */
using System.Data.Common;
using System.Web;

namespace BrisaTia.Dao
{
    public class OfficeComponentTypeDao
    {
        public OfficeComponentTypeDao()
        {
        }
    }
}
