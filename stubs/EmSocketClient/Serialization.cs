// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Decoding of object replies (EmDataType.Entity / DataSet), which travel BinaryFormatter-serialized.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace EmSocketClient
{
    public static class SerializeExtensions
    {
        public static T ToDeserialize<T>(this byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
                return (T)new BinaryFormatter().Deserialize(ms);
        }
    }
}
