// Stand-in for the Office add-in contract (assembly Extensibility), written from the first commit's callers:
// the add-in's Connect class implements IDTExtensibility2, and the host that loads it calls these members.
using System;
using System.Runtime.InteropServices;

namespace Extensibility
{
    /// <summary>How the host connected the add-in (passed to OnConnection).</summary>
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup = 0,
        ext_cm_Startup = 1
    }

    /// <summary>Why the host disconnects the add-in (passed to OnDisconnection).</summary>
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed = 1
    }

    /// <summary>The five calls a COM add-in host makes on the add-in object.</summary>
    [ComImport, Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}
