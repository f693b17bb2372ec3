using System;
using Newtonsoft.Json;

namespace LanraVel
{
    /// <summary>
    /// JSON序列化 (Newtonsoft.Json with its default settings).
    /// </summary>
    public static class JSONHelper
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        /// <summary>
        /// Without a type the result is Newtonsoft's own tree (JObject/JArray) or a plain value.
        /// </summary>
        public static object DeserializeObject(string value)
        {
            return JsonConvert.DeserializeObject(value);
        }

        public static object DeserializeObject(Type type, string value)
        {
            return JsonConvert.DeserializeObject(value, type);
        }
    }
}
