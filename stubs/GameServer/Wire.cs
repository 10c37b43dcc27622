// Stand-in for the game's servers (not the real server): the client's wire format.
// A frame is u16 little-endian total length (header included) + u16 message id + body, at most
// 1024 bytes; every byte on the wire is XOR-ed with 0xA5 (NetSender does it on the client's side).
// Fields are little-endian; strings are either a 1-byte length + UTF-8 bytes (the client's
// WriteString) or a fixed-size zero-padded UTF-8 field (the client's WriteMultiByte).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public static class Wire
    {
        public const int HeadSize = 4;
        public const int MaxMsgSize = 1024;
        public const byte XorKey = 0xA5;

        public static void Xor(byte[] buf, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                buf[i] ^= XorKey;
            }
        }

        /// <summary>A whole frame as it goes on the wire (XOR-ed).</summary>
        public static byte[] Frame(short msgId, byte[] body)
        {
            int size = HeadSize + body.Length;
            if (size > MaxMsgSize)
            {
                throw new ArgumentException("message " + msgId + " too long: " + size);
            }
            byte[] frame = new byte[size];
            BitConverter.GetBytes((ushort)size).CopyTo(frame, 0);
            BitConverter.GetBytes(msgId).CopyTo(frame, 2);
            Array.Copy(body, 0, frame, HeadSize, body.Length);
            Xor(frame, 0, size);
            return frame;
        }
    }

    /// <summary>Cuts frames out of the XOR-ed byte stream, across reads.</summary>
    public class FrameCutter
    {
        private readonly List<byte> m_pending = new List<byte>();

        /// <summary>Adds bytes read from the socket; returns the whole frames now complete (id, body).
        /// A length below the header or above 1024 makes the stream unusable: it throws.</summary>
        public List<KeyValuePair<short, byte[]>> Add(byte[] buf, int count)
        {
            for (int i = 0; i < count; i++)
            {
                m_pending.Add((byte)(buf[i] ^ Wire.XorKey));
            }
            List<KeyValuePair<short, byte[]>> frames = new List<KeyValuePair<short, byte[]>>();
            while (m_pending.Count >= Wire.HeadSize)
            {
                int size = m_pending[0] | (m_pending[1] << 8);
                if (size < Wire.HeadSize || size > Wire.MaxMsgSize)
                {
                    throw new InvalidOperationException("bad frame length " + size);
                }
                if (m_pending.Count < size)
                {
                    break;
                }
                short id = (short)(m_pending[2] | (m_pending[3] << 8));
                byte[] body = m_pending.GetRange(Wire.HeadSize, size - Wire.HeadSize).ToArray();
                m_pending.RemoveRange(0, size);
                frames.Add(new KeyValuePair<short, byte[]>(id, body));
            }
            return frames;
        }
    }

    /// <summary>Builds a message body.</summary>
    public class MsgWriter
    {
        private readonly List<byte> m_buf = new List<byte>();

        public MsgWriter Byte(int v) { m_buf.Add((byte)v); return this; }
        public MsgWriter Short(int v) { m_buf.AddRange(BitConverter.GetBytes((short)v)); return this; }
        public MsgWriter Int(int v) { m_buf.AddRange(BitConverter.GetBytes(v)); return this; }
        public MsgWriter Int64(long v) { m_buf.AddRange(BitConverter.GetBytes(v)); return this; }

        /// <summary>Fixed-size zero-padded UTF-8 field (the client's WriteMultiByte / ReadMultiByte).</summary>
        public MsgWriter Fixed(string s, int size)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
            byte[] field = new byte[size];
            Array.Copy(bytes, field, Math.Min(bytes.Length, size));
            m_buf.AddRange(field);
            return this;
        }

        /// <summary>1-byte length + UTF-8 bytes (the client's WriteString / ReadLowStr).</summary>
        public MsgWriter LowStr(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
            m_buf.Add((byte)bytes.Length);
            m_buf.AddRange(bytes);
            return this;
        }

        public byte[] ToArray() { return m_buf.ToArray(); }
    }

    /// <summary>Reads a message body; reading past the end gives zeros, as the client's readers do.</summary>
    public class MsgReader
    {
        private readonly byte[] m_body;
        private int m_pos;

        public MsgReader(byte[] body) { m_body = body; }

        private bool Has(int n) { return m_pos + n <= m_body.Length; }

        public byte Byte()
        {
            byte v = Has(1) ? m_body[m_pos] : (byte)0;
            m_pos += 1;
            return v;
        }

        public short Short()
        {
            short v = Has(2) ? BitConverter.ToInt16(m_body, m_pos) : (short)0;
            m_pos += 2;
            return v;
        }

        public int Int()
        {
            int v = Has(4) ? BitConverter.ToInt32(m_body, m_pos) : 0;
            m_pos += 4;
            return v;
        }

        public long Int64()
        {
            long v = Has(8) ? BitConverter.ToInt64(m_body, m_pos) : 0L;
            m_pos += 8;
            return v;
        }

        /// <summary>Fixed-size zero-padded UTF-8 field (the client's WriteMultiByte).</summary>
        public string Fixed(int size)
        {
            int len = 0;
            while (len < size && Has(len + 1) && m_body[m_pos + len] != 0)
            {
                len++;
            }
            string s = Encoding.UTF8.GetString(m_body, m_pos, len);
            m_pos += size;
            return s;
        }

        public string LowStr()
        {
            if (!Has(1))
            {
                return string.Empty;
            }
            int len = m_body[m_pos];
            m_pos += 1;
            if (!Has(len))
            {
                return string.Empty;
            }
            string s = Encoding.UTF8.GetString(m_body, m_pos, len);
            m_pos += len;
            return s;
        }
    }
}
