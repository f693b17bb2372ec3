/*
 * Static pass-through that looks up a financial function definition by name or lists definitions
 * by category code, handing each call unchanged to FunctionsData.
 */
using BrisaTia.Entity.FunctionLib;
using System.Data;
using RenreLin.Functions;

namespace RenreLin.functiontools
{
    public static class FinancialFunctions
    {
        public static PAD_FinaFunction GetFunctionByName(string Name)
        {
            PAD_FinaFunction pf= FunctionsData.GetByName(Name);
            return pf;
        }

        public static DataTable GetFinaFuncListByCategoryCode(int CategoryCode)
        {
            DataTable dt = FunctionsData.GetFinaFuncListByCategoryCode(CategoryCode);
            return dt;
        }

    }
}
