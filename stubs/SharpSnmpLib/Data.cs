// Stand-in for the SNMP library that the service uses and no registry here serves: only the members
// that the service calls. It decodes SNMP v1 and v2c messages (BER); it decodes no SNMPv3 message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Lextm.SharpSnmpLib
{
    /// <summary>A value of a variable binding.</summary>
    public interface ISnmpData
    {
    }

    public sealed class OctetString : ISnmpData
    {
        private readonly byte[] raw;

        public OctetString(byte[] raw)
        {
            this.raw = raw;
        }

        public OctetString(string content) : this(content, Encoding.UTF8.CodePage)
        {
        }

        /// <summary>The text in the given code page; 0 is the system's default.</summary>
        public OctetString(string content, int codePage) : this(Encoding.GetEncoding(codePage).GetBytes(content))
        {
        }

        public override bool Equals(object obj)
        {
            OctetString other = obj as OctetString;
            return other != null && raw.SequenceEqual(other.raw);
        }

        public override int GetHashCode()
        {
            return raw.Aggregate(17, (hash, b) => hash * 31 + b);
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(raw);
        }
    }

    public sealed class ObjectIdentifier : ISnmpData
    {
        private readonly uint[] ids;

        public ObjectIdentifier(uint[] ids)
        {
            this.ids = ids;
        }

        public uint[] ToNumerical()
        {
            return ids;
        }

        public override string ToString()
        {
            return string.Join(".", ids);
        }
    }

    /// <summary>Integer, counter, gauge, time ticks, IP address, null and other plain values.</summary>
    internal sealed class ScalarData : ISnmpData
    {
        private readonly string text;

        internal ScalarData(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public sealed class Variable
    {
        /// <summary>
        /// Internal here, so only the decoder makes variables, unlike the library, whose Variable
        /// constructor is public.
        /// </summary>
        internal Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id;
            Data = data;
        }

        public ObjectIdentifier Id { get; private set; }
        public ISnmpData Data { get; private set; }

        public override string ToString()
        {
            return Id + " = " + Data;
        }
    }

    /// <summary>Reads BER elements: a tag, a length, then the contents.</summary>
    internal sealed class BerReader
    {
        private readonly byte[] data;
        private int pos;
        private readonly int end;

        internal BerReader(byte[] data, int start, int end)
        {
            this.data = data;
            pos = start;
            this.end = end;
        }

        internal int Position
        {
            get { return pos; }
        }

        internal bool More
        {
            get { return pos < end; }
        }

        /// <summary>Reads the next element and returns its tag; its contents are at [start, start + length).</summary>
        internal byte Next(out int start, out int length)
        {
            byte tag = data[pos++];
            length = data[pos++];
            if (length > 0x7F)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[pos++];
            }
            start = pos;
            pos += length;
            if (pos > end)
                throw new FormatException("BER element runs past its end");
            return tag;
        }

        internal BerReader Enter(byte expectedTag)
        {
            int start, length;
            byte tag = Next(out start, out length);
            if (tag != expectedTag)
                throw new FormatException("Expected tag " + expectedTag + ", found " + tag);
            return new BerReader(data, start, start + length);
        }

        internal long ReadInteger()
        {
            int start, length;
            byte tag = Next(out start, out length);
            return Integer(start, length, tag == 0x02);
        }

        internal ObjectIdentifier ReadOid()
        {
            int start, length;
            Next(out start, out length);
            return Oid(start, length);
        }

        /// <summary>
        /// Integers, counters, gauges, time ticks, IP addresses and nulls all come back as
        /// ScalarData text, and any other tag as hex bytes, unlike the library, which gives typed
        /// values such as Integer32, Counter32, Gauge32, TimeTicks, IP and Null.
        /// </summary>
        internal ISnmpData ReadData()
        {
            int start, length;
            byte tag = Next(out start, out length);
            switch (tag)
            {
                case 0x02:
                    return new ScalarData(Integer(start, length, true).ToString());
                case 0x04:
                    return new OctetString(data.Skip(start).Take(length).ToArray());
                case 0x05:
                    return new ScalarData("Null");
                case 0x06:
                    return Oid(start, length);
                case 0x40:
                    return new ScalarData(new IPAddress(data.Skip(start).Take(length).ToArray()).ToString());
                case 0x41:
                case 0x42:
                case 0x43:
                case 0x46:
                    return new ScalarData(Integer(start, length, false).ToString());
                default:
                    return new ScalarData(BitConverter.ToString(data, start, length));
            }
        }

        internal IList<Variable> ReadVariables()
        {
            BerReader list = Enter(0x30);
            List<Variable> variables = new List<Variable>();
            while (list.More)
            {
                BerReader binding = list.Enter(0x30);
                variables.Add(new Variable(binding.ReadOid(), binding.ReadData()));
            }
            return variables;
        }

        private long Integer(int start, int length, bool signed)
        {
            long value = signed && length > 0 && data[start] >= 0x80 ? -1 : 0;
            for (int i = 0; i < length; i++)
                value = (value << 8) | data[start + i];
            return value;
        }

        private ObjectIdentifier Oid(int start, int length)
        {
            List<uint> ids = new List<uint>();
            uint sub = 0;
            for (int i = start; i < start + length; i++)
            {
                sub = (sub << 7) | (uint)(data[i] & 0x7F);
                if ((data[i] & 0x80) != 0)
                    continue;
                if (ids.Count == 0)
                {
                    ids.Add(Math.Min(sub / 40, 2));
                    ids.Add(sub - ids[0] * 40);
                }
                else
                    ids.Add(sub);
                sub = 0;
            }
            return new ObjectIdentifier(ids.ToArray());
        }
    }
}
