/*
 * Holds a server name and a method name together with two integer values, Begin and Sec, and has
 * no behavior of its own; each property only reads or writes its backing field.
 */
using System.Management;
using System.Windows.Forms;
using DraviNix;
using LanraVel;

namespace DraviNix
{
    public class TaskScheduler
    {
        private string serverName;
        private string methodName;

        private int begin;
        private int sec;

        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }

        public int Begin
        {
            get { return begin; }
            set { begin = value; }
        }

        public int Sec
        {
            get { return sec; }
            set { sec = value; }
        }
    } 
}
