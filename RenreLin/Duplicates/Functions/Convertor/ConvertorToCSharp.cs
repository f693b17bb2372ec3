/*
 * Renders a mapping function as name(arg1,arg2,...) text.
 */
using System.Text;
using RenreLin.OfficeData;

namespace RenreLin.Functions.Convertor
{
    public class ConvertorToCSharp : ConvertorBase
    {
        public override string GenerateTargetFunction(FFMappingFunction fullfunction)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string name;
            // With a target function, each target parameter contributes its Name when
            // SubRelatedParameters is set and its Value otherwise; e.g. target f with value 1 and
            // a linked parameter named x gives f(1,x).
            if (fullfunction.TargetFunction != null)
            {
                if (fullfunction.TargetFunction.TargetParameters != null)
                {
                    foreach (FFMappingFunctionTargetFunctionTargetParameter targetParameter in fullfunction.TargetFunction.TargetParameters)
                    {
                        stringBuilder.Append(string.IsNullOrEmpty(targetParameter.SubRelatedParameters) ? targetParameter.Value : targetParameter.Name);
                        stringBuilder.Append(',');
                    }
                }
                name = fullfunction.TargetFunction.Name;
            }
            else
            {
                // Without a target, the function's own name and parameter names are used.
                if (fullfunction.Parameters != null)
                {
                    foreach (var p in fullfunction.Parameters)
                    {
                        stringBuilder.Append(p.Name);
                        stringBuilder.Append(',');
                    }
                }
                name = fullfunction.Name;
            }
            // TrimEnd removes every trailing comma, so an empty parameter list gives name() and
            // trailing empty arguments also drop out.
            return string.Format("{0}({1})", name, stringBuilder.ToString().TrimEnd(','));
        }
    }
}
