/*
 * An initializer whose state lives in a static field shared by every instance. Nothing here sets
 * that field to anything but Uninitialized, so State always reports Uninitialized.
 */
using GaldaLix.Initialize;
using GalraNix.Globals;

namespace RenreLin.Initialize
{
    public class CastleInitializer : InitializerBase
    {
        private static InitializerState _state = InitializerState.Uninitialized;

        #region ICacheInitializer Interface

        public override InitializerState State
        {
            get { return _state; }
        }

        public override void ClearState()
        {
            _state = InitializerState.Uninitialized;
        }

        /// <summary>
        /// Does no work, ignores isForce, and reports success.
        /// </summary>
        public override bool Execute(bool isForce)
        {
            return true;
        }
        #endregion


    }
}
