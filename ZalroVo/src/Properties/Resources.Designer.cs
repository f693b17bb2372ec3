namespace ZalroVo.Properties
{
    using DevExpress.Utils;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static DevExpress.Utils.ImageCollectionStreamer Template_ImageCollection
        {
            get
            {
                return (DevExpress.Utils.ImageCollectionStreamer) ResourceManager.GetObject("imageCollection1.ImageStream");
            }
        }

        internal static DevExpress.Utils.ImageCollectionStreamer imageCollection1_ImageStream
        {
            get
            {
                object obj2 = ResourceManager.GetObject("imageCollection1.ImageStream", resourceCulture);
                return (DevExpress.Utils.ImageCollectionStreamer) obj2;
            }
        }

        internal static Point imageCollection1_TrayLocation
        {
            get
            {
                object obj2 = ResourceManager.GetObject("imageCollection1.TrayLocation", resourceCulture);
                return (Point) obj2;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("ZalroVo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static string MacroIndustry_barButtonItem1_ItemClick_
        {
            get
            {
                return ResourceManager.GetString("MacroIndustry_barButtonItem1_ItemClick_", resourceCulture);
            }
        }

        internal static string MacroIndustry_barButtonItem1_ItemClick_EDBModel_ToolTip
        {
            get
            {
                return ResourceManager.GetString("MacroIndustry_barButtonItem1_ItemClick_EDBModel_ToolTip", resourceCulture);
            }
        }

        internal static string MacroIndustry_BindIndicatorValueGrid_
        {
            get
            {
                return ResourceManager.GetString("MacroIndustry_BindIndicatorValueGrid_", resourceCulture);
            }
        }

        internal static string MacroIndustry_btnExportData_ItemClick_
        {
            get
            {
                return ResourceManager.GetString("MacroIndustry_btnExportData_ItemClick_", resourceCulture);
            }
        }

        internal static string MacroIndustry_tlMyModelMouseDoubleClick_
        {
            get
            {
                return ResourceManager.GetString("MacroIndustry_tlMyModelMouseDoubleClick_", resourceCulture);
            }
        }

        internal static string MacroIndustry_tlMyModelMouseDoubleClick_beforAlert
        {
            get
            {
                return ResourceManager.GetString("MacroIndustry_tlMyModelMouseDoubleClick_beforAlert", resourceCulture);
            }
        }

        internal static string MacroIndustry_ToolStripMenuItemIndex_Click_
        {
            get
            {
                return ResourceManager.GetString("MacroIndustry_ToolStripMenuItemIndex_Click_", resourceCulture);
            }
        }

        internal static string OptionWindow_btnReset_Click_ResetOK
        {
            get
            {
                return ResourceManager.GetString("OptionWindow_btnReset_Click_ResetOK", resourceCulture);
            }
        }

        internal static string StandardizeWindow_ErrorInput
        {
            get
            {
                return ResourceManager.GetString("StandardizeWindow_ErrorInput", resourceCulture);
            }
        }

        internal static string StandardizeWindow_NumericValidationMax
        {
            get
            {
                return ResourceManager.GetString("StandardizeWindow_NumericValidationMax", resourceCulture);
            }
        }

        internal static string StandardizeWindow_NumericValidationMin
        {
            get
            {
                return ResourceManager.GetString("StandardizeWindow_NumericValidationMin", resourceCulture);
            }
        }
    }
}
