/*
 * Turns objects into JSON text and back using a default Json.NET JsonSerializer, writing into an
 * in-memory StringWriter and reading from a StringReader.
 */
namespace LorreLio.Models
{
    using Newtonsoft.Json;
    using System.IO;

    public class CustJsonHelper
    {
        public static string Serialize(object obj)
        {
            TextWriter writer = new StringWriter(new System.Text.StringBuilder());
            JsonWriter writer2 = new JsonTextWriter(writer);
            new JsonSerializer().Serialize(writer2, obj);
            return writer.ToString();
        }

        public static T DeSerialize<T>(string jsonText2)
        {
            JsonReader reader = new JsonTextReader(new StringReader(jsonText2));
            return (T)new JsonSerializer().Deserialize(reader, typeof(T));
        }
    }
}
