/*
 * Serializable holder for one parameter's unit: its display name, source unit code, unit type and
 * an integer display coefficient, plus an untyped Tag field for caller data. ToString returns
 * UnitName so list controls show the unit name.
 */
using System;

namespace IxreBex.Domain
{
    [Serializable]
    public class IndexParameterObj
    {
        private string _unitName;
        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }

        private string _sourceUnitCode;
        public string SourceUnitCode
        {
            get { return _sourceUnitCode; }
            set { _sourceUnitCode = value; }
        }

        private string _unitType;
        public string UnitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }

        private int _showUnitCoeff;
        public int ShowUnitCoeff
        {
            get { return _showUnitCoeff; }
            set { _showUnitCoeff = value; }
        }

        public override string ToString()
        {
            return UnitName;
        }

        public object Tag;

    }
}
