/*
 * Turns a list of FilterMode entries into LanraVel expressions and builds single-column orderings
 * for queries. Each FilterMode holds a column binding, a FILTER kind and a value.
 * ConvertFilters2Expresses maps each entry, in order, to one expression. Each GetOrders overload
 * returns a one-element list, on either a fixed column or one the caller gives.
 */
using System.Collections.Generic;
using LanraVel;

namespace PriviVio.BLL
{
    public class FiltersBLL
    {

        internal static List<LanraVel.Expression> ConvertFilters2Expresses(List<FilterMode> Filters)
        {

            List<LanraVel.Expression> query = new List<LanraVel.Expression>();
            LanraVel.Expression exp =null;
            foreach (FilterMode item in Filters)
            {
                // Reset for each item, so a case that builds nothing gives null instead of the
                // previous item's expression.
                exp = null;
                switch (item.Filter)
                {
                    case FILTER.DENGYU:
                        exp = LanraVel.Expression.Eq(item.BindParam, item.FilterValue);
                        break;
                        case FILTER.IN:  
                        // The IN case needs a string array; any other value type leaves exp null.
                        string[] List = item.FilterValue as string[];
                        if (List != null)
                        {

                            exp = LanraVel.Expression.In(item.BindParam, List);
                        }
                        break;

                }
                // Added even when null, so the result has exactly one entry per filter, in input
                // order; a FILTER value with no case here also gives null.
                query.Add(exp);
            }

            return query;
        }
        internal static List<LanraVel.Order> GetOrders()
        {
            List<LanraVel.Order> list = new List<LanraVel.Order>();

            LanraVel.Order maxOrder = new LanraVel.Order("STR_INDEXCODE", true);
            list.Add(maxOrder);
            return list;
        }
        internal static List<LanraVel.Order> GetOrders(string colName ,bool isRase)
        {
            List<LanraVel.Order> list = new List<LanraVel.Order>();

            LanraVel.Order maxOrder = new LanraVel.Order(colName, isRase);
            list.Add(maxOrder);
            return list;
        }
    }

    public class FilterMode
    {
        public FilterMode()
        { 
        }
        public FilterMode(string _bindparam, FILTER _filter, object _value)
        {
            this.BindParam = _bindparam;
            this.Filter = _filter;
            this.FilterValue = _value;
        }

        private string bindParam;

        public string BindParam
        {
            get { return bindParam; }
            set { bindParam = value; }
        }
        private FILTER filter;

        public FILTER Filter
        {
            get { return filter; }
            set { filter = value; }
        }
        private object filterValue;

        public object FilterValue
        {
            get { return filterValue; }
            set { filterValue = value; }
        }

    }
}
