/*
 * Turns a mapping-function description into a call string of the form name(arg1,arg2,...). If a
 * target function is present, its name is used and its parameter values are the arguments. Any
 * target parameter that has a mapping file name is first converted through
 * WindItemEmIndicatorMapping. Otherwise the function's own name is used and its parameter names
 * are the arguments. A null input gives null.
 */
using System;
using System.Text;
using RenreLin.OfficeData;

namespace RenreLin.Functions.Convertor
{
    public class ConvertorToEMFunction : ConvertorBase
    {
        public override string GenerateTargetFunction(FFMappingFunction fullfunction)
        {
            if (fullfunction != null)
            {
                StringBuilder sb = new StringBuilder();
                string functionName = string.Empty;
                if (fullfunction.TargetFunction != null)
                {
                    if (fullfunction.TargetFunction.TargetParameters != null)
                    {
                        foreach (FFMappingFunctionTargetFunctionTargetParameter item in fullfunction.TargetFunction.TargetParameters)
                        {
                            //如果是需要对应到Project指标的，则进行转换
                            if (!string.IsNullOrEmpty(item.MappingFileName))
                            {
                                // A non-empty MappingFileName means the raw value is translated
                                // through that mapping file before it is written, instead of being
                                // appended as is.
                                sb.Append(WindItemEmIndicatorMapping.ReturnIndicator(item.Value, item.MappingFileName));
                            }
                            else
                            {
                                sb.Append(item.Value);
                            }
                            sb.Append(',');
                        }
                    }
                    functionName = fullfunction.TargetFunction.Name;
                }
                else
                {
                    if (fullfunction.Parameters != null)
                    {
                        foreach (FFMappingFunctionParameter item in fullfunction.Parameters)
                        {
                            sb.Append(item.Name);
                            sb.Append(',');
                        }
                    }
                    functionName = fullfunction.Name;
                }
                // Each argument is written with a comma after it, and the trailing commas are
                // trimmed here. So parameters "a" and "b" give "F(a,b)", and no parameters give
                // "F()".
                return string.Format("{0}({1})", functionName, sb.ToString().TrimEnd(new char[] { ',' }));
            }

            return null;
        }
        
    }
    
}
