// Stand-in for the product's quote server, which cannot be had here.
// On the connection (LanraVel.EMTcpClient, EmQTCP.ConnectManager): after the server's ASCII "EMSuccess", each way a
// stream of transport frames: Int32 big-endian length N, Byte sequence number (0..255 round, per direction),
// then N bytes of one packet. A packet is what the quote core's DataPacket writes and reads (little endian):
// Int32 Len (bytes after it), Byte family, UInt16 function, Int32 MsgId, Byte flags (bit0 push/subscribe,
// bit1 cancel), then the body.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace QuoteServer
{
    public class Frame
    {
        public const int HeaderLength = 12;
        public const byte FlagPush = 0x01;
        public const byte FlagCancel = 0x02;

        public byte Family;
        public int Function;
        public int MsgId;
        public byte Flags;
        public byte[] Body = new byte[0];

        public bool IsPush
        {
            get { return (Flags & FlagPush) != 0; }
        }

        public bool IsCancel
        {
            get { return (Flags & FlagCancel) != 0; }
        }

        /// <summary>Reads the packet of one transport frame; null at the end of the stream.</summary>
        public static Frame Read(Stream stream)
        {
            byte[] head = ReadExactly(stream, 5);
            if (head == null)
                return null;
            int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0));
            if (length < HeaderLength)
                throw new InvalidDataException("packet length " + length);
            byte[] packet = ReadExactly(stream, length);
            return packet == null ? null : Parse(packet);
        }

        /// <summary>A packet from its bytes (Len included).</summary>
        public static Frame Parse(byte[] bytes)
        {
            const int at = 4;
            Frame frame = new Frame
            {
                Family = bytes[at],
                Function = BitConverter.ToUInt16(bytes, at + 1),
                MsgId = BitConverter.ToInt32(bytes, at + 3),
                Flags = bytes[at + 7],
            };
            frame.Body = new byte[bytes.Length - at - 8];
            Array.Copy(bytes, at + 8, frame.Body, 0, frame.Body.Length);
            return frame;
        }

        /// <summary>The transport frame carrying this packet.</summary>
        public byte[] ToTransport(byte sequence)
        {
            byte[] packet = ToBytes();
            byte[] frame = new byte[packet.Length + 5];
            Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(packet.Length)), 0, frame, 0, 4);
            frame[4] = sequence;
            Buffer.BlockCopy(packet, 0, frame, 5, packet.Length);
            return frame;
        }

        /// <summary>The packet, Len included.</summary>
        public byte[] ToBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(HeaderLength - 4 + Body.Length);
                bw.Write(Family);
                bw.Write((ushort)Function);
                bw.Write(MsgId);
                bw.Write(Flags);
                bw.Write(Body);
                bw.Flush();
                return ms.ToArray();
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }
    }

    /// <summary>A body being written.</summary>
    public class BodyWriter : BinaryWriter
    {
        public BodyWriter() : base(new MemoryStream(), Encoding.ASCII)
        {
        }

        /// <summary>A short code as a fixed field of 7 ASCII bytes padded with NULs.</summary>
        public void WriteCode7(string shortCode)
        {
            byte[] field = new byte[7];
            byte[] code = Encoding.ASCII.GetBytes(shortCode);
            Array.Copy(code, field, Math.Min(code.Length, field.Length));
            Write(field);
        }

        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }
    }
}
