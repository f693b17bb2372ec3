/*
 * Holds two optional chart settings, a CombNorm and a CheckedListBox_MultyNorm, either of which
 * may be null. Deserialize copies the given node into a new document and, for each setting, lets a
 * fresh instance parse the first element with the matching name. A setting whose element is absent
 * keeps its current value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.SpecialEntity.ChartEntity
{
    [Serializable]
    public class ChartDisplayAdaptor
    {
        private CheckedListBox_MultyNorm _checkedListBoxMultyNorm;
        private CombNorm _combNorm;
        [XmlElement]
        public CombNorm comb_Norm
        {
            get { return _combNorm; }
            set { _combNorm = value; }
        }
        [XmlElement]
        public CheckedListBox_MultyNorm checkedListBox_MultyNorm
        {
            get { return _checkedListBoxMultyNorm; }
            set { _checkedListBoxMultyNorm = value; }
        }

        /// <summary>
        /// A null node returns at once and leaves both properties unchanged.
        /// </summary>
        public void Deserialize(XmlNode xml)
        {
            if (xml == null)
            {
                return;
            }
            var xmlDoc = new XmlDocument();
            // Reparsing the node's outer XML makes it the document root, so the following searches
            // cover only this node and its descendants.
            xmlDoc.LoadXml(xml.OuterXml);
            if (xmlDoc.DocumentElement != null)
            {
                // The first match at any depth wins, so a comb_Norm nested deeper is still found
                // when no shallower one exists.
                if (xmlDoc.DocumentElement.GetElementsByTagName("comb_Norm")[0] != null)
                {
                    var combNorm = new CombNorm();
                    combNorm.Deserialize(xmlDoc.DocumentElement.GetElementsByTagName("comb_Norm")[0]);
                    comb_Norm = combNorm;
                }
                if (xmlDoc.DocumentElement.GetElementsByTagName("checkedListBox_MultyNorm")[0] != null)
                {
                    var checkedListBoxMulty_Norm = new CheckedListBox_MultyNorm();
                    checkedListBoxMulty_Norm.Deserialize(xmlDoc.DocumentElement.GetElementsByTagName("checkedListBox_MultyNorm")[0]);
                    checkedListBox_MultyNorm = checkedListBoxMulty_Norm;
                }
            }
        }
    }
}
