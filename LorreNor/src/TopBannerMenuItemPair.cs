/*
 * Holds two top-banner menu items as a pair; the constructor creates both, so neither starts null,
 * though either setter can replace them.
 */
namespace LorreNor
{
	public class TopBannerMenuItemPair
	{
		private TopBannerMenuItem _item1;
		private TopBannerMenuItem _item2;

		//
		// Constructors
		//
		public TopBannerMenuItemPair()
		{
			Item1 = new TopBannerMenuItem();
			Item2 = new TopBannerMenuItem();
		}
		//
		// Properties
		//
		public TopBannerMenuItem Item1
		{
			get { return _item1; }
			set { _item1 = value; }
		}

		public TopBannerMenuItem Item2
		{
			get { return _item2; }
			set { _item2 = value; }
		}
	}
}
