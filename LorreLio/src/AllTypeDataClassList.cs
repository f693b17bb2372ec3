/*
 * Wraps a list of AllTypeNodeDataClass items behind the records property; the list stays null
 * until assigned.
 */
using System.Collections.Generic;
using LanraVel;

namespace LorreLio
{
    public class AllTypeDataClassList 
    {
        private List<AllTypeNodeDataClass> _records;

        public List<AllTypeNodeDataClass> records
        {
            get { return _records; }
            set { _records = value; }
        }
    }


}
