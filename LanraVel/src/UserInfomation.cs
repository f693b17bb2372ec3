/*
 * Serializable holder for a single user name string, which is null until set.
 */
using System;

namespace LanraVel
{
    [Serializable()]
    public class UserInfomation
    {
       private string userName;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
    }
}
