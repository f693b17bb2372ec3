// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;

namespace DevExpress.LookAndFeel
{
    /// <summary>The paint style of a control: skin name and style, falling back to UserLookAndFeel.Default.</summary>
    public class UserLookAndFeel
    {
        static UserLookAndFeel defaultLookAndFeel;
        string skinName = "Default";
        LookAndFeelStyle style = LookAndFeelStyle.Skin;

        public UserLookAndFeel(object owner) { Owner = owner; UseDefaultLookAndFeel = true; }

        public static UserLookAndFeel Default { get { return defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel(null) { UseDefaultLookAndFeel = false }); } }

        public event EventHandler StyleChanged;

        public object Owner { get; private set; }
        public bool UseDefaultLookAndFeel { get; set; }
        public bool UseWindowsXPTheme { get; set; }
        public string SkinName { get { return UseDefaultLookAndFeel && this != Default ? Default.SkinName : skinName; } set { skinName = value; OnStyleChanged(); } }
        public LookAndFeelStyle Style { get { return UseDefaultLookAndFeel && this != Default ? Default.Style : style; } set { style = value; OnStyleChanged(); } }
        public ActiveLookAndFeelStyle ActiveStyle { get { return UseWindowsXPTheme ? ActiveLookAndFeelStyle.WindowsXP : (ActiveLookAndFeelStyle)Enum.Parse(typeof(ActiveLookAndFeelStyle), Style.ToString()); } }
        public string ActiveSkinName { get { return SkinName; } }

        public void SetSkinStyle(string name) { skinName = name; style = LookAndFeelStyle.Skin; UseDefaultLookAndFeel = false; OnStyleChanged(); }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel) { this.style = style; UseWindowsXPTheme = useWindowsXPTheme; UseDefaultLookAndFeel = useDefaultLookAndFeel; OnStyleChanged(); }
        public void SetDefaultStyle() { UseDefaultLookAndFeel = true; OnStyleChanged(); }
        public void SetFlatStyle() { SetStyle(LookAndFeelStyle.Flat, false, false); }
        public void SetUltraFlatStyle() { SetStyle(LookAndFeelStyle.UltraFlat, false, false); }
        public void SetStyle3D() { SetStyle(LookAndFeelStyle.Style3D, false, false); }
        public void SetOffice2003Style() { SetStyle(LookAndFeelStyle.Office2003, false, false); }
        public void Assign(UserLookAndFeel source) { if (source == null) return; skinName = source.skinName; style = source.style; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel; UseWindowsXPTheme = source.UseWindowsXPTheme; OnStyleChanged(); }
        public void Reset() { skinName = "Default"; style = LookAndFeelStyle.Skin; UseDefaultLookAndFeel = true; UseWindowsXPTheme = false; OnStyleChanged(); }

        void OnStyleChanged() { var h = StyleChanged; if (h != null) h(this, EventArgs.Empty); }
    }
}
