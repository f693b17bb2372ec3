// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.Utils
{
    /// <summary>Which settings of an AppearanceObject are in use (the others fall back to the owner's default).</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }

        public void Assign(AppearanceOptions source)
        {
            if (source == null) return;
            UseBackColor = source.UseBackColor; UseForeColor = source.UseForeColor; UseBorderColor = source.UseBorderColor;
            UseFont = source.UseFont; UseTextOptions = source.UseTextOptions; UseImage = source.UseImage;
        }

        public void Reset() { UseBackColor = UseForeColor = UseBorderColor = UseFont = UseTextOptions = UseImage = false; }
    }
}
