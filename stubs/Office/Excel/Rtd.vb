' Stand-in for the Excel primary interop assembly, written from the first commit's callers (the add-in's RTD quote
' server): the real-time data contract between Excel and an RTD server.
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    ''' <summary>Implemented by an RTD server; Excel calls it for =RTD(progId, , topic...) cells.</summary>
    <ComImport, Guid("EC0E6191-DB51-11D3-8F3E-00C04F3651B8")>
    Public Interface IRtdServer
        Function ServerStart(CallbackObject As IRTDUpdateEvent) As Integer
        Function ConnectData(TopicID As Integer, ByRef Strings As Array, ByRef GetNewValues As Boolean) As Object
        Function RefreshData(ByRef TopicCount As Integer) As Array
        Sub DisconnectData(TopicID As Integer)
        Function Heartbeat() As Integer
        Sub ServerTerminate()
    End Interface

    ''' <summary>Handed to the RTD server: it calls UpdateNotify when it has new values, and Excel then calls RefreshData.</summary>
    <ComImport, Guid("A43788C1-D91B-11D3-8F39-00C04F3651B8")>
    Public Interface IRTDUpdateEvent
        Sub UpdateNotify()
    End Interface

End Namespace
