/*
 * A fixed set of three instances, whose values 1 to 3 index a shared lookup table; for example,
 * ValueOf(2) returns PORTRAIT.
 */
namespace NPOI.SS.UserModel
{
    /**
 * Enumerates all possible page orientations for printing.
 */
    public class PrintOrientation
    {
        private int orientation;
        /// <summary>
        /// Slot 0 stays null, so ValueOf(0) returns null, and values outside 0 to 3 throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static PrintOrientation[] _table = new PrintOrientation[4];

        public static PrintOrientation DEFAULT;
        public static PrintOrientation PORTRAIT;
        public static PrintOrientation LANDSCAPE;

        static PrintOrientation()
        {
            DEFAULT = new PrintOrientation(1);
            PORTRAIT = new PrintOrientation(2);
            LANDSCAPE = new PrintOrientation(3);
        }

        private PrintOrientation(int orientation)
        {
            this.orientation = orientation;
            // This works because the static field initializer creates _table before the static
            // constructor body runs.
            _table[Value] = this;
        }

        public int Value
        {
            get { return orientation; }
        }

        public static PrintOrientation ValueOf(int value)
        {
            return _table[value];
        }
        
    }
}
