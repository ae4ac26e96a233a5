/*
 * Fixed-width binary helpers for the block files. Writer and Reader extend the framework binary
 * streams with an encoding, ASCII unless one is given, which is used for fixed-length string
 * fields. BlockHelper wraps them for string fields and for skipping or capturing raw bytes.
 * Strings are written zero-padded or cut to their field length and read back with NUL characters
 * stripped, so a round trip keeps only text that fits the field.
 */
using System;
using System.Text;
using System.IO;

namespace SystemEditor.MidaNor.Serialize
{
    class BinaryFormat
    {
        public BinaryFormat()
        {
        }
    }

    class BlockHelper
    {
        public const byte TRUE = 1;
        public const byte FALSE = 0;

        public static string ReadString(Reader bR, int length)
        {
            string text = bR.ReadString(length);
            // Reader.ReadString trims NULs only at the ends, while this also drops NUL characters
            // inside the text.
            return text.Replace("\0", "");
        }

        public static void WriteString(Writer bW, string data, int length)
        {
            bW.Write(data, length);
        }

        /// <summary>
        /// Reads a type word and discards it, then a size word, then exactly that many bytes, which
        /// are returned as the block body.
        /// </summary>
        public static byte[] ReadUnknownBlock(BinaryReader bR)
        {
            bR.ReadUInt16();
            ushort ueiBlockSize = bR.ReadUInt16();
            byte[] raw = new byte[ueiBlockSize];
            for (ushort i = 0; i < ueiBlockSize; i++)
            {
                raw[i] = (byte)bR.ReadByte();
            }
            return raw;
        }

        /// <summary>
        /// A zero or negative length reads nothing.
        /// </summary>
        public static void SkipBytes(Reader bR, int length)
        {
            for (int i = 0; i < length; i++)
            {
                bR.ReadByte();
            }
        }
    }

    public class Writer : BinaryWriter
    {
        private Encoding _encoding;
        public Writer(System.IO.Stream output)
            : base(output, System.Text.Encoding.ASCII)
        { _encoding = System.Text.Encoding.ASCII; }

        public Writer(System.IO.Stream output, System.Text.Encoding enc)
            : base(output, enc) { _encoding = enc; }

        /// <summary>
        /// Always writes exactly count bytes: "AB" with count 4 gives 41 42 00 00, and longer text
        /// is cut at count bytes.
        /// </summary>
        public void Write(string value, int count)
        {
            byte[] buf = new byte[count];
            if (value == null)
                value = String.Empty;
            byte[] strbuf = _encoding.GetBytes(value);
            int len = Math.Min(count, strbuf.Length);
            Array.Copy(strbuf, 0, buf, 0, len);
            this.Write(buf);
        }
    }

    public class Reader : BinaryReader
    {
        private Encoding _encoding;
        public Reader(System.IO.Stream input)
            : base(input, System.Text.Encoding.ASCII)
        { _encoding = System.Text.Encoding.ASCII; }

        public Reader(System.IO.Stream input, System.Text.Encoding enc)
            : base(input, enc) { _encoding = enc; }

        public string ReadString(int count)
        {
            byte[] buf = ReadBytes(count);
            string str = _encoding.GetString(buf);
            return str.Trim("\0".ToCharArray());
        }
    }

    public class Block : System.ICloneable
    {
        public static uint MHZ_UNIT = 1000000;

        #region ICloneable Members

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
