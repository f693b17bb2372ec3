/*
 * Holds process-wide Office state and picks a control skin from the Office colour theme stored in
 * the current user's registry. CurrentProduct is a plain static slot that any caller can read or
 * replace. GetControlSkinName gets the theme from GetOfficeTheme, which tries the Office 14.0 key
 * before 12.0, and maps theme values "1" to "3" to Office 2010 skin names. Both HideAllPanes
 * overloads have empty bodies.
 */
using System.Windows.Forms;


using GalraNix.Entity;
using GalraNix.Const;
using GalraNix.XmlConfigData;
using GalraNix.Helper;

namespace GalraNix.Globals
{
    /// <summary>
    ///  GlobalsOffice 帮助类
    /// </summary>
    public static class GlobalsOffice
    {

        private static OfficeProduct currentProduct;
        /// <summary>
        /// 获取或设置当前Office产品
        /// </summary>
        public static OfficeProduct CurrentProduct
        {
            get
            {
                return currentProduct;
            }
            set
            {
                currentProduct = value;
            }
        }


        public static void HideAllPanes(object panes, object dockPosition)
        {
        }


        public static void HideAllPanes(object panes)
        {

        }

        public static string GetControlSkinName()
        {
            string themeVersion = GlobalsOffice.GetOfficeTheme();
            string skinName = GalraNix.Const.Consts.Excel_SkinName;
            // Any other theme value, including null or empty when neither registry key holds one,
            // keeps Consts.Excel_SkinName. For example, "2" gives "Office 2010 Silver".
            switch (themeVersion)
            {
                case "1":
                    {
                        skinName = "Office 2010 Blue";
                    }
                    break;
                case "2":
                    {
                        skinName = "Office 2010 Silver";
                    }
                    break;
                case "3":
                    {
                        skinName = "Office 2010 Black";
                    }
                    break;

            }

            return skinName;
        }

        public static string GetOfficeTheme()
        {
            string themeVersion = RegistryHelper.GetValue(@"SOFTWARE\Microsoft\Office\14.0\Common", "Theme", Microsoft.Win32.Registry.CurrentUser);
            // The 12.0 key is read only when the 14.0 value is null or empty; a present 14.0 value
            // is returned as is, even if it is not "1" to "3".
            if (string.IsNullOrEmpty(themeVersion))
            {
                themeVersion = RegistryHelper.GetValue(@"SOFTWARE\Microsoft\Office\12.0\Common", "Theme", Microsoft.Win32.Registry.CurrentUser);
            }
            return themeVersion;
        }
    }
}
