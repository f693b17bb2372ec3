/*
 * Maps unit type codes to the operators allowed on them, read from "Op" configuration files
 * through ConfigGetterBase's Config table. Each Operators element yields one entry keyed by its
 * raw ValTypes text, holding the comma-split type codes and the Item texts as the operator list.
 * GetUnitOpertorList scans all entries for one whose type list contains the requested code and
 * returns that entry's operator list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using IxreBex.Domain;

namespace IxreBex.Core.Config
{
    /// <summary>
    /// 每个单位对应的可运算的操作符
    /// </summary>
    public class UnitOperatorConfigGetter : ConfigGetterBase
    {
        private string _configFilePrefix = "Op";

        protected override string ConfigFilePrefix
        {
            get
            {
                return _configFilePrefix;
            }
            // Assignments are ignored, so the prefix is always "Op".
            set { }
        }

        public List<string> GetUnitOpertorList(string code)
        {
            try
            {
                // A null or empty code is looked up as the literal "null", so a ValTypes list can
                // contain "null" to cover values without a unit.
                if (string.IsNullOrEmpty(code))
                    code = "null";
                    foreach (string key in Config.Keys)
                {
                    // Entries are scanned in Hashtable enumeration order, so if one code appears
                    // in several entries, which list is returned is not fixed.
                    foreach (var  item in ((UnitOperatorsObj)Config[key]).UnitTypes)
                    {
                        if (item !=null && item.ToString() == code)
                        {
                            return ((UnitOperatorsObj)Config[key]).UnitOperator;
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
            
            // Null means no entry lists the code, or an exception was swallowed during the scan.
            return null;
        }


        #region ReadConfig

        protected override void ReadLoadConfig(Hashtable ht, XmlDocument xmdoc)
        {
            if (xmdoc != null)
            {
                foreach (XmlNode node in xmdoc.SelectNodes("/configuration/Operators"))
                {
                    XmlElement myNode = (XmlElement)node;
                    var unitOperatorsObj = new UnitOperatorsObj();
                    // The ValTypes child is required, and only CRLF pairs and outer spaces are
                    // removed before splitting.
                    var valTypes = myNode.SelectSingleNode("ValTypes").InnerText.Replace("\r\n", string.Empty).Trim();
                    // Split items are not trimmed: "a, b" gives "a" and " b", and " b" will not
                    // equal "b" in GetUnitOpertorList.
                    unitOperatorsObj.UnitTypes = valTypes.Split(',');
                    XmlNodeList operatorItems = myNode.SelectNodes("OperatorItems/Item");
                    foreach (XmlNode operatorItem in operatorItems)
                    {
                        // Operator texts keep any surrounding spaces; only CRLF pairs are removed.
                        unitOperatorsObj.UnitOperator.Add(operatorItem.InnerText.Replace("\r\n", string.Empty));
                    }
                    // The whole ValTypes string is the key, so two Operators elements with
                    // identical ValTypes text make Hashtable.Add throw ArgumentException.
                    ht.Add(valTypes, unitOperatorsObj);
                }   

            }
        }
        #endregion
    }
}
