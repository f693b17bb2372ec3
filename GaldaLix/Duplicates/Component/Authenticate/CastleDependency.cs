/*
 * Raises the CastleLoaded event once the shared castle initializer on BLLOfficeInstance reports
 * the Initialzied state. RunCheck picks one of three paths: raise at once if already initialized,
 * block and poll for up to 120 seconds, or subscribe to the initializer's own event and start it.
 */
namespace GaldaLix.Component.Authenticate
{
    using GaldaLix.Initialize;
    using GaldaLix.OfficeInstance;
    using GalraNix.Entity;
    using GalraNix.Globals;
    using System;
    using System.ComponentModel;

    public class CastleDependency : Singleton<CastleDependency>
    {
        protected CastleLoadedEventHandler _castleLoadedEventHandler;

        public delegate void CastleLoadedEventHandler(object sender, EventArgs e);

        [Category("Custom events")]
        public event CastleLoadedEventHandler CastleLoaded
        {
            add
            {
                // Removing before adding means a handler added twice is still invoked only once
                // per raise.
                this._castleLoadedEventHandler -= value;
                this._castleLoadedEventHandler += value;
            }
            remove
            {
                this._castleLoadedEventHandler -= value;
            }
        }

        public void RunCheck()
        {
            this.RunCheck(false);
        }

        public void RunCheck(bool isAsync)
        {
            InitializerState state = BLLOfficeInstance.CastleInitializer.State;
            if (state == InitializerState.Initialzied)
            {
                this.CastleInitializer_Initialzied(null, new EventArgs());
            }
            else if (!isAsync)
            {
                // The deadline is 120 seconds from now. If the initializer is still not ready by
                // then, the method returns without raising CastleLoaded.
                DateTime now = DateTime.Now;
                now = now.AddSeconds(120.0);
                while (BLLOfficeInstance.CastleInitializer.State != InitializerState.Initialzied)
                {
                    if (DateTime.Now > now)
                    {
                        return;
                    }
                    // This blocks the calling thread, checking the state once a second.
                    System.Threading.Thread.Sleep(1000);
                }
                this.CastleInitializer_Initialzied(null, new EventArgs());
            }
            else
            {
                // The handler is attached before Execute so that the completion notification
                // reaches this class.
                BLLOfficeInstance.CastleInitializer.Initialzied += new InitializerBase.InitializedHandler(this.CastleInitializer_Initialzied);
                BLLOfficeInstance.CastleInitializer.Execute();
            }
        }

        private void CastleInitializer_Initialzied(object sender, EventArgs e)
        {
            // With no subscribers, raising the event does nothing. The sender is null when raised
            // from RunCheck directly.
            if (this._castleLoadedEventHandler != null)
            {
                this._castleLoadedEventHandler(sender, e);
            }
        }
    }
}
