/*
 * Keeps the logged-in user in one static field shared across the process. IsLogin is true while
 * CurrentUser is non-null, and ClearUser or assigning null logs out.
 */
namespace GaldaLix.Security
{
    using GalraNix.Entity;

    public class Authentication
    {
        private static OfficeUserInfo currentUser;

        public static void ClearUser()
        {
            currentUser = null;
        }

        public static OfficeUserInfo CurrentUser
        {
            get
            {
                return currentUser;
            }
            set
            {
                Authentication.currentUser = value;
            }
        }

        public static bool IsLogin
        {
            get
            {
                return (currentUser != null);
            }
        }
    }
}
