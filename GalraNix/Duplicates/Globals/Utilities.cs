/*
 * Holds one shared IApp instance, fetched from ServiceHelper when the class initializes.
 */
using CyriTo;
using Microsoft.Win32;
using GalraNix.Const;

namespace GalraNix.Globals
{
    public static class Utilities
    {
         public static IApp app = ServiceHelper.GetService<IApp>();
    }
}
