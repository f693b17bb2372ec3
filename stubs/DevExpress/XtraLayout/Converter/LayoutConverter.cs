// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;

namespace DevExpress.XtraLayout.Converter
{
    /// <summary>A designer helper that turns a form's controls into a layout (nothing to do at run time).</summary>
    public class LayoutConverter : Component
    {
        public LayoutConverter() { }
        public LayoutConverter(IContainer container) { if (container != null) container.Add(this); }

    }
}
