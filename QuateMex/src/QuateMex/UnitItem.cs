/*
 * Pairs a code and a display text with a list of UnitNameValue entries, all given through the
 * constructor and replaceable through the properties; ToString yields the text.
 */
using System;
using System.Collections.Generic;

namespace QuateMex
{
    public class UnitItem
    {
        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private List<UnitNameValue> units;

        public List<UnitNameValue> Units
        {
            get { return units; }
            set { units = value; }
        }
        public UnitItem(string code,String text,List<UnitNameValue> units)
        {
            this.code = code;
            this.text = text;
            this.units = units;
        }

        public override string ToString()
        {
            // With a null text this falls back to object.ToString, which returns the type name,
            // instead of throwing.
            if (text != null)
            {
                return text.ToString();
            }
            return base.ToString();
        }
    }
}
