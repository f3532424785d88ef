// Stand-in for Microsoft SQL Server, which the report tools BraneVik (022) and BriveRo (028) reach
// through System.Data.SqlClient. It takes their TDS connections on 127.0.0.1 and runs every batch
// they send on PostgreSQL: the login's user and password are PostgreSQL's, the Initial Catalog is
// a PostgreSQL database (created when missing). Settings (environment variable or appSettings):
// SqlServerPort (default 1433), PostgresHost (127.0.0.1), PostgresPort (5432).
//
//   SqlServer.exe [--port PORT] [--script FILE DATABASE USER PASSWORD]
//
// --port 0 takes a free port; the first line printed names the port listened on. --script first
// runs a T-SQL script (batches split by GO lines) into DATABASE, as an installer would.
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Npgsql;

namespace SqlServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = int.Parse(Setting("SqlServerPort", "1433"));
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[++i]);
                }
                else if (args[i] == "--script")
                {
                    string file = args[++i], database = args[++i], user = args[++i], password = args[++i];
                    try
                    {
                        Postgres.RunScript(file, database, user, password);
                        Console.WriteLine("script " + file + " ran into " + database);
                    }
                    catch (NpgsqlException e)
                    {
                        Console.Error.WriteLine("script " + file + " failed: " + e.Message);
                        return 1;
                    }
                }
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client).Run()) { IsBackground = true }.Start();
            }
        }

        internal static string Setting(string name, string otherwise)
        {
            return Environment.GetEnvironmentVariable(name) ?? ConfigurationManager.AppSettings[name] ?? otherwise;
        }
    }
}
