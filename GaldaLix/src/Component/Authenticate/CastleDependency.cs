/*
 * Runs an authentication check that waits for the castle initializer and then raises CastleLoaded.
 * RunCheck fires at once if the initializer is already done. Otherwise it either polls on the
 * calling thread or hooks the initializer's completion event and starts it. Subscribers live in
 * one delegate on the singleton instance.
 */
using System;
using GaldaLix;
using GaldaLix.Initialize;
using GaldaLix.Component;
using GaldaLix.OfficeInstance;

namespace GaldaLix.Component.Authenticate
{
    public class CastleDependency : GalraNix.Entity.Singleton<CastleDependency>
    {
        public delegate void CastleLoadedEventHandler(object sender, EventArgs e);
        protected CastleLoadedEventHandler _castleLoadedEventHandler = null;

        /// <summary>
        /// 验权调用
        /// </summary>
        public void RunCheck()
        {
            // Defaults to the synchronous path, which can block the caller while waiting.
            RunCheck(false);
        }

        public void RunCheck(bool isAsync)
        {
            if (BLLOfficeInstance.CastleInitializer.State == GalraNix.Globals.InitializerState.Initialized)
            {
                CastleInitializer_Initialzied(null, new EventArgs());
            }
            else
            {
                if (!isAsync)
                {
                    // Polls once a second for up to 120 seconds. On timeout it returns without
                    // raising CastleLoaded, so subscribers get no call.
                    DateTime dt = DateTime.Now.AddSeconds(120);
                    while (BLLOfficeInstance.CastleInitializer.State != GalraNix.Globals.InitializerState.Initialized)
                    {
                        if (DateTime.Now > dt) return;
                        System.Threading.Thread.Sleep(1000);
                    }
                    CastleInitializer_Initialzied(null, new EventArgs());
                }
                else
                {
                    // The handler is attached before Execute so that a completion raised during
                    // Execute still reaches it.
                    BLLOfficeInstance.CastleInitializer.Initialzied += new InitializerBase.InitializedHandler(CastleInitializer_Initialzied);
                    BLLOfficeInstance.CastleInitializer.Execute();
                }
            }
        }

        private void CastleInitializer_Initialzied(object sender, EventArgs e)
        {
            if (_castleLoadedEventHandler != null)
            {
                _castleLoadedEventHandler(sender, e);
            }
        }

        /// <summary>
        /// 城堡加载
        /// </summary>
        [System.ComponentModel.Category("Custom events")]
        public event CastleLoadedEventHandler CastleLoaded
        {
            add
            {
                // Removing before adding means that subscribing the same handler again still fires
                // it only once.
                _castleLoadedEventHandler -= value;
                _castleLoadedEventHandler += value;
            }
            remove
            {
                _castleLoadedEventHandler -= value;
            }
        }
    }
}
