namespace LorreNor
{
	/// <summary>
	/// One market's information panel: the charts in 1 or 2 columns, the optional top and bottom
	/// tab slots, and the share of the height the upper half takes (above 1 it counts rows, 1 is
	/// the whole height, below 1 a fraction of it).
	/// </summary>
	public class InfoPanelLayout
	{
		private System.Collections.Generic.List<InfoPanelLayoutChart> _charts = new System.Collections.Generic.List<InfoPanelLayoutChart>();

		public int Columns { get; set; } = 1;

		public float TopHalfHeight { get; set; }

		public InfoPanelLayoutTabs TopTab { get; set; }

		public InfoPanelLayoutTabs BottomTab { get; set; }

		public System.Collections.Generic.List<InfoPanelLayoutChart> Charts
		{
			get { return _charts; }
		}
	}
}
