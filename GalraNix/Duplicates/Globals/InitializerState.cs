/*
 * Four initializer states; Initialized is 0, so default values read Initialized.
 */
namespace GalraNix.Globals
{
    public enum InitializerState
    {
        Initialized,
        Initializing,       
        Uninitialized,
        Failed
    }
}
