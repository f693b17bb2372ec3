/*
 * Keeps one lazily created manager that loads help button configurations from HelpButtonConfig.xml
 * under the config path and looks them up by button ID. The first GetInstance call creates the
 * instance and hands it to XmlFileSerializer to be filled from the file. Later calls return that
 * same object without reading the file again.
 */
using System.Collections.Generic;

namespace LorreNor
{
    public class HelpButtonConfigManager : PersistableObject
    {
        private static readonly string _ConfigFile = PathUtilities.CfgPath + "HelpButtonConfig.xml";
        private static HelpButtonConfigManager _Instance = null;
        private Dictionary<string, HelpButtonConfig> _HelpButtons;

        private HelpButtonConfigManager()
        {
            _HelpButtons = new Dictionary<string, HelpButtonConfig>();
        }

        public static HelpButtonConfigManager GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new HelpButtonConfigManager();
                XmlFileSerializer serializer = new XmlFileSerializer(_ConfigFile);

                serializer.Deserialization(_Instance);
            }

            return _Instance;
        }

        /// <summary>
        /// Returns null when no configuration is registered under the ID; a null ID makes
        /// TryGetValue throw.
        /// </summary>
        public HelpButtonConfig FetchHelpButtonCfg(string helpBtnID)
        {
            HelpButtonConfig cfg = null;
            _HelpButtons.TryGetValue(helpBtnID, out cfg);
            return cfg;
        }

        public override void SaveState(IMemento memento)
        {
        }

        /// <summary>
        /// Clears the map first so a reload replaces the old entries instead of merging with them.
        /// Each child memento becomes one HelpButtonConfig.
        /// </summary>
        public override void LoadState(IMemento memento)
        {
            _HelpButtons.Clear();
            for (int i = 0; i < memento.ChildCount; i++)
            {
                IMemento child = memento.GetChild(i);
                HelpButtonConfig helpBtnCfg = new HelpButtonConfig();
                helpBtnCfg.LoadState(child);

                // Entries with a null or empty ID are dropped. If two children share an ID, the
                // later one overwrites the earlier.
                if (helpBtnCfg != null && !string.IsNullOrEmpty(helpBtnCfg.ButtonID))
                {
                    _HelpButtons[helpBtnCfg.ButtonID] = helpBtnCfg;
                }
            }
        }
    }
}
