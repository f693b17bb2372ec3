/*
 * Generic contract pairing reading a T from a BinaryReader with writing to a BinaryWriter.
 */
namespace ZalroVo.Entity
{
    using System.IO;

    public interface IRetrive<T>
    {
        T DeSerialize(BinaryReader br);
        void Serialize(BinaryWriter bw);
    }
}
