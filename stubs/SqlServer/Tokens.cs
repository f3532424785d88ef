// Stand-in for SQL Server (see Program.cs): the TDS tokens of a reply, written little-endian.
// Result columns keep the type PostgreSQL reports: smallint/int/bigint as INTN, real/double as
// FLTN, boolean as BITN, timestamps as DATETIMN; every other type is sent as NVARCHAR(4000) text.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    internal class Tokens
    {
        private readonly MemoryStream data = new MemoryStream();

        public byte[] ToArray() => data.ToArray();

        public void Append(Tokens other) => Raw(other.ToArray());

        public void Raw(params byte[] bytes) => data.Write(bytes, 0, bytes.Length);

        private void UShort(int value) => Raw((byte)value, (byte)(value >> 8));

        public void Token(byte token, byte[] body)
        {
            Raw(token);
            UShort(body.Length);
            Raw(body);
        }

        public static byte[] BVarChar(string text)
        {
            var bytes = Encoding.Unicode.GetBytes(text);
            var result = new byte[bytes.Length + 1];
            result[0] = (byte)text.Length;
            bytes.CopyTo(result, 1);
            return result;
        }

        public static byte[] BVarByte(byte[] bytes)
        {
            var result = new byte[bytes.Length + 1];
            result[0] = (byte)bytes.Length;
            bytes.CopyTo(result, 1);
            return result;
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            var body = new MemoryStream();
            body.WriteByte(type);
            body.Write(newValue, 0, newValue.Length);
            body.Write(oldValue, 0, oldValue.Length);
            Token(0xE3, body.ToArray());
        }

        public Tokens Error(int number, byte severity, string message)
        {
            var body = new MemoryStream();
            body.Write(BitConverter.GetBytes(number), 0, 4);
            body.WriteByte(1);
            body.WriteByte(severity);
            var text = Encoding.Unicode.GetBytes(message);
            body.Write(BitConverter.GetBytes((ushort)message.Length), 0, 2);
            body.Write(text, 0, text.Length);
            var server = BVarChar("127.0.0.1");
            body.Write(server, 0, server.Length);
            body.WriteByte(0);
            body.Write(BitConverter.GetBytes(1), 0, 4);
            Token(0xAA, body.ToArray());
            return this;
        }

        public void Done(ushort status, ushort command, long rows)
        {
            Raw(0xFD);
            UShort(status);
            UShort(command);
            Raw(BitConverter.GetBytes(rows));
        }

        public Type[] ColumnMetadata(IDataRecord reader)
        {
            var kinds = new Type[reader.FieldCount];
            Raw(0x81);
            UShort(kinds.Length);
            for (int i = 0; i < kinds.Length; i++)
            {
                var kind = reader.GetFieldType(i);
                Raw(0, 0, 0, 0, 0x01, 0x00);
                if (kind == typeof(short)) Raw(0x26, 2);
                else if (kind == typeof(int)) Raw(0x26, 4);
                else if (kind == typeof(long)) Raw(0x26, 8);
                else if (kind == typeof(float)) Raw(0x6D, 4);
                else if (kind == typeof(double)) Raw(0x6D, 8);
                else if (kind == typeof(bool)) Raw(0x68, 1);
                else if (kind == typeof(DateTime)) Raw(0x6F, 8);
                else
                {
                    // Any type not listed goes out as NVARCHAR(4000) text, and Row cuts longer
                    // values at 4000 characters; SQL Server sends decimal, nvarchar(max) and its
                    // other types as they are.
                    kind = typeof(string);
                    Raw(0xE7, 0x40, 0x1F);
                    Raw(0x09, 0x04, 0xD0, 0x00, 0x34);
                }
                kinds[i] = kind;
                Raw(BVarChar(reader.GetName(i)));
            }
            return kinds;
        }

        public void Row(IDataRecord reader, Type[] kinds)
        {
            Raw(0xD1);
            for (int i = 0; i < kinds.Length; i++)
            {
                object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                var kind = kinds[i];
                if (kind == typeof(string))
                {
                    if (value == null) { UShort(0xFFFF); continue; }
                    string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                    if (text.Length > 4000) text = text.Substring(0, 4000);
                    UShort(text.Length * 2);
                    Raw(Encoding.Unicode.GetBytes(text));
                    continue;
                }
                if (value == null) { Raw(0); continue; }
                byte[] bytes;
                if (kind == typeof(short)) bytes = BitConverter.GetBytes((short)value);
                else if (kind == typeof(int)) bytes = BitConverter.GetBytes((int)value);
                else if (kind == typeof(long)) bytes = BitConverter.GetBytes((long)value);
                else if (kind == typeof(float)) bytes = BitConverter.GetBytes((float)value);
                else if (kind == typeof(double)) bytes = BitConverter.GetBytes((double)value);
                else if (kind == typeof(bool)) bytes = new[] { (byte)((bool)value ? 1 : 0) };
                else
                {
                    // DATETIME: days since 1900-01-01, then the time of day in 1/300 seconds.
                    var time = (DateTime)value;
                    bytes = new byte[8];
                    BitConverter.GetBytes((int)(time.Date - new DateTime(1900, 1, 1)).TotalDays).CopyTo(bytes, 0);
                    BitConverter.GetBytes((uint)(time.TimeOfDay.Ticks * 300 / TimeSpan.TicksPerSecond)).CopyTo(bytes, 4);
                }
                Raw((byte)bytes.Length);
                Raw(bytes);
            }
        }
    }
}
