using System;
using GalraNix.Globals;
using GalraNix.Helper;

namespace RenreLin.Functions.Convertor
{
    public class ConvertorFactory : GalraNix.Entity.Singleton<ConvertorFactory>
    {
        /// <summary>
        /// This is the namespace of this class plus ".ConvertorTo", so language "X" resolves to
        /// "RenreLin.Functions.Convertor.ConvertorToX".
        /// </summary>
        private readonly string CONVERTOR_CLASS_PREFIX = typeof(ConvertorFactory).FullName.Substring(0, typeof(ConvertorFactory).FullName.LastIndexOf(".")) + ".ConvertorTo";

        /// <summary>
        /// 获取一个算法对象
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public ConvertorBase Create(string language)
        {
            ConvertorBase convertor = null;
            try
            {
                // Without an assembly-qualified name, GetType searches only this assembly and
                // mscorlib. The class must live here and have a public parameterless constructor.
                Type type = Type.GetType(CONVERTOR_CLASS_PREFIX + language, true);
                convertor = (ConvertorBase)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // Any failure is logged and rethrown with the original text, so callers never
                // receive null.
                throw new Exception(ex.ToString());
            }

            return convertor;
        }
    }
}
