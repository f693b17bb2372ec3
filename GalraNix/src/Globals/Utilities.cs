/*
 * Caches the app service, looked up once when the class is first used.
 */
using CyriTo;

namespace GalraNix.Globals
{
    public static class Utilities
    {
        public static IApp app = CyriTo.ServiceHelper.GetService<IApp>();
    }
}
