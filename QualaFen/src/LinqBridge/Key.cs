/*
 * Wraps a value in a struct so that even a null value can act as a dictionary key.
 */
namespace LinqBridge
{
    struct Key<T>
    {
        public T Value { get; private set; }

        /// <summary>
        /// Chaining to this() fully assigns the struct before the auto-property setter runs.
        /// </summary>
        public Key(T value) : this ()
        {
            Value = value;
        }
    }
}
