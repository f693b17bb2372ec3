/*
 * Lazily builds and keeps one initializer per kind (application, office settings and Excel data),
 * each taken from ExcelInitializerFactory.Instance.Create with its InitializerType. The instances
 * live in static fields, so every caller in the process shares them. The factory is asked again
 * only while a field is still null, including after a Create that returned null.
 */
using GalraNix.Entity;
using RenreLin.Initialize;
using GalraNix.Globals;
using GaldaLix.Initialize;

namespace RenreLin
{
    public class BLLExcelInstance
    {
        private static InitializerBase _ApplicationInitializer;
        private static InitializerBase _OfficeSettingsInitializer;
        private static InitializerBase _ExcelDataInitializer;

        public static InitializerBase ApplicationInitializer
        {
            get
            {
                return _ApplicationInitializer ?? (_ApplicationInitializer = ExcelInitializerFactory.Instance.Create(InitializerType.Application));
            }
        }


        public static InitializerBase OfficeSettingsInitializer
        {
            get
            {
                return _OfficeSettingsInitializer ?? (_OfficeSettingsInitializer = ExcelInitializerFactory.Instance.Create(InitializerType.OfficeSettings));
            }
        }

        public static InitializerBase ExcelDataInitializer
        {
            get
            {
                return _ExcelDataInitializer ?? (_ExcelDataInitializer = ExcelInitializerFactory.Instance.Create(InitializerType.ExcelData));
            }
        }
    }
}
