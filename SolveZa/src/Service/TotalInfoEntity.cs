/*
 * Plain container for order, date, id, title and type text.
 */
using System;

namespace SolveZa.Service
{
    public class TotalInfoEntity
    {
        public string Order;
        public string Date;
        public string Id;
        public string Title;
        public string Type;
    }
}
