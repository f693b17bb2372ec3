' Stand-in for the Excel primary interop assembly, written from the first commit's callers (the Excel add-in):
' workbooks and worksheets. Declarations only; ExcelStandIn implements them.
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    <ComImport, Guid("B0A90965-A38B-55E5-89CD-5A3C016E795D")>
    Public Interface _Workbook
        ReadOnly Property Application As Application
        ReadOnly Property Name As String
        ReadOnly Property FileFormat As XlFileFormat
        ReadOnly Property Worksheets As Sheets
        ReadOnly Property Sheets As Sheets
        <Dynamic> ReadOnly Property ActiveSheet As <Dynamic> Object
        <Dynamic> ReadOnly Property CustomDocumentProperties As <Dynamic> Object
        Sub Activate()
        Function LinkSources(Optional Type As Object = Nothing) As <Dynamic> Object
        Sub ChangeLink(Name As String, NewName As String, Optional Type As XlLinkType = XlLinkType.xlLinkTypeExcelLinks)
        Sub SaveCopyAs(Optional Filename As Object = Nothing)
        Sub Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing, Optional RouteWorkbook As Object = Nothing)
    End Interface

    <ComImport, Guid("5105CDAD-1A1E-5C97-B823-0F47044683C5")>
    Public Interface Workbook
        Inherits _Workbook
    End Interface

    ''' <summary>A workbook's sheets, 1-based; Item and Add hand out Worksheet objects typed Variant, as Excel does.</summary>
    <ComImport, Guid("CC5BC6C3-A3AB-5F21-B191-8EF65114B9B1")>
    Public Interface Sheets
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        <Dynamic> Default ReadOnly Property Item(Index As Object) As <Dynamic> Object
        Function Add(Optional Before As Object = Nothing, Optional After As Object = Nothing, Optional Count As Object = Nothing,
                     Optional Type As Object = Nothing) As <Dynamic> Object
    End Interface

    <ComImport, Guid("E59C4F27-0365-55E6-921A-89BD2B882B6C")>
    Public Interface _Worksheet
        ReadOnly Property Application As Application
        Property Name As String
        ReadOnly Property Index As Integer
        Property Visible As XlSheetVisibility
        ReadOnly Property Cells As Range
        ReadOnly Property UsedRange As Range
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        Property EnableCalculation As Boolean
        ReadOnly Property CustomProperties As CustomProperties
        Function ChartObjects(Optional Index As Object = Nothing) As <Dynamic> Object
        Sub Activate()
        Sub Delete()
        Sub ClearArrows()
    End Interface

    <ComImport, Guid("ECBB3CC6-9894-594F-8E3F-2E71040F4060")>
    Public Interface Worksheet
        Inherits _Worksheet
    End Interface

    <ComImport, Guid("1BCAA055-04C9-52C5-B315-ED449E5630C4")>
    Public Interface CustomProperties
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As CustomProperty
        Function Add(Name As String, Value As Object) As CustomProperty
    End Interface

    <ComImport, Guid("23ACD37F-8D7F-5C2E-9AD0-627947AB314F")>
    Public Interface CustomProperty
        ReadOnly Property Name As String
        Sub Delete()
    End Interface

End Namespace
