' Stand-in for the Excel primary interop assembly, written from the first commit's callers (the Excel add-in):
' cell ranges and their formats. Declarations only; ExcelStandIn implements them. Variant members are dynamic.
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    ''' <summary>One or more rectangles of cells on a worksheet. Enumerating it yields its single cells.</summary>
    <ComImport, Guid("3E8F0FDB-B185-5F99-84E5-78D34CF2F3D2")>
    Public Interface Range
        Inherits IEnumerable
        ReadOnly Property Application As Application
        ReadOnly Property Worksheet As Worksheet
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
        <Dynamic> Default ReadOnly Property Item(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As <Dynamic> Object
        ReadOnly Property Cells As Range
        ReadOnly Property Rows As Range
        ReadOnly Property Columns As Range
        ReadOnly Property Count As Integer
        ReadOnly Property Row As Integer
        ReadOnly Property Column As Integer
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        ReadOnly Property Offset(Optional RowOffset As Object = Nothing, Optional ColumnOffset As Object = Nothing) As Range
        ReadOnly Property Resize(Optional RowSize As Object = Nothing, Optional ColumnSize As Object = Nothing) As Range
        ReadOnly Property Address(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing,
                                  Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1,
                                  Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
        ReadOnly Property AddressLocal(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing,
                                       Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1,
                                       Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
        <Dynamic> Property Value(Optional RangeValueDataType As Object = Nothing) As <Dynamic> Object
        <Dynamic> Property Value2 As <Dynamic> Object
        <Dynamic> Property Formula As <Dynamic> Object
        <Dynamic> Property FormulaArray As <Dynamic> Object
        <Dynamic> ReadOnly Property HasFormula As <Dynamic> Object
        <Dynamic> Property NumberFormat As <Dynamic> Object
        <Dynamic> Property NumberFormatLocal As <Dynamic> Object
        <Dynamic> Property HorizontalAlignment As <Dynamic> Object
        <Dynamic> Property VerticalAlignment As <Dynamic> Object
        <Dynamic> Property WrapText As <Dynamic> Object
        <Dynamic> Property ColumnWidth As <Dynamic> Object
        ReadOnly Property Font As Font
        ReadOnly Property Interior As Interior
        ReadOnly Property Borders As Borders
        ReadOnly Property FormatConditions As FormatConditions
        ReadOnly Property DirectDependents As Range
        Function SpecialCells(Type As XlCellType, Optional Value As Object = Nothing) As Range
        Function TextToColumns(Optional Destination As Object = Nothing, Optional DataType As XlTextParsingType = XlTextParsingType.xlDelimited,
                               Optional TextQualifier As XlTextQualifier = XlTextQualifier.xlTextQualifierDoubleQuote,
                               Optional ConsecutiveDelimiter As Object = Nothing, Optional Tab As Object = Nothing,
                               Optional Semicolon As Object = Nothing, Optional Comma As Object = Nothing, Optional Space As Object = Nothing,
                               Optional Other As Object = Nothing, Optional OtherChar As Object = Nothing, Optional FieldInfo As Object = Nothing,
                               Optional DecimalSeparator As Object = Nothing, Optional ThousandsSeparator As Object = Nothing,
                               Optional TrailingMinusNumbers As Object = Nothing) As <Dynamic> Object
        Function BorderAround(Optional LineStyle As Object = Nothing, Optional Weight As XlBorderWeight = XlBorderWeight.xlThin,
                              Optional ColorIndex As XlColorIndex = XlColorIndex.xlColorIndexAutomatic, Optional Color As Object = Nothing) As <Dynamic> Object
        Sub Merge(Optional Across As Object = Nothing)
        Function AutoFit() As <Dynamic> Object
        Function [Select]() As <Dynamic> Object
        Function Activate() As <Dynamic> Object
        Function Clear() As <Dynamic> Object
    End Interface

    <ComImport, Guid("D596D598-5285-5AA0-8FC5-45026CFAE4B0")>
    Public Interface Font
        <Dynamic> Property Bold As <Dynamic> Object
        <Dynamic> Property Italic As <Dynamic> Object
        <Dynamic> Property Underline As <Dynamic> Object
        <Dynamic> Property Name As <Dynamic> Object
        <Dynamic> Property Size As <Dynamic> Object
        <Dynamic> Property Color As <Dynamic> Object
        <Dynamic> Property ColorIndex As <Dynamic> Object
    End Interface

    <ComImport, Guid("8233E6F3-3536-5685-88CD-853958F48AC5")>
    Public Interface Interior
        <Dynamic> Property Color As <Dynamic> Object
        <Dynamic> Property ColorIndex As <Dynamic> Object
    End Interface

    ''' <summary>The borders of a range, set all at once.</summary>
    <ComImport, Guid("9848D4C3-D2AD-5B2E-9133-2E9CAA9324E6")>
    Public Interface Borders
        <Dynamic> Property LineStyle As <Dynamic> Object
        <Dynamic> Property Weight As <Dynamic> Object
        <Dynamic> Property Color As <Dynamic> Object
        <Dynamic> Property ColorIndex As <Dynamic> Object
    End Interface

    ''' <summary>One border line (of a chart element).</summary>
    <ComImport, Guid("9142CA2D-B4B6-5806-BE16-902457D6648A")>
    Public Interface Border
        <Dynamic> Property Weight As <Dynamic> Object
        <Dynamic> Property Color As <Dynamic> Object
        <Dynamic> Property ColorIndex As <Dynamic> Object
    End Interface

    ''' <summary>A range's conditional formats. The callers reach Add late-bound (Type.InvokeMember) with three arguments.</summary>
    <ComImport, Guid("5DE5AEAE-90C0-5B3E-A4C9-EC830416B209")>
    Public Interface FormatConditions
        Function Add(Type As XlFormatConditionType, Optional [Operator] As Object = Nothing, Optional Formula1 As Object = Nothing) As FormatCondition
    End Interface

    ''' <summary>A conditional format: when its condition holds for a cell, its Font applies.</summary>
    <ComImport, Guid("406CC996-1088-5ED1-8E43-D1CA408006C0")>
    Public Interface FormatCondition
        ReadOnly Property Font As Font
    End Interface

End Namespace
