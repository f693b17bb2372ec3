/*
 * Creates algorithm objects by class name through reflection, and defines TAXEDRR, which scales a
 * value by one minus a rate.
 */
using System;
using GaldaLix.OfficeData;
using System.Collections;


namespace RenreLin.Matlab.MatlabDepot
{
    public class Factory
    {
        #region Private Instance Creation

        /// <summary>
        /// 创建一个实例，根据函数名称
        /// </summary>
        /// <param name="modelName">注册的函数名称</param>
        /// <returns>针对所提供函数的实例化对象</returns>
        public static IAlgorithm Create(string modelName)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("RenreLin");
            // Example: "TAXEDRR" becomes "RenreLin.Matlab.MatlabDepot.TAXEDRR". An unknown name
            // makes CreateInstance return null, so the result is null.
            string className = String.Format("{0}.Matlab.MatlabDepot.{1}", assembly.GetName(true).Name, modelName);
            return (IAlgorithm)assembly.CreateInstance(className);
        }
        #endregion
    }

    public class TAXEDRR : IAlgorithm
    {
        #region IModel 成员
        public Hashtable Run(object[] param)
        {
            return taxedrr(param);
        }
        #endregion

        #region
        private Hashtable taxedrr(object[] param)
        {
            double finalData = 0;
            double contrastData = 0;
            double result = 0;

            // Fewer than two values, or values that do not parse as doubles, throw. A null element
            // throws on ToString.
            if (param.Length < 2 ||
                !double.TryParse(param[0].ToString(), out finalData) ||
                !double.TryParse(param[1].ToString(), out contrastData))
            {
                throw new Exception("a Parameter is incorrect");
            }
            // Example: 100 and 0.25 give 75, returned under key "R".
            result = finalData * (1 - contrastData);
            return new Hashtable { { "R", result } };
        }


        #endregion
    }
}
