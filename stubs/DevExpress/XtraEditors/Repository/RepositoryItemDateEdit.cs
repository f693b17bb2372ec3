// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a DateEdit: allowed range, calendar options, the time part editor.</summary>
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        DateTime minValue = DateTime.MinValue, maxValue = DateTime.MinValue;
        readonly RepositoryItemTimeEdit vistaTimeProperties = new RepositoryItemTimeEdit();

        public RepositoryItemDateEdit()
        {
            BeginUpdate();
            Mask.MaskType = MaskType.DateTime; Mask.EditMask = "d";
            ShowToday = true; ShowClear = true; PopupSizeable = false;
            EndUpdate();
        }

        public override string EditorTypeName { get { return "DateEdit"; } }
        /// <summary>Earliest date allowed (DateTime.MinValue = none).</summary>
        public DateTime MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        /// <summary>Latest date allowed (DateTime.MinValue = none).</summary>
        public DateTime MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
        public RepositoryItemTimeEdit VistaTimeProperties { get { return vistaTimeProperties; } }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean ShowWeekNumbers { get; set; }
        public bool ShowToday { get; set; }
        public bool ShowClear { get; set; }
        public bool ShowOk { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public DevExpress.XtraEditors.Controls.DateOnError DateOnError { get; set; }

        /// <summary>The date kept inside MinValue..MaxValue.</summary>
        public DateTime Clamp(DateTime value)
        {
            if (minValue != DateTime.MinValue && value < minValue) return minValue;
            if (maxValue != DateTime.MinValue && maxValue > minValue && value > maxValue) return maxValue;
            return value;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            base.Assign(item);
            var d = item as RepositoryItemDateEdit;
            if (d != null) { minValue = d.minValue; maxValue = d.maxValue; VistaDisplayMode = d.VistaDisplayMode; VistaEditTime = d.VistaEditTime; vistaTimeProperties.Assign(d.vistaTimeProperties); }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new DateEdit(); }
    }
}
