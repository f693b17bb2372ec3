// Stand-in for DevExpress, written from the callers in the first commit: a series of a chart. Its points are its Points, or, when it names an ArgumentDataMember and ValueDataMembers, the rows of its DataSource (or the chart's) that pass its DataFilters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public class Series : ChartElement
    {
        private string name = string.Empty;
        private string legendText;
        private bool showInLegend = true;
        private bool visible = true;
        private ScaleType argumentScaleType = ScaleType.Qualitative;
        private bool argumentScaleTypeSet;
        private ScaleType valueScaleType = ScaleType.Numerical;
        private string argumentDataMember = string.Empty;
        private object dataSource;
        private ConjunctionTypes dataFiltersConjunctionMode = ConjunctionTypes.And;
        private SeriesViewBase view;
        private SeriesLabelBase label;

        public Series()
        {
            Points = new SeriesPointCollection(this);
            ValueDataMembers = new ValueDataMemberCollection(this);
            DataFilters = new DataFilterCollection(this);
            View = new SideBySideBarSeriesView();
        }

        public Series(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get { return name; } set { Set(ref name, value ?? string.Empty); } }

        /// <summary>The series' text in the legend; its Name unless set.</summary>
        public string LegendText { get { return string.IsNullOrEmpty(legendText) ? name : legendText; } set { Set(ref legendText, value); } }

        public bool ShowInLegend { get { return showInLegend; } set { Set(ref showInLegend, value); } }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public object Tag { get; set; }

        /// <summary>How arguments are read; unless set, numbers or dates when all arguments are, else text.</summary>
        public ScaleType ArgumentScaleType
        {
            get { return argumentScaleType; }
            set { argumentScaleType = value; argumentScaleTypeSet = true; Changed(); }
        }

        internal bool ArgumentScaleTypeSet { get { return argumentScaleTypeSet; } }

        public ScaleType ValueScaleType { get { return valueScaleType; } set { Set(ref valueScaleType, value); } }

        public string ArgumentDataMember { get { return argumentDataMember; } set { Set(ref argumentDataMember, value ?? string.Empty); } }
        public ValueDataMemberCollection ValueDataMembers { get; }

        /// <summary>The value columns as the designer writes them, separated by ';'.</summary>
        public string ValueDataMembersSerializable
        {
            get { return string.Join(";", ValueDataMembers); }
            set
            {
                ValueDataMembers.Clear();
                foreach (var member in (value ?? string.Empty).Split(';')) ValueDataMembers.Add(member.Trim());
            }
        }

        /// <summary>The rows to read; the chart's DataSource unless set.</summary>
        public object DataSource { get { return dataSource; } set { Set(ref dataSource, value); } }

        public DataFilterCollection DataFilters { get; }

        /// <summary>And: a row must pass every filter; Or: any one.</summary>
        public ConjunctionTypes DataFiltersConjunctionMode { get { return dataFiltersConjunctionMode; } set { Set(ref dataFiltersConjunctionMode, value); } }

        public SeriesPointCollection Points { get; }

        /// <summary>Setting a view gives the series a label of the view's kind unless it has one.</summary>
        public SeriesViewBase View
        {
            get { return view; }
            set
            {
                view = Own(value ?? new SideBySideBarSeriesView());
                if (label == null) label = Own(view.CreateLabel());
                Changed();
            }
        }

        public SeriesLabelBase Label
        {
            get { return label; }
            set { label = Own(value ?? view.CreateLabel()); Changed(); }
        }

        /// <summary>Whether the series reads its points from data rows rather than Points.</summary>
        internal bool IsBound(object chartDataSource)
        {
            return (dataSource ?? chartDataSource) != null && !string.IsNullOrEmpty(argumentDataMember) && ValueDataMembers.Named.Count > 0;
        }

        /// <summary>The points to draw: the bound rows that pass the filters, or Points.</summary>
        internal List<SeriesPoint> GetPoints(object chartDataSource)
        {
            if (!IsBound(chartDataSource)) return Points.Where(p => p != null).ToList();
            var source = dataSource ?? chartDataSource;
            var result = new List<SeriesPoint>();
            IList list = ListBindingHelper.GetList(source) as IList;
            if (list == null) return result;
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(source);
            var argProp = props.Find(argumentDataMember, true);
            var valueProps = ValueDataMembers.Named.Select(m => props.Find(m, true)).ToList();
            if (argProp == null || valueProps.Any(p => p == null)) return result;
            var filterProps = DataFilters.Select(f => props.Find(f.ColumnName ?? string.Empty, true)).ToList();
            foreach (var row in list)
            {
                if (!PassesFilters(row, filterProps)) continue;
                var values = valueProps.Select(p => p.GetValue(row)).ToArray();
                result.Add(new SeriesPoint(argProp.GetValue(row), values) { Tag = row });
            }
            return result;
        }

        private bool PassesFilters(object row, List<PropertyDescriptor> filterProps)
        {
            if (DataFilters.Count == 0) return true;
            bool any = false, all = true;
            for (int i = 0; i < DataFilters.Count; i++)
            {
                bool ok = filterProps[i] != null && DataFilters[i].Matches(filterProps[i].GetValue(row));
                any |= ok;
                all &= ok;
            }
            return dataFiltersConjunctionMode == ConjunctionTypes.Or ? any : all;
        }
    }
}
