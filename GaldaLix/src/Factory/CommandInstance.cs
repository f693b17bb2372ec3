/*
 * Lazily creates the common and initialize commands through the CommandFactory singleton for the
 * current product and keeps each one in a static field. A command is created on the first get, and
 * every later get returns the stored instance.
 */
using GalraNix.Entity;
using EmOfficeInterface.Command;
using GalraNix.Globals;
using EmOfficeInterface.Initialize;


namespace GaldaLix.Factory
{
    public class CommandInstance
    {
        private static ICommand _CommonCommand;
        /// <summary>
        /// 获取全局设置管理命令
        /// </summary>
        /// <value>The common command.</value>
        public static ICommand CommonCommand
        {
            get
            {
                // CurrentProduct is read only when the command is first created, so a later change
                // of product does not replace it.
                return _CommonCommand ?? (_CommonCommand = Singleton<CommandFactory>.Instance .Create<ICommand>(GlobalsOffice.CurrentProduct, BLLCommandType.Common));
            }
        }

        private static IInitialize _InitializeCommand;
        /// <summary>
        /// 获取初始化命令
        /// </summary>
        /// <value>The initialize command.</value>
        public static IInitialize InitializeCommand
        {
            get
            {
                // Uses the same create-once pattern with the Initialize command type.
                return _InitializeCommand ?? (_InitializeCommand = Singleton<CommandFactory>.Instance.Create<IInitialize>(GlobalsOffice.CurrentProduct, BLLCommandType.Initialize));
            }
        }
    }
}
