/*
 * Defines an exception that carries a name, builds its message from that name, and places the name
 * in front of the message when it is read.
 */
using System;

namespace LanraVel
{
    public class EMExpception : Exception
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public EMExpception() : base()
        { }
        public EMExpception(string name) : base(string.Format("EM发生基本异常，异常名字是{0}", name))
        {
            Name = name;
        }
        public EMExpception(string name,Exception inner):base(string.Format("EM发生基本异常，异常名字是{0}",name),inner)
        {
            Name = name;
        }
        public override string Message
        {
            get
            {
                // A null Name, as left by the parameterless constructor, adds nothing. For name
                // "disk", the result is "disk" followed by the base text, which already ends with
                // "disk".
                return Name+base.Message;
            }
        }

    }
}
