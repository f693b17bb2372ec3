/*
 * Login outcomes with fixed values: success 0, failure 1, cancel 2.
 */
namespace GalraNix.Enumerate
{
    public enum LoginStatus
    {
        LoginSuccess = 0,
        LoginFailed = 1,
        Cancel = 2,
    }
}
