/*
 * Busy-wait lock: Enter loops until it atomically swaps the flag from 0 to 1; Leave resets it to
 * 0.
 */
using System.Threading;

namespace GalraNix.Helper
{
    public class SpinLock
    {
        private int state = 0;

        public void Enter()
        {
            do { }
            while (Interlocked.Exchange(ref state, 1) == 1);
        }

        public void Leave()
        {
            Interlocked.Exchange(ref state, 0);
        }
    }
}
