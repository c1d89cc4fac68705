// Stand-in for SQL Server for this project: accepts TDS connections on 127.0.0.1 and serves each with one MariaDB connection.
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

public static class Program
{
  // Usage: SqlServerStandIn [--port N]
  // Settings: SQLSERVER_STANDIN_PORT (default 14330),
  //           SQLSERVER_STANDIN_MARIADB (MySqlConnector connection string without database;
  //           default: root over the local unix socket).
  public static int Main(string[] args)
  {
    string portText = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_PORT");
    for (int i = 0; i < args.Length; i++)
    {
      if (args[i] == "--port" && i + 1 < args.Length)
      {
        portText = args[++i];
      }
      else
      {
        Console.Error.WriteLine("usage: SqlServerStandIn [--port N]");
        return 2;
      }
    }
    int port = string.IsNullOrEmpty(portText) ? 14330 : int.Parse(portText);
    string mariaDb = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_MARIADB");
    if (string.IsNullOrEmpty(mariaDb))
    {
      mariaDb = "Server=/run/mysqld/mysqld.sock;Protocol=Unix;User ID=root";
    }

    var listener = new TcpListener(IPAddress.Loopback, port);
    listener.Start();
    Log.Write(0, $"listening on 127.0.0.1:{port}");
    int nextId = 0;
    while (true)
    {
      TcpClient client = listener.AcceptTcpClient();
      var session = new TdsSession(client, mariaDb, Interlocked.Increment(ref nextId));
      new Thread(session.Run) { IsBackground = true }.Start();
    }
  }
}

public static class Log
{
  public static void Write(int session, string text)
  {
    if (text.Length > 300)
    {
      text = text.Substring(0, 300) + "...";
    }
    Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} [{session}] {text.ReplaceLineEndings(" ")}");
  }
}
