/*
 * Declares a contract that turns an indicator expression string into a value of any type.
 */
namespace RenreLin.Functions.IndicatorCls
{
    interface ICalculator
    {
        object GetValue(string IndicatorExpress);
    }
}
