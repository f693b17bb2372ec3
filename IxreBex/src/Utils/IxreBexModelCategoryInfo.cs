/*
 * Holds a user's filter-module category record as plain fields behind get/set properties; the user
 * ID, name, path and indicator category are stored as given, with no checks or conversion.
 */
using QuateMex.Util;

namespace IxreBex.Utils
{
    /// <summary>
    /// Category record for a user's filter module; IndicatorType starts as Stock unless set.
    /// </summary>
    public class IxreBexModelCategoryInfo
    {
        private string userID;

        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Path, like the other strings, stays null until set, so readers must handle null.
        /// </summary>
        private string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        private EnumIndicatorCategory indicatorType = EnumIndicatorCategory.STOCK ;

        public EnumIndicatorCategory IndicatorType
        {
            get { return indicatorType; }
            set { indicatorType = value; }
        }
    }
}
