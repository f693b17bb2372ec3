/*
 * Defines an attribute that carries one tab-name string, given to the constructor and exposed
 * read-write through TabName.
 */
using System;

namespace WellaNia
{
    public class EmToolBoxTabNameAttribute : Attribute
    {
        private string _tabName;

        public string TabName
        {
            get { return _tabName; }
            set { _tabName = value; }
        }
        public EmToolBoxTabNameAttribute(string tabName)
        {
            TabName = tabName;
        }
    }
}
