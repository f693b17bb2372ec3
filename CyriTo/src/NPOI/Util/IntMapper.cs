using System.Collections.Generic;

namespace NPOI.Util
{
    /**
     * IntMapper maps values to their indices
     * This implementation is bare bones.
     */
    public class IntMapper<T>
    {
        private static int _default_size = 10;

        // we don't need to maintain an array for the NULL element
        // the first element will be added to the data array

        private List<T> elements;
        // mapping from value object to it's array index
        private Dictionary<T, int> valueKeyMap;

        public IntMapper() : this(_default_size)
        {
        }

        public IntMapper(int InitialCapacity)
        {
            elements = new List<T>(InitialCapacity);
            valueKeyMap = new Dictionary<T, int>(InitialCapacity);
        }

        /// <summary>
        /// Every value is appended, so duplicates count toward Size and the map keeps the latest
        /// index. Example: Add a, b, a gives Size 3 and GetIndex(a) = 2. Always returns true.
        /// </summary>
        public bool Add(T value)
        {
            int nextIndex = elements.Count;
            elements.Add(value);
            if (valueKeyMap.ContainsKey(value))
            {
                valueKeyMap[value] = nextIndex;
            }
            else
            {
                valueKeyMap.Add(value, nextIndex);
            }
            return true;
        }

        public int Size
        {
            get { return elements.Count; }
        }

        /// <summary>
        /// Index must be 0 to Size - 1, or the list throws ArgumentOutOfRangeException.
        /// </summary>
        public T this[int index]
        {
            get { return elements[index]; }
        }
        /// <summary>
        /// Returns -1 for a value that was never added.
        /// </summary>
        public int GetIndex(T o)
        {
            if (valueKeyMap.ContainsKey(o))
            {
                return valueKeyMap[o];
            }

            return -1;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        public void Clear()
        {
            elements.Clear();
            valueKeyMap.Clear();
        }

    }
}
