/*
 * Static shortcuts that fetch a financial function definition by name, or a table of them for a
 * category code, by delegating to FunctionsData.
 */
using GaldaLix.OfficeData;
using BrisaTia.Entity.FunctionLib;
using RenreLin.Functions;
using System.Data;


namespace RenreLin.functiontools
{
    public static class FinancialFunctions
    {
        public static PAD_FinaFunction GetFunctionByName(string Name)
        {
            return FunctionsData.GetByName(Name);
        }
        public static DataTable GetFinaFuncListByCategoryCode(int CategoryCode)
        {
            return FunctionsData.GetFinaFuncListByCategoryCode(CategoryCode);
        }
        
    }
}
