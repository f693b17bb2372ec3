/*
 * Holds one macro indicator together with its dated series of string values, and can return an
 * independent copy of itself.
 */
namespace ZalroVo.Entity
{
    using ZalroVo.Model.Enum;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;

    [Serializable]
    public class MacroIndicatorValue
    {
        public ZalroVo.Entity.MacroIndicator Indicator;
        public List<KeyValuePair<DateTime, string>> SeriesValues;

        /// <summary>
        /// Makes the copy by writing this object to a memory stream with DataContractSerializer and
        /// reading it straight back. The result is a newly built graph, not a shared reference, and
        /// callers must cast the returned object.
        /// </summary>
        public object Clone()
        {
            object obj2;
            using (MemoryStream stream = new MemoryStream(0x5f5e0ff))
            {
                DataContractSerializer serializer = new DataContractSerializer(this.GetType());
                serializer.WriteObject(stream, this);
                stream.Seek(0L, SeekOrigin.Begin);
                obj2 = serializer.ReadObject(stream);
                stream.Close();
            }
            return obj2;
        }
    }
}
