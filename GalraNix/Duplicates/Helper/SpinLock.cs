/*
 * A busy-wait lock on one integer: Enter spins until it swaps 0 to 1, and Leave stores 0 without
 * checking which thread holds it.
 */
using System.Threading;

namespace GalraNix.Helper
{
    // Summary:
    //     SpinLock不是可重入锁，只适用于其关键区内的指令只需极少的运行时间但要经常执行，
    //     从而其他线程等待开销较小的场合
    public class SpinLock
    {
        private int state = 0;

        public void Enter()
        {
            while (Interlocked.Exchange(ref state, 1) == 1)
            {
                
            }
        }

        public void Leave()
        {
            Interlocked.Exchange(ref state, 0); 
        }
    }
}
