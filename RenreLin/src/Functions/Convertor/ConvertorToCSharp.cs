/*
 * Renders a mapping function as a call expression such as "Name(a,b)". When a target function is
 * set, its name and parameters are used; otherwise the source function's own name and parameter
 * names are used.
 */
using System;
using System.Text;




namespace RenreLin.Functions.Convertor
{
    public class ConvertorToCSharp:ConvertorBase
    {
        #region ConvertorBase 成员

        public override string GenerateTargetFunction(OfficeData.FFMappingFunction fullfunction)
        {
            StringBuilder sb = new StringBuilder();
            string funName;
            if (fullfunction.TargetFunction != null)
            {
                if (fullfunction.TargetFunction.TargetParameters != null)
                {
                    foreach (var item in fullfunction.TargetFunction.TargetParameters)
                    {
                        // A target parameter with no SubRelatedParameters contributes its literal
                        // Value, and one with related sub-parameters is referenced by Name.
                        sb.Append(string.IsNullOrEmpty(item.SubRelatedParameters) ? item.Value : item.Name);
                        sb.Append(',');
                    }
                }
                funName = fullfunction.TargetFunction.Name;
            }
            else
            {
                if (fullfunction.Parameters != null)
                {
                    foreach (var item in fullfunction.Parameters)
                    {
                        sb.Append(item.Name);
                        sb.Append(',');
                    }
                }
                funName = fullfunction.Name;
            }

            // The loop leaves a trailing comma that is trimmed here, so parameters a and b give
            // "a,b," and then "Foo(a,b)". With no parameters, or a null list, the result is
            // "Foo()".
            return string.Format("{0}({1})", funName, sb.ToString().TrimEnd(','));
        }

        #endregion
    }
}
