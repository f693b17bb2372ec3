/*
 * Describes an information panel's layout as a tree of plain settable objects. A chart entry
 * carries a name, a height, row and column indexes, a location and a splitter flag.
 * InfoPanelLayoutTabs is itself such an entry and holds a list of tabs, and each
 * InfoPanelLayoutTab holds further chart entries, so tab groups can nest inside tabs.
 * InfoPanelChart, separately, is a named list of rows, each row holding columns plus line and
 * margin settings. Constructors create empty lists and set defaults, and no values are validated.
 */
namespace LorreNor
{
	public class InfoPanelLayoutChart
	{
		private string _name;
		private float _height;
		private int _colIndex;
		private int _rowIndex;
		private InfoPanelLayoutChartLocation _location;
		private bool _isSpliter;
		/*
		 *		Constructors
		 */
		public InfoPanelLayoutChart()
		{
			// Defaults are the Normal location and no splitter; name, height and indexes keep
			// their type defaults.
			Location = InfoPanelLayoutChartLocation.Normal;
			IsSplitter = false;
		}
		/*
		 *		Properties
		 */
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public float Height
		{
			get { return _height; }
			set { _height = value; }
		}

		public int ColIndex
		{
			get { return _colIndex; }
			set { _colIndex = value; }
		}

		public int RowIndex
		{
			get { return _rowIndex; }
			set { _rowIndex = value; }
		}

		public InfoPanelLayoutChartLocation Location
		{
			get { return _location; }
			set { _location = value; }
		}

		public bool IsSplitter
		{
			get { return _isSpliter; }
			set { _isSpliter = value; }
		}
	}

	/// <summary>
	/// Derives from InfoPanelLayoutChart, so it can sit in a tab's TabCharts list alongside
	/// ordinary charts.
	/// </summary>
	public class InfoPanelLayoutTabs : InfoPanelLayoutChart
	{
		private System.Collections.Generic.List<InfoPanelLayoutTab> _tabs;
		/*
		 *		Constructors
		 */
		public InfoPanelLayoutTabs()
		{
			Tabs = new System.Collections.Generic.List<InfoPanelLayoutTab>();
		}
		/*
		 *		Properties
		 */
		public System.Collections.Generic.List<InfoPanelLayoutTab> Tabs
		{
			get { return _tabs; }
			set { _tabs = value; }
		}
	}

	public class InfoPanelLayoutTab
	{
		private string _name;
		private bool _isVline;
		private System.Collections.Generic.List<InfoPanelLayoutChart> _tabCharts;
		/*
		 *		Constructors
		 */
		public InfoPanelLayoutTab()
		{
			TabCharts = new System.Collections.Generic.List<InfoPanelLayoutChart>();
			VLine = false;
		}
		/*
		 *		Properties
		 */
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public bool VLine
		{
			get { return _isVline; }
			set { _isVline = value; }
		}

		/// <summary>
		/// The setter replaces the whole list, null included; the constructor's empty list is only
		/// the starting value.
		/// </summary>
		public System.Collections.Generic.List<InfoPanelLayoutChart> TabCharts
		{
			get { return _tabCharts; }
			set { _tabCharts = value; }
		}
	}

	public class InfoPanelChart
	{
		private string _name;
		private System.Collections.Generic.List<InfoPanelChartRow> _rows;
		/*
		 *		Constructors
		 */
		public InfoPanelChart()
		{
			Rows = new System.Collections.Generic.List<InfoPanelChartRow>();
		}
		/*
		 *		Properties
		 */
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public System.Collections.Generic.List<InfoPanelChartRow> Rows
		{
			get { return _rows; }
			set { _rows = value; }
		}
	}

	public class InfoPanelChartRow
	{
		private bool _repeat;
		private bool _topLine;
		private bool _bottomLine;
		private int _marginTop;
		private int _marginBottom;
		private LineColor _lineColor;
		private System.Collections.Generic.IList<InfoPanelChartColum> _colums;
		/*
		 *		Constructors
		 */
		public InfoPanelChartRow()
		{
			// Rows start with no columns, no top or bottom line and the Lite line color; margins
			// stay 0.
			Colums = new System.Collections.Generic.List<InfoPanelChartColum>();
			Repeat = false;
			TopLine = false;
			BottomLine = false;
			LineColor = LineColor.Lite;
		}
		/*
		 *		Properties
		 */
		public bool Repeat
		{
			get { return _repeat; }
			set { _repeat = value; }
		}

		public bool TopLine
		{
			get { return _topLine; }
			set { _topLine = value; }
		}

		public bool BottomLine
		{
			get { return _bottomLine; }
			set { _bottomLine = value; }
		}

		public int MarginTop
		{
			get { return _marginTop; }
			set { _marginTop = value; }
		}

		public int MarginBottom
		{
			get { return _marginBottom; }
			set { _marginBottom = value; }
		}

		public LineColor LineColor
		{
			get { return _lineColor; }
			set { _lineColor = value; }
		}

		/// <summary>
		/// Typed as IList so any list implementation can be assigned, though the constructor
		/// supplies a List.
		/// </summary>
		public System.Collections.Generic.IList<InfoPanelChartColum> Colums
		{
			get { return _colums; }
			set { _colums = value; }
		}
	}
}
