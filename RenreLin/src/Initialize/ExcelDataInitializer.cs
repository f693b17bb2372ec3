/*
 * Tracks one data initialization step through a static state field that Execute and ClearState
 * both update. Execute runs its body when forced or when the state is Uninitialized or Failed,
 * posting a wait message, and otherwise skips; either way it ends Initialized and returns true.
 * Calling ClearState makes the next Execute run the body again.
 */
using GaldaLix.Initialize;
using GalraNix.Globals;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Helper;
using BrisaTia.Entity;

namespace RenreLin.Initialize
{
    /// <summary>
    /// Execute only shows a wait message; a run, like the skip path, reports success.
    /// </summary>
    public class ExcelDataInitializer : InitializerBase
    {
        #region . Private Fields .

        /// <summary>
        /// Static, so every instance shares this state; ClearState on one instance resets it for
        /// all of them.
        /// </summary>
        private static InitializerState _state = InitializerState.Uninitialized;

        #endregion

        #region . Public Properties .

        public override InitializerState State
        {
            get
            {
                return _state;
            }
        }



        #endregion

        #region . Public Methods .

        public override void ClearState()
        {
            _state = InitializerState.Uninitialized;
        }

        public override bool Execute(bool isForce)
        {
            bool success = false;

            // Forced runs and retries after a failure take this path, while an Initialized or
            // Initializing state goes to the skip branch.
            if (isForce || State == InitializerState.Uninitialized ||  
                State == InitializerState.Failed)
            {
                _state = InitializerState.Initializing;

                #region . Bind Events .
                this.ChangeWait(GalraNix.Const.Messages.InitDataFromIDataQuery);
                #endregion
                success = true;
            }
            else
            {
                success = true;
            }

            _state = success ? InitializerState.Initialized : InitializerState.Failed;
            return success;
        }

        #endregion

        #region . Private Methods .

        /// <summary>
        /// Forwards a message to the wait handler if one is attached; a null handler drops the
        /// message.
        /// </summary>
        private void app_Message(object sender, string message)
        {
            if (_waitMessageHandler != null)
            {
                _waitMessageHandler(message);
            }
        }
        #endregion
    }
}
