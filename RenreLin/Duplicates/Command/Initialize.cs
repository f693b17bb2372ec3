/*
 * Implements IInitialize by running the data, settings and application initializers held in
 * BLLExcelInstance; the first call of each one creates its initializer through the factory.
 */
using EmOfficeInterface.Initialize;
namespace RenreLin.Command
{
    public class Initialize : IInitialize
    {
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitCurrentProductData()
        {
            BLLExcelInstance.ExcelDataInitializer.Execute();
        }

        public void InitCurrentProductSettings()
        {
            BLLExcelInstance.OfficeSettingsInitializer.Execute();
        }

        public void InitCurrentProductApplication()
        {
            BLLExcelInstance.ApplicationInitializer.Execute();
        }
    }
}
