/*
 * Declares a member that receives decoder properties as a raw byte array.
 */
namespace ZenraBex.SevenZip
{
    public interface ISetDecoderProperties
    {
        void SetDecoderProperties(byte[] properties);
    }
}
