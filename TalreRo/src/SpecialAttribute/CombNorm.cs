/*
 * Holds a chart style collection and a control appearance, and rebuilds both from an XML node.
 * Deserialize reparses the node into its own document and replaces each property only when a
 * matching element exists, so absent elements keep the constructor's empty defaults.
 */
using System;
using System.Xml;

namespace TalreRo.SpecialAttribute
{
    [Serializable]
    public class CombNorm
    {
        private ControlAppearance _appearance;
        private NormChartStyleCollection _normChartStyles;
        [System.Xml.Serialization.XmlElement]
        public NormChartStyleCollection NormChartStyles
        {
            get { return _normChartStyles; }
            set { _normChartStyles = value; }
        }

        [System.Xml.Serialization.XmlElement]
        public ControlAppearance Appearance
        {
            get { return _appearance; }
            set { _appearance = value; }
        }

        public CombNorm()
        {
            NormChartStyles = new NormChartStyleCollection();
            Appearance = new ControlAppearance();

        }
        public void  Deserialize(XmlNode xml)
        {
            if (xml == null) { return; }
            var doc = new XmlDocument();
            // Turns off resolving external DTDs and entities while the copied XML loads.
            doc.XmlResolver = null;
            doc.LoadXml(xml.OuterXml);
            if (doc.DocumentElement != null)
            {
                // The search covers all descendants in document order, not only direct children,
                // and yields null when no element matches.
                var xj = doc.DocumentElement.GetElementsByTagName("NormChartStyles")[0];
                if (xj!= null)
                {
                    var p=    new NormChartStyleCollection();
                    p.Deserialize(xj);
                    // Assigned after it is filled, so a failing Deserialize leaves the previous
                    // collection in place.
                    NormChartStyles = p;
                }
                if (doc.DocumentElement.GetElementsByTagName("Appearance")[0] != null)
                {
                    ControlAppearance a = new ControlAppearance();
                    a.Deserialize(doc.DocumentElement.GetElementsByTagName("Appearance")[0]);
                    Appearance = a;
                }
            }
        }
    }
}
