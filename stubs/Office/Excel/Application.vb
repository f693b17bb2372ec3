' Stand-in for the Excel primary interop assembly, written from the first commit's callers (the Excel add-in):
' the application, its workbooks, add-ins and windows. Declarations only; ExcelStandIn implements them.
' Members typed Variant in Excel are declared dynamic for C# callers (<Dynamic>), as the callers were built with
' embedded interop types.
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    <ComImport, Guid("0E5D063E-67E3-53F9-B3CC-0B3FBE40A608")>
    Public Interface _Application
        ReadOnly Property Version As String
        ReadOnly Property Hwnd As Integer
        Property Visible As Boolean
        Property Left As Double
        Property Top As Double
        Property Width As Double
        Property Height As Double
        Property WindowState As XlWindowState
        ReadOnly Property Workbooks As Workbooks
        ReadOnly Property ActiveWorkbook As Workbook
        ReadOnly Property ActiveCell As Range
        ReadOnly Property ActiveWindow As Window
        <Dynamic> ReadOnly Property Selection As <Dynamic> Object
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        Function Union(Arg1 As Range, Arg2 As Range,
                       Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing,
                       Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing,
                       Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing,
                       Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing,
                       Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing,
                       Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing,
                       Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing,
                       Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing,
                       Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing,
                       Optional Arg30 As Object = Nothing) As Range
        Function InputBox(Prompt As String, Optional Title As Object = Nothing, Optional [Default] As Object = Nothing,
                          Optional Left As Object = Nothing, Optional Top As Object = Nothing, Optional HelpFile As Object = Nothing,
                          Optional HelpContextID As Object = Nothing, Optional Type As Object = Nothing) As <Dynamic> Object
        Function ConvertFormula(Formula As Object, FromReferenceStyle As XlReferenceStyle, Optional ToReferenceStyle As Object = Nothing,
                                Optional ToAbsolute As Object = Nothing, Optional RelativeTo As Object = Nothing) As <Dynamic> Object
        ''' <summary>Runs a macro of a loaded add-in by name (the callers reach it late-bound, Type.InvokeMember).</summary>
        Function Run(Macro As Object, ParamArray Args As Object()) As <Dynamic> Object
        Property ScreenUpdating As Boolean
        Property DisplayAlerts As Boolean
        Property EnableEvents As Boolean
        Property EnableAutoComplete As Boolean
        Property Calculation As XlCalculation
        ReadOnly Property MultiThreadedCalculation As MultiThreadedCalculation
        ReadOnly Property RTD As RTD
        <Dynamic> Property StatusBar As <Dynamic> Object
        ReadOnly Property CommandBars As Global.Microsoft.Office.Core.CommandBars
        ReadOnly Property FileDialog(fileDialogType As Global.Microsoft.Office.Core.MsoFileDialogType) As Global.Microsoft.Office.Core.FileDialog
        ReadOnly Property AddIns As AddIns
        Sub Quit()
    End Interface

    ''' <summary>The running Excel (an interface, as the interop assembly declares it; ApplicationClass is the object).</summary>
    <ComImport, Guid("F264842B-8587-5EEE-AFAC-BA80B80D8978")>
    Public Interface Application
        Inherits _Application
    End Interface

    <ComImport, Guid("16E6843D-FE39-510A-BF55-57224EB92E68")>
    Public Interface Workbooks
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Add(Optional Template As Object = Nothing) As Workbook
        Function Open(Filename As String, Optional UpdateLinks As Object = Nothing, Optional [ReadOnly] As Object = Nothing,
                      Optional Format As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing,
                      Optional IgnoreReadOnlyRecommended As Object = Nothing, Optional Origin As Object = Nothing,
                      Optional Delimiter As Object = Nothing, Optional Editable As Object = Nothing, Optional Notify As Object = Nothing,
                      Optional Converter As Object = Nothing, Optional AddToMru As Object = Nothing, Optional Local As Object = Nothing,
                      Optional CorruptLoad As Object = Nothing) As Workbook
    End Interface

    <ComImport, Guid("3560A884-429F-5772-AD67-E44DF1DA34E4")>
    Public Interface AddIns
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As AddIn
        Function Add(Filename As String, Optional CopyFile As Object = Nothing) As AddIn
    End Interface

    ''' <summary>An add-in file known to Excel (an .xla); Installed loads or unloads it.</summary>
    <ComImport, Guid("D0E82AB1-684A-5780-B860-9AD7B3BB76C7")>
    Public Interface AddIn
        ReadOnly Property Name As String
        Property Installed As Boolean
    End Interface

    <ComImport, Guid("E393CC1C-4BDE-5B2E-91B3-A2EB2B159DF4")>
    Public Interface Window
        <Dynamic> Property Caption As <Dynamic> Object
        Property FreezePanes As Boolean
    End Interface

    <ComImport, Guid("1B5D94A0-58ED-50B3-A278-6850E42F8EF3")>
    Public Interface MultiThreadedCalculation
        Property ThreadCount As Integer
    End Interface

    <ComImport, Guid("B7D4A0C5-E0A6-54A4-A14A-64AA76FC69F1")>
    Public Interface RTD
        Property ThrottleInterval As Integer
    End Interface

End Namespace
