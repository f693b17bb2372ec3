/*
 * Pairs a user id with an Index string as a [Serializable] object; both start as null and have no
 * checks.
 */
using System;

namespace LanraVel
{
     [Serializable]
   public class Web_News_UserConfig
    {
        private string _UserId;
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }


        private string _Index;
        public string Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

    }
}
