/*
 * Serves the IInitialize contract by running the shared initializers from BLLExcelInstance, one
 * per method; the first call to each also makes the factory create that initializer.
 */
namespace RenreLin.Command
{
    public class Initialize : EmOfficeInterface.Initialize.IInitialize
    {
        public void InitCurrentProductData()
        {
            BLLExcelInstance
                .ExcelDataInitializer
                .Execute();
        }

        public void InitCurrentProductSettings()
        {
            BLLExcelInstance
                .OfficeSettingsInitializer
                .Execute();
        }

        public void InitCurrentProductApplication()
        {
            BLLExcelInstance
                .ApplicationInitializer
                .Execute();
        }
    }
}
