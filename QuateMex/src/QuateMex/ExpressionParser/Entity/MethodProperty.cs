/*
 * Holds a library name, a class name and a reflected method together as a plain mutable record,
 * with each property reading and writing its backing field directly and no checks on assignment.
 */
namespace QuateMex.ExpressionParser.Entity
{
    public class MethodProperty
    {
        private string _libraryName;
        private string _className;
        private System.Reflection.MethodInfo _methodInfo;

        public MethodProperty()
        {
            // Names start as empty strings rather than null, so reading them before they are set
            // gives a string that can be compared or concatenated.
            this._libraryName = "";
            this._className = "";
            this._methodInfo = null;
        }

        public string LibraryName
        {
            get
            {
                return _libraryName;
            }
            set
            {
                _libraryName = value;
            }
        }


        public string ClassName
        {
            get
            {
                return _className;
            }
            set
            {
                _className = value;
            }
        }


        /// <summary> 
        /// Method
        /// </summary> 
        public System.Reflection.MethodInfo MethodInfo
        {
            get
            {
                return _methodInfo;
            }
            set
            {
                _methodInfo = value;
            }
        }

    }
}
