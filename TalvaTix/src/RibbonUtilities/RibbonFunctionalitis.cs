/*
 * Holds the Excel ribbon XML and fills its {$NSVersion} placeholder for the running Office
 * version; the property falls back to the EMXLRibbon resource until a value is stored.
 */
using System;
using TalvaTix.Properties;

namespace TalvaTix.RibbonUtilities
{
    class RibbonFunctionalitis
    {
        private string _XLRibbonXML;

        internal string XLRibbonXML
        {
            get
            {
                if (_XLRibbonXML == null) return Resources.EMXLRibbon.ToString();
                return _XLRibbonXML;
            }
            set { _XLRibbonXML = value; }
        }
        /// <summary>
        /// Version 12 gets 2006/01, while 14 and anything from 15 up get 2009/07. Other versions,
        /// such as 13 or 14.5, return false and leave the text alone. A success stores the replaced
        /// text, so a later call finds no placeholder but still returns true.
        /// </summary>
        internal bool RepalceNameSpace(double _offVersion)
        {
            string tmpRibbonXML = XLRibbonXML;
            bool success = false;
            //改为Office 2007 Excel界面
            if (_offVersion == 12)
            {
                tmpRibbonXML = tmpRibbonXML.Replace("{$NSVersion}", "2006/01");
                XLRibbonXML = tmpRibbonXML;
                success = true;
            }
            //改为Office 2010 Excel界面
            else if (_offVersion == 14)
            {
                tmpRibbonXML = tmpRibbonXML.Replace("{$NSVersion}", "2009/07");
                XLRibbonXML = tmpRibbonXML;
                success = true;
            }
            else if (_offVersion >= 15)
            {
                tmpRibbonXML = tmpRibbonXML.Replace("{$NSVersion}", "2009/07");
                XLRibbonXML = tmpRibbonXML;
                success = true;
            }
            else { return false; }

            return success;
        }
    }
}
