/*
 * Parses JSON text into a list of ObjectParamter through one shared, self-clearing
 * OperationCacher. Each caller receives a fresh copy of the cached list.
 */
namespace GalraNix.Helper
{
    using System;
    using System.Collections.Generic;
    using LanraVel;
    using GalraNix.Entity;

    /// <summary>
    /// JSON参数反序列化
    /// </summary>
    public class JSONOperationCacher : OperationCacher
    {
        private static JSONOperationCacher sharedCacher = new JSONOperationCacher();

        private JSONOperationCacher()
            : base(true)
        {
            var function = new FunctionInvoker((para) =>
            {
                return JSONHelper.DeserializeObject<List<ObjectParamter>>(para);
            });
            base.SetOperation(function);
        }

        public static List<ObjectParamter> Deserialize(string methodId)
        {
            // The argument is both the cache key and the JSON text parsed on a miss. Returning a
            // copy means a caller's edits cannot change what later callers receive.
            var list = sharedCacher.Operate(methodId);
            return DeepClone(list);
        }

        private static List<ObjectParamter> DeepClone(List<ObjectParamter> originalData)
        {
            // Only the seven properties set below are carried over into each new object, and a
            // null input gives null.
            if (originalData == null) return null;
            var list = new List<ObjectParamter>(originalData.Count);
            foreach (var item in originalData)
            {
                var paraObject = new ObjectParamter();
                paraObject.DataType = item.DataType;
                paraObject.DefaultValue = item.DefaultValue;
                paraObject.IsHide = item.IsHide;
                paraObject.Name = item.Name;
                paraObject.ParaType = item.ParaType;
                paraObject.Sign = item.Sign;
                paraObject.Type = item.Type;
                list.Add(paraObject);
            }
            return list;
        }
    }
}
