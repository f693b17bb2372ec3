/*
 * Holds a unit category node: a code, display text and a list of UnitNameValue entries, each
 * replaceable through its setter.
 */
using System.Collections.Generic;

namespace LordeRex.Unit
{
    /// <summary>
    /// 单位分类节点
    /// </summary>
    public class UnitItem
    {
        string code;
        string text;
        List<UnitNameValue> units;

        public UnitItem(string code, string text, List<UnitNameValue> units)
        {
            this.code = code;
            this.text = text;
            // The list is kept by reference, so later changes the caller makes to it show through
            // Units.
            this.units = units;
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public List<UnitNameValue> Units
        {
            get { return units; }
            set { units = value; }
        }

        public override string ToString()
        {
            // When text is null, the default object string (the type name) is returned instead.
            if (text!= null)
            {
                return text.ToString();
            }
            return base.ToString();
        }
    }


}
