// Stand-in for SQL Server (see Program.cs): the PostgreSQL side, opening a login's database
// (created when missing) and running T-SQL scripts into it.
using System.IO;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServer
{
    internal static class Postgres
    {
        /// <summary>Opens DATABASE as USER; a missing database is created first.</summary>
        public static NpgsqlConnection Open(string database, string user, string password)
        {
            try
            {
                // SQL Server fails a login to a missing database; this stub creates the database
                // instead.
                return Connect(database, user, password);
            }
            catch (PostgresException e) when (e.SqlState == "3D000")
            {
                using (var server = Connect("postgres", user, password))
                using (var create = new NpgsqlCommand("CREATE DATABASE \"" + database.Replace("\"", "\"\"") + "\" TEMPLATE template0 ENCODING 'UTF8'", server))
                {
                    try
                    {
                        create.ExecuteNonQuery();
                    }
                    catch (PostgresException raced) when (raced.SqlState == "42P04")
                    {
                    }
                }
                return Connect(database, user, password);
            }
        }

        private static NpgsqlConnection Connect(string database, string user, string password)
        {
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = Program.Setting("PostgresHost", "127.0.0.1"),
                Port = int.Parse(Program.Setting("PostgresPort", "5432")),
                Database = database,
                Username = user,
                Password = password,
                Pooling = false,
                Enlist = false,
            };
            var connection = new NpgsqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Runs a T-SQL script, batch by batch (GO lines between them), in one transaction.</summary>
        public static void RunScript(string file, string database, string user, string password)
        {
            // Unlike sqlcmd, this stub runs all batches in one transaction.
            using (var connection = Open(database, user, password))
            using (var transaction = connection.BeginTransaction())
            {
                foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    string sql = TSql.Rewrite(batch);
                    if (sql.Trim().Length == 0) continue;
                    using (var command = new NpgsqlCommand(sql, connection, transaction))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }
    }
}
