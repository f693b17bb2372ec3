// Stand-in for DevExpress, written from the callers in the first commit: the base of the chart's parts
// (diagram, axes, series, views, labels, titles ...). A change to a part repaints the chart that shows it.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class ChartElement : IDisposable, ISupportInitialize
    {
        /// <summary>The element (or chart) this one belongs to; changes are passed up to the chart.</summary>
        internal object Owner;

        internal void Changed()
        {
            var owner = Owner;
            for (int i = 0; i < 32 && owner != null; i++)
            {
                if (owner is ChartControl chart) { chart.OnModelChanged(); return; }
                owner = (owner as ChartElement)?.Owner;
            }
        }

        internal T Own<T>(T child) where T : ChartElement
        {
            if (child != null) child.Owner = this;
            return child;
        }

        internal void Set<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            Changed();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Changed();
        }

        public virtual void Dispose()
        {
        }
    }
}
