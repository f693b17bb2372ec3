/*
 * Base for converters that turn a function string into target text: parse it with a parser from
 * ParserFactory, fill linked target parameters from the source parameters in BuildFullFunction,
 * then let the subclass render the result in GenerateTargetFunction(FFMappingFunction). The string
 * overload of BuildFullFunction uses the MappingFunction parser, while the string overload of
 * GenerateTargetFunction uses the TargetFunction parser.
 */
using System;
using RenreLin.OfficeData;
using RenreLin.Functions.Parser;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;

namespace RenreLin.Functions.Convertor
{
    public abstract class ConvertorBase
    {
        #region Public

        /// <summary>
        /// 从指定函数字符串，生成完整的函数对象（指标代碼、指标名稱、參數、描述等）
        /// </summary>
        public FFMappingFunction BuildFullFunction(string functionString, string category)
        {
            FFMappingFunction ffFunction = Singleton<ParserFactory>.Instance.Create(FunctionType.MappingFunction.ToString()).Parse(functionString, category);
            return BuildFullFunction(ffFunction);
        }

        /// <summary>
        /// 构建完整的函数对象（指标代碼、指标名稱、參數、描述等）
        /// </summary>
        public FFMappingFunction BuildFullFunction(FFMappingFunction function)
        {
            // The function is changed in place and the same object is returned; null comes back as
            // null.
            if (function != null)
            {
                if (function.TargetFunction != null && function.TargetFunction.TargetParameters != null)
                {
                    foreach (FFMappingFunctionTargetFunctionTargetParameter targetParameter in function.TargetFunction.TargetParameters)
                    {
                        if (!string.IsNullOrEmpty(targetParameter.SubRelatedParameters))
                        {
                            // SubRelatedParameters is start or start,count over the source
                            // Parameters; a missing count means 1 and -1 means up to the end. E.g.
                            // 1,-1 with four parameters a,b,c,d gives start 1, count 3 and Value
                            // b,c,d.
                            string[] index = targetParameter.SubRelatedParameters.Split(',');
                            int start = Convert.ToInt32(index[0]);
                            int count = index.Length >= 2 ? Convert.ToInt32(index[1]) : 1;
                            if (count == -1)
                            {
                                count = function.Parameters.Length - start;
                            }
                            // The name is that of Parameters[start]; the values of all count
                            // parameters are joined with ','.
                            for (int j = start; j < start + count; j++)
                            {
                                targetParameter.Name = function.Parameters[start].Name;
                                targetParameter.Value = j == start ? function.Parameters[j].Value : targetParameter.Value + "," + function.Parameters[j].Value;
                            }
                        }
                    }
                }
            }
            return function;
        }

        /// <summary>
        /// 字段转换，如：函数wsi变成w_pq_choice_indexcode,带参数如wsi(w_ev_ebitda,1,D)字段将转换成w_pq_choice_indexcode(w_ev_ebitda,1,D)
        /// </summary>
        public virtual string GenerateTargetFunction(string functionString, string category)
        {
            // Parsing, filling and rendering must run in this order, since subclasses read the
            // Value and Name that BuildFullFunction writes.
            FFMappingFunction ffFunction = Singleton<ParserFactory>.Instance.Create(FunctionType.TargetFunction.ToString()).Parse(functionString, category);
            return GenerateTargetFunction(BuildFullFunction(ffFunction));
        }

        /// <summary>
        /// 条件转换，如：函数wsi(w_ev_ebitda,1,D)转换成：当取w_ev_ebitda以及1以及D时，返回USIND2005
        /// </summary>
        public abstract string GenerateTargetFunction(FFMappingFunction fullfunction);
        #endregion
    }
}
