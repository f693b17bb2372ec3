/*
 * Builds SQL text by treating a clause as a Velocity template whose variables are the given
 * parameters. A JSON parameter string is deserialized, and each non-empty default value is first
 * resolved through GetMethodInfo.GetToolsMethodValue; a ready list skips that step. Both overloads
 * then call ConvertParameter, which doubles single quotes, wraps date-like values in TO_DATE and
 * renders the clause.
 */
using LanraVel;
using Newtonsoft.Json;
using NVelocity;
using NVelocity.App;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace LordeRex
{
    /// <summary>
    /// 创建Sql对象（内含参数替换等处理）
    /// </summary>
   public static class CreateSql
    {
       /// <summary>
       /// 通过SQL附加参数串 生成SQL
       /// </summary>
       /// <param name="clause"></param>
       /// <param name="parameter"></param>
       /// <returns></returns>
       public static string GetSql(string clause, string parameter)
       {
           // With no parameter string the clause is returned untouched, and no template evaluation
           // happens.
           if (string.IsNullOrEmpty(parameter))
           {
               return clause;
           }
           List<ObjectParamter> param = JsonConvert.DeserializeObject<List<ObjectParamter>>(parameter);
           foreach (var item in param)
           {
               //如果默认值为工具方法则取值
               if (!string.IsNullOrEmpty(item.DefaultValue.ToString()))
               {
                   // The resolved value replaces the default before substitution, so the template
                   // sees the result, not the raw text.
                   item.DefaultValue = GetMethodInfo.GetToolsMethodValue(item.DefaultValue.ToString());
               }
           }

           clause=ConvertParameter(clause, param);
           return clause;
       }

       /// <summary>
       /// 通过参数对象集合替换参数值
       /// </summary>
       /// <param name="clause"></param>
       /// <param name="parameter"></param>
       /// <returns></returns>
       public static string GetSql(string clause, List<ObjectParamter> parameter)
       {
           clause = ConvertParameter(clause, parameter);
           return clause;
       }

       /// <summary>
       /// 替换参数
       /// </summary>
       /// <param name="clause"></param>
       /// <param name="parameter"></param>
       /// <returns></returns>
       public static string ConvertParameter(string clause,List<ObjectParamter> parameter)
       {
            VelocityEngine velocity = new VelocityEngine();
            velocity.Init();
            VelocityContext context = new VelocityContext();
            MatchCollection matches;

            foreach (var item in parameter)
            {
                //支持日期格式化
                matches = Regex.Matches(item.DefaultValue.ToString(), @"[0-9]{4}(-[0-9]{2}){2}");
                // A value counts as a date if it contains four digits followed by two
                // dash-plus-two-digit groups anywhere. After quotes are doubled (a'b becomes
                // a''b), the whole value is wrapped as TO_DATE('value','yyyy-MM-dd'). Other values
                // go in without quotes, so the clause must supply its own.
                var value = item.DefaultValue.ToString().Replace("'", "''");
                if (matches.Count > 0)
                {
                    value = string.Format("TO_DATE('{0}','yyyy-MM-dd')", value);
                }

                context.Put(item.Name, value);
            }

            using (StringWriter write = new StringWriter())
            {
                // Each template reference to a parameter name renders as that parameter's value.
                velocity.Evaluate(context, write, null, clause);
                clause = write.GetStringBuilder().ToString();
                return clause;
            }
       }
    }
}
