/*
 * Initializer that does no work: Execute always returns true and never assigns the static state,
 * which only ClearState sets, so State always reports Initial.
 */
using GaldaLix.Initialize;
using GalraNix.Globals;

namespace RenreLin.Initialize
{
    public class CastleInitializer : InitializerBase
    {
        #region . Private Fields .

        private static InitializerState _state = InitializerState.Initial;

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
            _state = InitializerState.Initial;
        }

        public override bool Execute(bool isForce)
        {
            return true;
        }

        #endregion
    }
}
