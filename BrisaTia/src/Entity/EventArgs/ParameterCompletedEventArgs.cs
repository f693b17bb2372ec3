/*
 * Event data carrying one ReturnItem, exposed as a read-write DefaultValue property; it holds no
 * other state.
 */
using System;

namespace BrisaTia.Entity.EventArgs
{
    public class ParameterCompletedEventArgs : System.EventArgs
    {
        private ReturnItem defaultValue;

        public ReturnItem DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
    }

}
