/*
 * Holds the main navigation list in one lazily created instance, which on first access is handed
 * to an XmlFileSerializer for MainNavigation.config under PathUtilities.CfgPath.
 */
namespace LorreNor
{
	public class NavigationManager : PersistableObject
	{
		private static NavigationManager _Instance;
		private System.Collections.Generic.List<Navigation> _navigations;
		private static readonly string _ConfigFile = PathUtilities.CfgPath + "MainNavigation.config";
		public System.Collections.Generic.List<Navigation> Navigations
		{
			get { return _navigations; }
			set { _navigations = value; }
		}

		private NavigationManager()
		{
			Navigations = new System.Collections.Generic.List<Navigation>();
		}

      
		public static NavigationManager GetInstance()
		{
			if (_Instance == null)
			{
				_Instance = new NavigationManager();
                XmlFileSerializer xmlSerializer = new XmlFileSerializer(_ConfigFile);
                xmlSerializer.Deserialization(_Instance);
			}
			return _Instance;
		}
       

		/// <summary>
		/// Writes nothing into the memento.
		/// </summary>
		public override void SaveState(IMemento memento)
		{
		}

		/// <summary>
		/// Rebuilds the list from scratch: clears it, then adds one Navigation per child memento in
		/// child order.
		/// </summary>
		public override void LoadState(IMemento memento)
		{
			Navigations.Clear();
			for (int i = 0; i < memento.ChildCount; i++)
			{
				IMemento childMemento = memento.GetChild(i);
				Navigation nav = new Navigation();
				nav.LoadState(childMemento);
				Navigations.Add(nav);
			}
		}
	}
}
