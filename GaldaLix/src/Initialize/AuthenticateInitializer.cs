/*
 * Tracks whether the login check has passed. Execute does nothing unless CastleInitializer
 * succeeds. It then reads the login status when forced, or when the state is Uninitialized or
 * Failed, and records Initialized or Failed. Because _state is static, every instance shares one
 * state, and ClearState resets it for all of them.
 */
using System;
using GalraNix.Globals;
using GaldaLix.OfficeInstance;
using GalraNix.Helper;
using GaldaLix.Security;

namespace GaldaLix.Initialize
{
  public class AuthenticateInitializer : InitializerBase
  {
		private static InitializerState _state = InitializerState.Uninitialized;
		public override InitializerState State
    {
      get { return _state; }
    }

    public override void ClearState()
    {
      _state = InitializerState.Uninitialized;
    }

    /// <summary>
    /// 初始化执行方法
    /// </summary>
    public override bool Execute(bool isForce)
    {
			bool result = false;
			// When CastleInitializer fails, this returns false and leaves _state unchanged.
			if (BLLOfficeInstance.CastleInitializer.Execute())
			{
				if (isForce || this.State == InitializerState.Uninitialized || this.State == InitializerState.Failed)
				{
					_state = InitializerState.Initializing;
					try
					{
						result = Authentication.IsLogin;
					}
					catch (Exception ex)
					{
						LogHelper.Error(ex);
						result = false;
						// The state is set to Failed before this throw, so later non-forced calls
						// recheck the login.
						_state = InitializerState.Failed;
						// The caller receives a plain Exception that carries only the original's
						// text.
						throw new Exception(ex.ToString());
					}
				}
				else
				{
					// Any other state, Initializing included, counts as success without checking
					// the login again.
					result = true;
				}
				_state = result ? InitializerState.Initialized : InitializerState.Failed;
			}
      return result;
    }
  }
}
