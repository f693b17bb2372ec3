' Stand-in for the Excel primary interop assembly, written from the first commit's callers: the Xl* enumerations
' they name, with Excel's values (XlFileFormat: those the stand-in derives from a file's extension).
Namespace Microsoft.Office.Interop.Excel

    Public Enum XlReferenceStyle
        xlA1 = 1
        xlR1C1 = -4150
    End Enum

    Public Enum XlCalculation
        xlCalculationAutomatic = -4105
        xlCalculationManual = -4135
    End Enum

    Public Enum XlChartType
        xlLine = 4
        xlColumnClustered = 51
        xlStockHLC = 88
        xlStockOHLC = 89
        xlStockVHLC = 90
        xlStockVOHLC = 91
    End Enum

    Public Enum XlAxisType
        xlCategory = 1
        xlValue = 2
    End Enum

    Public Enum XlAxisGroup
        xlPrimary = 1
        xlSecondary = 2
    End Enum

    Public Enum XlTickMark
        xlTickMarkInside = 2
    End Enum

    Public Enum XlHAlign
        xlHAlignGeneral = 1
        xlHAlignCenter = -4108
        xlHAlignLeft = -4131
        xlHAlignRight = -4152
    End Enum

    Public Enum XlVAlign
        xlVAlignCenter = -4108
    End Enum

    Public Enum XlLineStyle
        xlContinuous = 1
        xlLineStyleNone = -4142
    End Enum

    Public Enum XlBorderWeight
        xlHairline = 1
        xlThin = 2
    End Enum

    Public Enum XlColorIndex
        xlColorIndexAutomatic = -4105
        xlColorIndexNone = -4142
    End Enum

    Public Enum XlFormatConditionType
        xlCellValue = 1
        xlExpression = 2
    End Enum

    Public Enum XlFormatConditionOperator
        xlEqual = 3
        xlGreater = 5
        xlLess = 6
    End Enum

    Public Enum XlLinkType
        xlLinkTypeExcelLinks = 1
    End Enum

    Public Enum XlCellType
        xlCellTypeFormulas = -4123
    End Enum

    Public Enum XlRowCol
        xlRows = 1
        xlColumns = 2
    End Enum

    Public Enum XlScaleType
        xlScaleLinear = -4132
        xlScaleLogarithmic = -4133
    End Enum

    Public Enum XlTextParsingType
        xlDelimited = 1
    End Enum

    Public Enum XlTextQualifier
        xlTextQualifierDoubleQuote = 1
    End Enum

    Public Enum XlTickLabelOrientation
        xlTickLabelOrientationUpward = -4171
    End Enum

    Public Enum XlLegendPosition
        xlLegendPositionBottom = -4107
    End Enum

    Public Enum XlAxisCrosses
        xlAxisCrossesMinimum = 4
    End Enum

    Public Enum XlCategoryType
        xlCategoryScale = 2
    End Enum

    Public Enum XlWindowState
        xlMaximized = -4137
        xlNormal = -4143
    End Enum

    Public Enum XlSheetVisibility
        xlSheetVisible = -1
        xlSheetVeryHidden = 2
    End Enum

    ''' <summary>A workbook's file format; Excel derives it from the file it was opened from.</summary>
    Public Enum XlFileFormat
        xlAddIn = 18
        xlOpenXMLWorkbook = 51
        xlOpenXMLWorkbookMacroEnabled = 52
        xlOpenXMLAddIn = 55
        xlExcel8 = 56
    End Enum

End Namespace
