/*
 * Builds or reads message bodies. The empty constructor makes a writer over a growing stream, and
 * the byte-array one makes a reader over the given bytes, so each instance either only writes or
 * only reads. Integers are little-endian, as BinaryReader and BinaryWriter use.
 */
using System;
using System.IO;
using System.Text;

namespace Util
{
    /// <summary>
    /// Little-endian message body. Strings are an Int16 byte count followed by UTF-8.
    /// </summary>
    public class ByteBuffer
    {
        private MemoryStream stream;
        private BinaryReader reader;
        private BinaryWriter writer;

        public ByteBuffer()
        {
            stream = new MemoryStream();
            writer = new BinaryWriter(stream);
        }

        public ByteBuffer(byte[] data)
        {
            stream = new MemoryStream(data);
            reader = new BinaryReader(stream);
        }

        /// <summary>
        /// Returns every byte written so far, whatever the stream's position.
        /// </summary>
        public byte[] ToArray()
        {
            return stream.ToArray();
        }

        public void WriteByte(byte v) { writer.Write(v); }
        public void WriteInt16(short v) { writer.Write(v); }
        public void WriteUInt16(ushort v) { writer.Write(v); }
        public void WriteInt32(int v) { writer.Write(v); }
        public void WriteUInt32(uint v) { writer.Write(v); }

        public void WriteStringByInt16(string v)
        {
            // A null string is written as empty. The prefix counts UTF-8 bytes, not characters, so
            // "é" is written with length 2.
            byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
            writer.Write((short)bytes.Length);
            writer.Write(bytes);
        }

        public void ReadByte(out byte v) { v = reader.ReadByte(); }
        public void ReadInt16(out short v) { v = reader.ReadInt16(); }
        public void ReadUInt16(out ushort v) { v = reader.ReadUInt16(); }
        public void ReadInt32(out int v) { v = reader.ReadInt32(); }
        public void ReadUInt32(out uint v) { v = reader.ReadUInt32(); }
        public void ReadInt64(out long v) { v = reader.ReadInt64(); }

        public void ReadStringByInt16(out string v)
        {
            // Reads the length first and then that many bytes; ReadBytes returns fewer bytes if
            // the stream ends early.
            short length = reader.ReadInt16();
            v = Encoding.UTF8.GetString(reader.ReadBytes(length));
        }
    }
}
