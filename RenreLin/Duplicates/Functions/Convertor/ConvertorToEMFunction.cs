/*
 * Renders a mapping function as name(args) in the target form, translating parameter values
 * through mapping files where a parameter names one; a null function gives null.
 */
using System.Text;
using RenreLin.OfficeData;

namespace RenreLin.Functions.Convertor
{
    /// <summary>
    /// 取当前指标的EM函数
    /// </summary>
    public class ConvertorToEMFunction : ConvertorBase
    {
        /// <summary>
        /// 生成转换映射函数的指标函数
        /// </summary>
        /// <param name="fullfunction">转换映射函数</param>
        /// <returns></returns>
        public override string GenerateTargetFunction(FFMappingFunction fullfunction)
        {
            if (fullfunction != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                string name;
                if (fullfunction.TargetFunction != null)
                {
                    if (fullfunction.TargetFunction.TargetParameters != null)
                    {
                        foreach (FFMappingFunctionTargetFunctionTargetParameter targetParameter in fullfunction.TargetFunction.TargetParameters)
                        {
                            // A parameter with a MappingFileName has its Value looked up by
                            // WindItemEmIndicatorMapping.ReturnIndicator in that file; others use
                            // Value as is. Unlike ConvertorToCSharp, Value is used even for
                            // parameters with SubRelatedParameters, where BuildFullFunction has
                            // already joined the linked values, so start 1 and count 2 over values
                            // a,b,c gives b,c here.
                            if (!string.IsNullOrEmpty(targetParameter.MappingFileName))
                            {
                                stringBuilder.Append(WindItemEmIndicatorMapping.ReturnIndicator(targetParameter.Value, targetParameter.MappingFileName));
                            }
                            else
                            {
                                stringBuilder.Append(targetParameter.Value);
                            }
                            stringBuilder.Append(',');
                        }
                    }
                    name = fullfunction.TargetFunction.Name;
                }
                else
                {
                    // Without a target function the source name and parameter names are emitted
                    // unchanged.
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

                // The comma added after the last argument is trimmed, e.g. b,c, gives name(b,c).
                return string.Format("{0}({1})", name, stringBuilder.ToString().TrimEnd(','));
            }
            else
                return null;
        }
    }
}
