// Stand-in for DevExpress, written from the callers in the first commit: the argument and value under a point of the diagram.
using System;

namespace DevExpress.XtraCharts
{
    public class DiagramCoordinates
    {
        public DiagramCoordinates(double argument, double value, string qualitativeArgument, bool isEmpty)
        {
            NumericalArgument = argument;
            NumericalValue = value;
            QualitativeArgument = qualitativeArgument;
            IsEmpty = isEmpty;
        }

        public double NumericalArgument { get; }
        public double NumericalValue { get; }

        /// <summary>The argument read as a date (for a date argument axis).</summary>
        public DateTime DateTimeArgument { get { return DateTime.FromOADate(NumericalArgument); } }

        /// <summary>The category under the point (for a text argument axis), or null.</summary>
        public string QualitativeArgument { get; }

        /// <summary>True when the point lies outside every pane.</summary>
        public bool IsEmpty { get; }
    }
}
