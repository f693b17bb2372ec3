/*
 * Builds one shared lookup from market type to that market's column formats, keyed by column name,
 * read from a fixed XML config file. The first GetInstance call creates the object and passes it
 * to the XML serializer for that file. LoadState walks the memento tree: each group names its
 * markets in a comma-separated list, and each child of a group becomes a ReportColumnFormat.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LorreNor
{
    public class ReportColumnFormatCollection : PersistableObject
    {
        /// <summary>
        /// Fixed path built once, at type initialisation, from the configured base path.
        /// </summary>
        private static readonly string _ConfigFile = PathUtilities.CfgPath + @"Report\ReportFieldFormat.xml";
        #region Members and Accessors

        /// <summary>
        /// Holds the single instance. The constructor is private, so GetInstance is the only way to
        /// get an object.
        /// </summary>
        private static ReportColumnFormatCollection _Instance;

        private Dictionary<MarketType, Dictionary<string, ReportColumnFormat>> _colFormatCollection;
        public Dictionary<MarketType, Dictionary<string, ReportColumnFormat>> ColFormatCollection
        {
            get { return _colFormatCollection; }
            set { _colFormatCollection = value; }
        }

        #endregion
        #region Constructors

        private ReportColumnFormatCollection()
        {
            ColFormatCollection = new Dictionary<MarketType, Dictionary<string, ReportColumnFormat>>();
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Lazy creation: the file is read only on the first call, and later calls return the same
        /// object without reading it again.
        /// </summary>
        public static ReportColumnFormatCollection GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ReportColumnFormatCollection();
                new XmlFileSerializer(_ConfigFile).Deserialization(_Instance);
            }
            return _Instance;
        }

        #endregion

        #region PersistableObject members

        public override void SaveState(IMemento memento)
        {

        }

        public override void LoadState(IMemento memento)
        {
            // Each top-level child is one group whose formats are shared by every market it lists.
            for (int i = 0; i < memento.ChildCount; i++)
            {
                IMemento memento2 = memento.GetChild(i);

                string[] markets = memento2.GetString("Name").Split(new char[] { ',' });
                Dictionary<string, ReportColumnFormat> dic = new Dictionary<string, ReportColumnFormat>();
                for (int j = 0; j < memento2.ChildCount; j++)
                {
                    IMemento child = memento2.GetChild(j);
                    ReportColumnFormat format = new ReportColumnFormat();
                    format.LoadState(child);
                    // A repeated column name within a group overwrites the earlier entry.
                    dic[format.Name] = format;
                }

                // Every market in the group is given the same dictionary instance, so a change
                // made through one market shows in all of them.
                for (int k = 0; k < markets.Length; k++)
                {
                    try
                    {
                        // A name that Enum.Parse rejects is logged and skipped, and the group's
                        // other markets are still mapped.
                        MarketType marketType = (MarketType)Enum.Parse(typeof(MarketType), markets[k]);
                        ColFormatCollection[marketType] = dic;
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage("LoadState error," + ex.Message);
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// Reads the file again into the shared instance. LoadState never clears the outer
        /// dictionary, so markets in the new file replace their old entries while markets missing
        /// from it keep their previous formats.
        /// </summary>
        public void Reload()
        {
            new XmlFileSerializer(_ConfigFile).Deserialization(_Instance);
        }
    }
}
