/*
 * Stores the settings of the index transformation applied to a MacroIndicatorValue and passes
 * itself to IndexWindow so they can be edited; the computation is delegated to
 * FormulaLibary.Index.
 */
using System;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;
using System.Linq;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// Because the type is [Serializable], every private field below is part of the serialized
    /// form, so renaming or retyping one changes what earlier serialized instances deserialize
    /// into.
    /// </summary>
    [Serializable]
    public class IndexFormula : BaseFormula
    {

        private DateTime basetime;

        private double basePoint;

        private DateTime maxDate;

        private DateTime minDate;

        private string dateFormat;

        private decimal lengthOfBasetime;

        private DataFrequency frequency;

        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            // Only Basetime and BasePoint reach the calculation; MaxDate, MinDate, DateFormat,
            // LengthOfBasetime and Frequency are stored on the formula but not read here.
            return FormulaLibary.Index(originalValue, Basetime, BasePoint);
        }

        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // The window receives a reference to this instance rather than its individual
            // settings.
            return new IndexWindow(this);
        }

        public DateTime Basetime
        {
            get { return basetime; }
            set { basetime = value; }
        }

        public double BasePoint
        {
            get { return basePoint; }
            set { basePoint = value; }
        }

        public DateTime MaxDate
        {
            get { return maxDate; }
            set { maxDate = value; }
        }

        public DateTime MinDate
        {
            get { return minDate; }
            set { minDate = value; }
        }

        public string DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        public decimal LengthOfBasetime
        {
            get { return lengthOfBasetime; }
            set { lengthOfBasetime = value; }
        }

        public DataFrequency Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }
    }
}
