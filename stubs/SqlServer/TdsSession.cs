// Stand-in for SQL Server (see Program.cs): one client connection speaking TDS 7.4 as Mono's
// System.Data.SqlClient does: pre-login (no encryption), LOGIN7, SQL batches and the
// transaction-manager requests of SqlTransaction, answered with the tokens LOGINACK, ENVCHANGE,
// COLMETADATA, ROW, DONE and ERROR. Every answer comes from the session's PostgreSQL connection.
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServer
{
    internal class TdsSession
    {
        private const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Reply = 0x04;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static long lastTransactionId;

        private readonly TcpClient client;
        private readonly Stream stream;
        private int packetSize = 4096;
        private NpgsqlConnection pg;
        private NpgsqlTransaction transaction;
        private long transactionId;

        public TdsSession(TcpClient client)
        {
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte status;
                byte[] message;
                byte type;
                while ((type = Read(out message, out status)) != 0)
                {
                    var reply = new Tokens();
                    // A pooled connection handed out again asks to be reset with its next request.
                    if ((status & 0x18) != 0 && pg != null)
                    {
                        // On a reset this stub only rolls back an open transaction before
                        // acknowledging it; SQL Server's reset also clears the rest of the
                        // session's state, such as temporary tables and SET options.
                        EndTransaction(false);
                        reply.EnvChange(18, new byte[] { 0 }, new byte[] { 0 });
                    }
                    switch (type)
                    {
                        case PreLogin: Send(PreLoginReply()); continue;
                        case Login7:
                            if (!Login(message, reply)) { Send(reply); return; }
                            break;
                        case SqlBatch: Batch(Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message)), reply); break;
                        case TransactionManager: Transaction(message, SkipHeaders(message), reply); break;
                        case Attention: reply.Done(DoneAttention, 0, 0); break;
                        // SQL Server executes RPC requests, which SqlClient uses for stored
                        // procedures and parameterized commands; this stub answers every one with
                        // error 50000 instead.
                        case Rpc: reply.Error(50000, 16, "This stand-in runs SQL batches only; RPC requests are not served.").Done(DoneError, 0, 0); break;
                        default: return;
                    }
                    Send(reply);
                }
            }
            catch (Exception e)
            {
                // A session that fails ends alone; the stand-in goes on serving the others.
                if (!(e is IOException)) Console.Error.WriteLine("session ended: " + e.Message);
            }
            finally
            {
                try
                {
                    EndTransaction(false);
                    pg?.Dispose();
                }
                catch (Exception)
                {
                }
                client.Close();
            }
        }

        private bool Login(byte[] m, Tokens reply)
        {
            packetSize = BitConverter.ToInt32(m, 8);
            string user = LoginString(m, 40), database = LoginString(m, 68);
            var password = new StringBuilder();
            int at = BitConverter.ToUInt16(m, 44);
            byte[] plain = new byte[BitConverter.ToUInt16(m, 46) * 2];
            for (int i = 0; i < plain.Length; i++)
            {
                int x = m[at + i] ^ 0xA5;
                plain[i] = (byte)(((x & 0x0F) << 4) | (x >> 4));
            }
            // With no Initial Catalog this stub opens the PostgreSQL database postgres, where SQL
            // Server would use the login's default database.
            if (database.Length == 0) database = "postgres";
            try
            {
                pg = Postgres.Open(database, user, Encoding.Unicode.GetString(plain));
            }
            catch (NpgsqlException e)
            {
                string text = e is PostgresException p && (p.SqlState == "28P01" || p.SqlState == "28000")
                    ? "Login failed for user '" + user + "'."
                    : "Cannot open database \"" + database + "\" requested by the login. " + e.Message;
                reply.Error(e is PostgresException p2 && p2.SqlState.StartsWith("28") ? 18456 : 4060, 14, text).Done(DoneError, 0, 0);
                return false;
            }
            reply.EnvChange(1, Tokens.BVarChar(database), Tokens.BVarChar("master"));
            reply.EnvChange(7, Tokens.BVarByte(Collation), new byte[] { 0 });
            reply.EnvChange(4, Tokens.BVarChar(packetSize.ToString(CultureInfo.InvariantCulture)), Tokens.BVarChar("4096"));
            var ack = new MemoryStream();
            ack.WriteByte(1);
            ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            var name = Tokens.BVarChar("SQL Server stand-in on PostgreSQL " + pg.ServerVersion);
            ack.Write(name, 0, name.Length);
            ack.Write(new byte[] { 11, 0, 0, 0 }, 0, 4);
            reply.Token(0xAD, ack.ToArray());
            reply.Done(0, 0, 0);
            return true;
        }

        private static string LoginString(byte[] m, int field)
        {
            return Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, field), BitConverter.ToUInt16(m, field + 2) * 2);
        }

        private void Batch(string text, Tokens reply)
        {
            string sql = TSql.Rewrite(text);
            if (sql.Trim().Length == 0)
            {
                reply.Done(0, 0, 0);
                return;
            }
            var rows = new Tokens();
            try
            {
                using (var command = new NpgsqlCommand(sql, pg, transaction))
                using (var reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0) continue;
                        var kinds = rows.ColumnMetadata(reader);
                        long count = 0;
                        while (reader.Read())
                        {
                            rows.Row(reader, kinds);
                            count++;
                        }
                        rows.Done(DoneMore | DoneCount, 0xC1, count);
                    }
                    while (reader.NextResult());
                    reader.Close();
                    int affected = reader.RecordsAffected;
                    // SQL Server sends a DONE with its own count for each statement; here each
                    // result set gets one, and this last DONE carries the RecordsAffected total
                    // Npgsql reports for the whole batch.
                    rows.Done(affected >= 0 ? DoneCount : (ushort)0, 0xC3, Math.Max(affected, 0));
                }
                reply.Append(rows);
            }
            catch (PostgresException e)
            {
                reply.Error(ErrorNumber(e.SqlState), 16, e.MessageText).Done(DoneError, 0, 0);
            }
        }

        // The SQL Server numbers of the errors the callers may meet; any other is a user error (50000).
        private static int ErrorNumber(string state)
        {
            switch (state)
            {
                case "42P01": return 208;   // invalid object name
                case "42703": return 207;   // invalid column name
                case "42601": return 102;   // syntax error
                case "42P07": return 2714;  // object already exists
                case "42701": return 2705;  // column names must be unique
                case "23505": return 2627;  // unique key violation
                case "25P02": return 3930;  // the transaction cannot commit
                default: return 50000;
            }
        }

        private void Transaction(byte[] m, int at, Tokens reply)
        {
            int request = BitConverter.ToUInt16(m, at);
            try
            {
                switch (request)
                {
                    case 5: // TM_BEGIN_XACT
                        transaction = pg.BeginTransaction();
                        transactionId = System.Threading.Interlocked.Increment(ref lastTransactionId);
                        reply.EnvChange(8, Tokens.BVarByte(BitConverter.GetBytes(transactionId)), new byte[] { 0 });
                        break;
                    case 7: // TM_COMMIT_XACT
                    case 8: // TM_ROLLBACK_XACT
                        long id = transactionId;
                        EndTransaction(request == 7);
                        reply.EnvChange(request == 7 ? (byte)9 : (byte)10, new byte[] { 0 }, Tokens.BVarByte(BitConverter.GetBytes(id)));
                        break;
                    default:
                        // Only begin, commit and rollback are served here; other
                        // transaction-manager requests that SQL Server accepts, such as save
                        // points, get error 50000.
                        reply.Error(50000, 16, "Transaction request " + request + " is not served by this stand-in.").Done(DoneError, 0, 0);
                        return;
                }
                reply.Done(0, 0, 0);
            }
            catch (PostgresException e)
            {
                reply.Error(ErrorNumber(e.SqlState), 16, e.MessageText).Done(DoneError, 0, 0);
            }
        }

        private void EndTransaction(bool commit)
        {
            if (transaction == null) return;
            var ending = transaction;
            transaction = null;
            if (commit) ending.Commit(); else ending.Rollback();
        }

        // TDS 7.2 and later put ALL_HEADERS (its total length first) before a request's data.
        private static int SkipHeaders(byte[] m)
        {
            return m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;
        }

        private static Tokens PreLoginReply()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off), terminator.
            var reply = new Tokens();
            byte[][] options = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            var data = new MemoryStream();
            for (int i = 0; i < options.Length; i++)
            {
                reply.Raw((byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length);
                data.Write(options[i], 0, options[i].Length);
                offset += options[i].Length;
            }
            reply.Raw(0xFF);
            reply.Raw(data.ToArray());
            return reply;
        }

        private byte Read(out byte[] message, out byte status)
        {
            var all = new MemoryStream();
            byte type = 0;
            status = 0;
            bool first = true;
            while (true)
            {
                var header = new byte[8];
                if (!ReadExactly(header)) { message = null; return 0; }
                if (first) { type = header[0]; status = header[1]; first = false; }
                var body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(body)) { message = null; return 0; }
                all.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            message = all.ToArray();
            return type;
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int done = 0; done < buffer.Length;)
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        private void Send(Tokens reply)
        {
            byte[] data = reply.ToArray();
            int room = packetSize - 8, packet = 1;
            for (int at = 0; at == 0 || at < data.Length; at += room, packet++)
            {
                int n = Math.Min(room, data.Length - at);
                bool last = at + n >= data.Length;
                var header = new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)packet, 0 };
                var packetBytes = new byte[n + 8];
                header.CopyTo(packetBytes, 0);
                Array.Copy(data, at, packetBytes, 8, n);
                stream.Write(packetBytes, 0, packetBytes.Length);
                if (last) break;
            }
            stream.Flush();
        }
    }
}
