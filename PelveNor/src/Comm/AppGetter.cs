/*
 * Holds one shared instance for the process that carries the platform IApp object. AppComponent
 * stays null until some caller assigns it.
 */
using CyriTo;

namespace PelveNor.Comm
{
    public class AppGetter
    {
        private	AppGetter(){}

        /// <summary>
        /// volatile makes sure other threads see the instance only after it is fully constructed.
        /// </summary>
        private static volatile AppGetter _instance	=	null;
        private static readonly object	Lockhelper	=	new	object();

        public static AppGetter Instance
        {
            get
            {
                // Checking before the lock skips locking once the instance exists. The second
                // check inside stops two threads from both creating one.
                if (_instance == null)
                {
                    lock (Lockhelper)
                    {
                        if (_instance == null)
                        {
                            _instance = new AppGetter();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 框架支撑平台对象
        /// </summary>
        private IApp _appComponent	= null;

        /// <summary>
        /// 框架支撑平台对象
        /// </summary>
        public IApp AppComponent
        {
            get { return this._appComponent; }
            set { this._appComponent = value; }
        }
    }
}
