/*
 * Holds the application, settings and data initializers for the process, each built by the
 * singleton ExcelInitializerFactory from its InitializerType on first read and reused on later
 * reads; the Initialize command reads these properties and calls Execute on them.
 */
using GaldaLix.Initialize;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using RenreLin.Initialize;

namespace RenreLin
{
    public class BLLExcelInstance
    {
        #region Field
        static InitializerBase _ApplicationInitializer;
        static InitializerBase _OfficeSettingsInitializer;
        static InitializerBase _ExcelDataInitializer;
        #endregion

        #region Property
        public static InitializerBase ApplicationInitializer
        {
            get
            {
                // The ?? assignment stores the created initializer, so Create runs again only
                // while the stored value is null.
                return _ApplicationInitializer ?? (_ApplicationInitializer = Singleton<ExcelInitializerFactory>.Instance.Create(InitializerType.Application));
            }
        }

        public static InitializerBase OfficeSettingsInitializer
        {
            get
            {
                return _OfficeSettingsInitializer ?? (_OfficeSettingsInitializer = Singleton<ExcelInitializerFactory>.Instance.Create(InitializerType.Settings));
            }
        }

        public static InitializerBase ExcelDataInitializer
        {
            get
            {
                return _ExcelDataInitializer ?? (_ExcelDataInitializer = Singleton<ExcelInitializerFactory>.Instance.Create(InitializerType.Data));
            }
        }
        #endregion
    }
}
