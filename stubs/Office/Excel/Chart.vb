' Stand-in for the Excel primary interop assembly, written from the first commit's callers (the add-in's quote
' chart): embedded charts on a worksheet, their series, axes and areas. Declarations only; ExcelStandIn implements them.
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    <ComImport, Guid("BD21FED4-150D-53E3-9E7B-48BCD7EC3F53")>
    Public Interface ChartObjects
        Function Add(Left As Double, Top As Double, Width As Double, Height As Double) As ChartObject
    End Interface

    <ComImport, Guid("0C7975A2-4A94-5C68-AE80-038391D8DADA")>
    Public Interface ChartObject
        ReadOnly Property Chart As Chart
    End Interface

    <ComImport, Guid("A7E39B2B-98A5-59A3-BC63-B6856AFDA058")>
    Public Interface _Chart
        Property ChartType As XlChartType
        Sub SetSourceData(Source As Range, Optional PlotBy As Object = Nothing)
        Function SeriesCollection(Optional Index As Object = Nothing) As <Dynamic> Object
        Function Axes(Optional Type As Object = Nothing, Optional AxisGroup As XlAxisGroup = XlAxisGroup.xlPrimary) As <Dynamic> Object
        Function ChartGroups(Optional Index As Object = Nothing) As <Dynamic> Object
        <Dynamic> Property HasAxis(Optional Index1 As Object = Nothing, Optional Index2 As Object = Nothing) As <Dynamic> Object
        ReadOnly Property Legend As Legend
        ReadOnly Property PlotArea As PlotArea
        ReadOnly Property ChartArea As ChartArea
    End Interface

    <ComImport, Guid("613D5583-3658-5D1D-8F99-4B655ADFC98B")>
    Public Interface Chart
        Inherits _Chart
    End Interface

    ''' <summary>One plotted column (or row) of a chart's source data.</summary>
    <ComImport, Guid("2802CFC2-7FF3-5401-AA6B-17494913317B")>
    Public Interface Series
        Property Name As String
        Property ChartType As XlChartType
        Property AxisGroup As XlAxisGroup
        ReadOnly Property Border As Border
        ReadOnly Property Interior As Interior
        ReadOnly Property Format As ChartFormat
        Property MarkerBackgroundColor As Integer
        Property MarkerForegroundColor As Integer
        Function Delete() As <Dynamic> Object
    End Interface

    <ComImport, Guid("0959643B-1E3E-54F2-BAB0-B1631945DB9B")>
    Public Interface ChartFormat
        ReadOnly Property Line As Global.Microsoft.Office.Core.LineFormat
    End Interface

    <ComImport, Guid("CE000D40-79C1-55C6-8EFC-C2D3A48F7881")>
    Public Interface Axis
        Property CategoryType As XlCategoryType
        Property ScaleType As XlScaleType
        Property MajorTickMark As XlTickMark
        Property HasMajorGridlines As Boolean
        Property Crosses As XlAxisCrosses
        Property CrossesAt As Double
        ReadOnly Property TickLabels As TickLabels
        ReadOnly Property Border As Border
    End Interface

    <ComImport, Guid("092627B2-978D-5D34-AF20-EA3DA78B486E")>
    Public Interface TickLabels
        <Dynamic> Property NumberFormat As <Dynamic> Object
        Property Orientation As XlTickLabelOrientation
        Property Alignment As Integer
    End Interface

    <ComImport, Guid("97F4802B-36D6-56FA-9131-03280AAD76E5")>
    Public Interface ChartGroup
        ReadOnly Property UpBars As UpBars
        ReadOnly Property DownBars As DownBars
    End Interface

    <ComImport, Guid("F7573BBF-D3C9-5A75-90BD-FA570A229E4E")>
    Public Interface UpBars
        ReadOnly Property Border As Border
        ReadOnly Property Interior As Interior
    End Interface

    <ComImport, Guid("BF75DB49-AE5B-59CD-859D-8184427BFA30")>
    Public Interface DownBars
        ReadOnly Property Border As Border
        ReadOnly Property Interior As Interior
    End Interface

    <ComImport, Guid("97E29296-30BB-5E1E-A139-ED52668B73C3")>
    Public Interface Legend
        Property Position As XlLegendPosition
        Function Delete() As <Dynamic> Object
    End Interface

    <ComImport, Guid("4E5484B6-3916-5B1E-8707-76B778E1A057")>
    Public Interface PlotArea
        ReadOnly Property Fill As ChartFillFormat
        ReadOnly Property Border As Border
    End Interface

    <ComImport, Guid("47E7A692-329E-581F-B3DA-5CD3FB226908")>
    Public Interface ChartArea
        ReadOnly Property Font As Font
    End Interface

    <ComImport, Guid("3FC33927-9AB4-5138-A426-C7EC42DDF9E6")>
    Public Interface ChartFillFormat
        ReadOnly Property ForeColor As ChartColorFormat
        ReadOnly Property BackColor As ChartColorFormat
    End Interface

    <ComImport, Guid("2AB47C13-1282-510B-A1DD-35AE7360E934")>
    Public Interface ChartColorFormat
        Property SchemeColor As Integer
    End Interface

End Namespace
