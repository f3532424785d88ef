/*
 * Owns one SqlServer.exe process running under mono and one uniquely named database, loaded from
 * RptDB1010.sql, for the length of a test. The constructor starts the process and reads its output
 * to learn the port. ConnectionString and Scalar connect there with the login from
 * PostgresLogin.txt. Dispose drops the database through the postgres database and then kills the
 * process.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;

namespace SYDATO.Tests.Tools
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) on a free port of 127.0.0.1, against the
    /// local PostgreSQL, with a new report database loaded from 028's 1010 script as an installer
    /// would. The PostgreSQL role is the one in PostgresLogin.txt, which .ci/run makes.
    /// </summary>
    internal sealed class SqlServerStandIn : IDisposable
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Splitting with null separators splits on whitespace and drops empty entries. So the
        /// first word is the user and the second the password, whatever line breaks follow.
        /// </summary>
        private static readonly string[] Login = File.ReadAllText(Path.Combine(Bin, "Tools", "PostgresLogin.txt")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        private readonly Process process;

        public string User => Login[0];
        public string Password => Login[1];
        public string Server { get; }
        /// <summary>
        /// Twelve lowercase hex digits of a new Guid, e.g. rpt_3f2a9c0b1d4e. The name goes unquoted
        /// into DROP DATABASE, and these characters allow that.
        /// </summary>
        public string Database { get; } = "rpt_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public SqlServerStandIn()
        {
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, "SqlServer.exe")}\" --port 0 --script \"{Path.Combine(Bin, "sql", "RptDB1010.sql")}\" {Database} {User} {Password}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            process = Process.Start(start);
            string line;
            // Port 0 lets the program pick, so the listening line is the only place the real port
            // appears.
            while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on 127.0.0.1:")) { }
            if (line == null) throw new InvalidOperationException("the SQL Server stand-in did not start");
            Server = "127.0.0.1," + line.Substring("listening on 127.0.0.1:".Length);
        }

        public string ConnectionString(string database = null)
        {
            return new SqlConnectionStringBuilder { DataSource = Server, InitialCatalog = database ?? Database, UserID = User, Password = Password }.ConnectionString;
        }

        public object Scalar(string sql)
        {
            using (var connection = new SqlConnection(ConnectionString()))
            {
                connection.Open();
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Pooled connections are cleared first, and FORCE ends any that are still open, so the
            // drop is not refused.
            SqlConnection.ClearAllPools();
            try
            {
                using (var connection = new SqlConnection(ConnectionString("postgres")))
                {
                    connection.Open();
                    new SqlCommand("DROP DATABASE " + Database + " WITH (FORCE)", connection).ExecuteNonQuery();
                }
            }
            finally
            {
                // The process is killed even if the drop throws.
                process.Kill();
                process.Dispose();
            }
        }
    }
}
