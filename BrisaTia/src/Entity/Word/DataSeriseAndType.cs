/*
 * Names one data series and an optional integer type; Type is nullable, so readers must handle a
 * series whose type was left null.
 */
using System;

namespace BrisaTia.Entity.Word
{
    public class DataSeriseAndType
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private int? type;
        public int? Type
        {
            get { return type; }
            set { type = value; }
        }

        public DataSeriseAndType(string name, int? type)
        {
            Name = name;
            Type = type;
        }
    }
}
