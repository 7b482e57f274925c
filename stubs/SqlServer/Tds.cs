// Stand-in for SQL Server, used by the tests and the example only; the real database belongs to the host ERP.
// TDS 7.4 encoding: reading request fields and RPC parameter values, writing response tokens.
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServer
{
    enum ColType { Bit, Int, BigInt, Float, Decimal, NVarChar, DateTime }

    class Column
    {
        public string Name;
        public ColType Type;
        public byte Prec = 18, Scale = 4;
        public bool Max;
    }

    /// <summary>Little-endian reader over one request message.</summary>
    class TdsReader
    {
        readonly byte[] b;
        public int Pos;
        public TdsReader(byte[] data) { b = data; }
        public bool Eof => Pos >= b.Length;
        public byte Peek => b[Pos];
        public byte Byte() => b[Pos++];
        public ushort UShort() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
        public int Int() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
        public long Long() { Pos += 8; return BitConverter.ToInt64(b, Pos - 8); }
        public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
        public string UStr(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
        public string BVarChar() => UStr(Byte());
        public void SkipAllHeaders() => Pos += BitConverter.ToInt32(b, Pos);
        public string Rest() => Encoding.Unicode.GetString(b, Pos, b.Length - Pos);

        /// <summary>TYPE_INFO followed by the value, as SqlClient sends RPC parameters; null for NULL.</summary>
        public object TypedValue()
        {
            byte t = Byte();
            switch (t)
            {
                case 0x30: return (int)Byte();
                case 0x34: return (int)(short)UShort();
                case 0x38: return Int();
                case 0x7F: return Long();
                case 0x32: return Byte() != 0;
                case 0x3B: case 0x3E: case 0x3A: case 0x3D: case 0x7A: case 0x3C:
                    return Fixed(t, t == 0x3E || t == 0x3D || t == 0x3C ? 8 : 4);
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    { Byte(); int n = Byte(); return n == 0 ? null : Fixed(t, n); }
                case 0x6A: case 0x6C:
                    { Byte(); Byte(); int scale = Byte(); int n = Byte(); return n == 0 ? null : (object)Decimal(n, scale); }
                case 0x28:
                    { int n = Byte(); return n == 0 ? null : (object)Date3(); }
                case 0x29: case 0x2A: case 0x2B:
                    { int scale = Byte(); int n = Byte(); return n == 0 ? null : Time(t, n, scale); }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = UShort();
                        Encoding enc = t == 0xE7 || t == 0xEF ? Encoding.Unicode : t == 0xA7 || t == 0xAF ? Collation() : null;
                        if (enc == Encoding.Unicode) Bytes(5);
                        byte[] data;
                        if (max == 0xFFFF) data = Plp();
                        else { int n = UShort(); data = n == 0xFFFF ? null : Bytes(n); }
                        return data == null || enc == null ? data : (object)enc.GetString(data);
                    }
                case 0x63: case 0x23: case 0x22:
                    {
                        Int();
                        Encoding enc = t == 0x63 ? Encoding.Unicode : t == 0x23 ? Collation() : null;
                        if (enc == Encoding.Unicode) Bytes(5);
                        int n = Int();
                        if (n == -1) return null;
                        var data = Bytes(n);
                        return enc == null ? data : (object)enc.GetString(data);
                    }
                // Parameter types outside this list, such as xml or table-valued parameters, are
                // refused here, while SQL Server accepts them.
                default: throw new SqlError("Parameter type 0x" + t.ToString("X2") + " is not supported.");
            }
        }

        object Fixed(byte t, int n)
        {
            switch (t)
            {
                case 0x26: return n == 1 ? Byte() : n == 2 ? (short)UShort() : n == 4 ? Int() : (object)Long();
                case 0x68: return Byte() != 0;
                case 0x24: return new Guid(Bytes(16));
                case 0x6D: case 0x3B: case 0x3E:
                    return n == 4 ? BitConverter.ToSingle(Bytes(4), 0) : (object)BitConverter.ToDouble(Bytes(8), 0);
                case 0x6E: case 0x7A: case 0x3C:
                    if (n == 4) return Int() / 10000m;
                    long hi = Int(); return ((hi << 32) | (uint)Int()) / 10000m;
                default: // datetime / smalldatetime
                    if (n == 4) { int d = UShort(); return new DateTime(1900, 1, 1).AddDays(d).AddMinutes(UShort()); }
                    int days = Int(); long t300 = (uint)Int();
                    return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(t300 * 10000000.0 / 300));
            }
        }

        decimal Decimal(int n, int scale)
        {
            bool positive = Byte() != 0;
            var mag = new byte[16];
            Buffer.BlockCopy(b, Pos, mag, 0, Math.Min(n - 1, 16)); Pos += n - 1;
            return new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), !positive, (byte)scale);
        }

        DateTime Date3() { var d = Bytes(3); return new DateTime(1, 1, 1).AddDays(d[0] | d[1] << 8 | d[2] << 16); }

        object Time(byte t, int n, int scale)
        {
            int tl = n - (t == 0x29 ? 0 : t == 0x2A ? 3 : 5);
            var tb = new byte[8];
            Buffer.BlockCopy(b, Pos, tb, 0, tl); Pos += tl;
            long ticks = BitConverter.ToInt64(tb, 0) * (long)Math.Pow(10, 7 - scale);
            if (t == 0x29) return new TimeSpan(ticks);
            var dt = Date3().AddTicks(ticks);
            return t == 0x2A ? dt : dt.AddMinutes((short)UShort());
        }

        byte[] Plp()
        {
            if (Long() == -1) return null;
            var ms = new MemoryStream();
            for (int n = Int(); n != 0; n = Int()) ms.Write(Bytes(n), 0, n);
            return ms.ToArray();
        }

        Encoding Collation()
        {
            var c = Bytes(5);
            int lcid = (c[0] | c[1] << 8 | c[2] << 16) & 0xFFFFF;
            try { return Encoding.GetEncoding(c[4] != 0 || lcid == 0 ? 1252 : CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage); }
            catch (Exception) { return Encoding.GetEncoding(28591); }
        }
    }

    /// <summary>Builds a response message out of TDS tokens.</summary>
    class TdsWriter
    {
        public const int DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
        public const int MORE = 0x01, ERROR = 0x02, COUNT = 0x10, ATTN = 0x20;
        // Latin1_General_CI_AS: LCID 0x409, ignore case/kana/width, sort id 0.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x00 };
        readonly MemoryStream ms = new MemoryStream();

        public byte[] ToArray() => ms.ToArray();
        public void Byte(int v) => ms.WriteByte((byte)v);
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) => Raw(BitConverter.GetBytes(v));
        public void Long(long v) => Raw(BitConverter.GetBytes(v));
        public void Raw(byte[] b) => ms.Write(b, 0, b.Length);
        public void BVarChar(string s) { Byte(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public void LoginAck()
        {
            const string prog = "Microsoft SQL Server";
            Byte(0xAD); UShort(1 + 4 + 1 + prog.Length * 2 + 4);
            Byte(1); Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            BVarChar(prog); Raw(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void EnvChange(int type, string nv, string ov)
        {
            Byte(0xE3); UShort(3 + 2 * (nv.Length + ov.Length)); Byte(type); BVarChar(nv); BVarChar(ov);
        }

        public void EnvChange(int type, byte[] nv, byte[] ov)
        {
            Byte(0xE3); UShort(3 + nv.Length + ov.Length); Byte(type);
            Byte(nv.Length); Raw(nv); Byte(ov.Length); Raw(ov);
        }

        public void CollationChange() => EnvChange(7, Collation, new byte[0]);

        public void Done(int token, int status, int curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void ReturnStatus(int v) { Byte(0x79); Int(v); }

        public void Error(string msg, int number = 50000)
        {
            if (msg.Length > 4000) msg = msg.Substring(0, 4000);
            Byte(0xAA); UShort(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + 1 + 4);
            // Every error goes out with state 1 and class 16, and as number 50000 unless a caller
            // passes another, whereas SQL Server reports each error's own number, state and
            // severity.
            Int(number); Byte(1); Byte(16);
            UShort(msg.Length); Raw(Encoding.Unicode.GetBytes(msg));
            // The server and procedure names are sent empty and the line number is always 1,
            // unlike SQL Server, which fills them from the failing statement.
            Byte(0); Byte(0); Int(1);
        }

        /// <summary>COLMETADATA and ROW tokens; built aside so that a failure leaves no half-written token.</summary>
        public void Result(Column[] cols, System.Collections.Generic.List<object[]> rows)
        {
            var t = new TdsWriter();
            t.WriteResult(cols, rows);
            Raw(t.ToArray());
        }

        void WriteResult(Column[] cols, System.Collections.Generic.List<object[]> rows)
        {
            Byte(0x81); UShort(cols.Length);
            foreach (var c in cols)
            {
                // Every column is described as nullable, whereas SQL Server sets this flag from
                // the column's definition.
                Int(0); UShort(0x0001); // user type, flags: nullable
                switch (c.Type)
                {
                    case ColType.Bit: Byte(0x68); Byte(1); break;
                    case ColType.Int: Byte(0x26); Byte(4); break;
                    case ColType.BigInt: Byte(0x26); Byte(8); break;
                    case ColType.Float: Byte(0x6D); Byte(8); break;
                    case ColType.DateTime: Byte(0x6F); Byte(8); break;
                    case ColType.Decimal: Byte(0x6A); Byte(17); Byte(c.Prec); Byte(c.Scale); break;
                    // Text columns always carry this one fixed collation and, when not MAX, a
                    // maximum of 8000 bytes whatever their declared size, while SQL Server reports
                    // each column's own collation and length.
                    default: Byte(0xE7); UShort(c.Max ? 0xFFFF : 8000); Raw(Collation); break;
                }
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
            foreach (var row in rows)
            {
                Byte(0xD1);
                for (int i = 0; i < cols.Length; i++) Value(cols[i], row[i]);
            }
        }

        void Value(Column c, object v)
        {
            if (v == null)
            {
                if (c.Type != ColType.NVarChar) Byte(0);
                else if (c.Max) Long(-1);
                else UShort(0xFFFF);
                return;
            }
            switch (c.Type)
            {
                case ColType.Bit: Byte(1); Byte((bool)v ? 1 : 0); break;
                case ColType.Int: Byte(4); Int((int)v); break;
                case ColType.BigInt: Byte(8); Long((long)v); break;
                case ColType.Float: Byte(8); Raw(BitConverter.GetBytes((double)v)); break;
                case ColType.DateTime:
                    {
                        var dt = (DateTime)v;
                        int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                        long t300 = (long)Math.Round((dt - dt.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (t300 >= 25920000) { days++; t300 = 0; }
                        Byte(8); Int(days); Int((int)t300);
                        break;
                    }
                case ColType.Decimal:
                    {
                        var d = Math.Round((decimal)v, Math.Min((int)c.Scale, 28), MidpointRounding.AwayFromZero);
                        int[] bits = decimal.GetBits(d);
                        int cur = (bits[3] >> 16) & 0xFF;
                        var m = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                        m = c.Scale >= cur ? m * BigInteger.Pow(10, c.Scale - cur) : m / BigInteger.Pow(10, cur - c.Scale);
                        var raw = m.ToByteArray();
                        var mag = new byte[16];
                        Array.Copy(raw, mag, Math.Min(raw.Length, 16));
                        Byte(17); Byte(bits[3] < 0 ? 0 : 1); Raw(mag);
                        break;
                    }
                default:
                    {
                        var bytes = Encoding.Unicode.GetBytes((string)v);
                        if (!c.Max) { UShort(bytes.Length); Raw(bytes); break; }
                        Long(bytes.Length);
                        if (bytes.Length > 0) { Int(bytes.Length); Raw(bytes); }
                        Int(0);
                        break;
                    }
            }
        }
    }
}
