// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a SpinEdit: range (MinValue = MaxValue = no range), step, whether decimals are allowed.</summary>
    public class RepositoryItemSpinEdit : RepositoryItemBaseSpinEdit
    {
        decimal minValue, maxValue, increment = 1m;
        bool isFloatValue = true;

        public RepositoryItemSpinEdit() { BeginUpdate(); Mask.MaskType = MaskType.Numeric; EndUpdate(); }

        public override string EditorTypeName { get { return "SpinEdit"; } }
        public decimal MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; } }
        public decimal Increment { get { return increment; } set { increment = value; } }
        public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; if (!value && string.IsNullOrEmpty(Mask.EditMask)) Mask.EditMask = "d"; OnPropertiesChanged(); } }

        /// <summary>The value kept inside the range (and whole when IsFloatValue is false).</summary>
        public decimal Clamp(decimal value)
        {
            if (!isFloatValue) value = Math.Round(value);
            if (minValue < maxValue) value = Math.Max(minValue, Math.Min(maxValue, value));
            return value;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            base.Assign(item);
            var s = item as RepositoryItemSpinEdit;
            if (s != null) { minValue = s.minValue; maxValue = s.maxValue; increment = s.increment; isFloatValue = s.isFloatValue; }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new SpinEdit(); }
    }
}
