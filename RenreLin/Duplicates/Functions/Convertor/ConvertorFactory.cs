using System;
using GalraNix.Entity;
using GalraNix.Helper;

namespace RenreLin.Functions.Convertor
{
    public class ConvertorFactory : Singleton<ConvertorFactory>
    {
        /// <summary>
        /// The class name is this namespace plus "ConvertorTo" plus the language; for example,
        /// "CSharp" gives RenreLin.Functions.Convertor.ConvertorToCSharp.
        /// </summary>
        readonly string CONVERTOR_CLASS_PREFIX = typeof(ConvertorFactory).FullName.Substring(0, typeof(ConvertorFactory).FullName.LastIndexOf(".")) + ".ConvertorTo";

        /// <summary>
        /// 每种语言生成相应的转换类
        /// </summary>
        /// <param name="language">不同的语言类型</param>
        /// <returns></returns>
        public ConvertorBase Create(string language)
        {
            ConvertorBase instance = null;
            try
            {
                // Type.GetType with true throws when the type is missing; the exception is logged
                // and rethrown as a plain Exception whose message holds the full original text.
                Type type = Type.GetType(CONVERTOR_CLASS_PREFIX + language, true);
                instance = (ConvertorBase)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                throw new Exception(ex.ToString());
            }
            return instance;
        }
    }
}
