/*
 * Carries one StrReturnItem default value as event data, readable and replaceable through
 * DefaultValue.
 */
using System;
using LordeRex.Entity;
using LanraVel;

namespace LordeRex.Entity.EventArgs
{
    public class ParameterCompletedEventArgs : System.EventArgs
    {
        private StrReturnItem defaultValue;

        public StrReturnItem DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
    }
}
