/*
 * Event data carrying the Security being reported; the constructor stores it, and the setter
 * allows later replacement.
 */
using System;

namespace LanraVel
{
    public class SecurityChangedArgs : EventArgs
    {
        public SecurityChangedArgs(Security security)
        {
            _security = security;
        }

        private Security _security;

        public Security Security
        {
            get { return _security; }
            set { _security = value; }
        }
    }
}
