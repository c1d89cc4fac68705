// Stand-in for SQL Server for this project: one TDS client connection, served by one MariaDB connection.
using System.Data.Common;
using System.Data.SqlTypes;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

public sealed class TdsSession
{
  private const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12, TransactionManager = 0x0E;
  private const string ServerName = "standin";

  private static long lastDescriptor;

  private readonly TcpClient client;
  private readonly NetworkStream stream;
  private readonly TdsWriter w;
  private readonly string mariaDb;
  private readonly int id;
  private MySqlConnection db;
  private long transaction; // current transaction descriptor, 0 = none

  public TdsSession(TcpClient client, string mariaDb, int id)
  {
    this.client = client;
    this.mariaDb = mariaDb;
    this.id = id;
    client.NoDelay = true;
    stream = client.GetStream();
    w = new TdsWriter(stream);
  }

  public void Run()
  {
    try
    {
      while (true)
      {
        byte[] payload = ReadMessage(out byte type, out byte status);
        if (payload == null)
        {
          break;
        }
        // On a reset-connection request this stub only rolls back an open transaction, while SQL
        // Server resets the whole session, so temporary tables and SET options carry over to the
        // next pooled use here.
        if ((status & 0x08) != 0 && transaction != 0)
        {
          // Reset of a pooled connection (not the "keep transaction" kind): drop what it left open.
          Exec("ROLLBACK");
          transaction = 0;
        }
        switch (type)
        {
          case PreLogin: ReplyPreLogin(); break;
          case Login7: if (!Login(payload)) return; break;
          case SqlBatch: Batch(payload); break;
          case Rpc: RpcCall(payload); break;
          case TransactionManager: TransactionRequest(payload); break;
          case Attention: w.Done(TdsWriter.TokenDone, TdsWriter.DoneAttn, 0, 0); w.EndMessage(); break;
          default: Log.Write(id, $"unsupported packet type 0x{type:X2}"); return;
        }
      }
    }
    catch (Exception e) when (e is IOException || e is SocketException)
    {
      // The client went away.
    }
    catch (Exception e)
    {
      Log.Write(id, "session failed: " + e);
    }
    finally
    {
      db?.Dispose(); // an open MariaDB transaction is rolled back here
      client.Dispose();
      Log.Write(id, "closed");
    }
  }

  // ---- reading ----

  // Reads packets up to the one marked end-of-message; returns null when the client has closed.
  private byte[] ReadMessage(out byte type, out byte status)
  {
    var data = new MemoryStream();
    byte[] header = new byte[8];
    type = 0;
    status = 0;
    while (true)
    {
      if (!ReadFully(header, 8))
      {
        return null;
      }
      if (data.Length == 0)
      {
        type = header[0];
        status = header[1];
      }
      int length = (header[2] << 8) | header[3];
      byte[] body = new byte[length - 8];
      if (!ReadFully(body, body.Length))
      {
        return null;
      }
      data.Write(body);
      if ((header[1] & 0x01) != 0)
      {
        return data.ToArray();
      }
    }
  }

  private bool ReadFully(byte[] buffer, int count)
  {
    int done = 0;
    while (done < count)
    {
      int n = stream.Read(buffer, done, count - done);
      if (n == 0)
      {
        return false;
      }
      done += n;
    }
    return true;
  }

  // True when the client has sent an attention (cancel) packet that is waiting to be read.
  private bool AttentionPending()
  {
    if (client.Client.Available < 8)
    {
      return false;
    }
    byte[] header = new byte[8];
    client.Client.Receive(header, 8, SocketFlags.Peek);
    return header[0] == Attention;
  }

  private static int U16(byte[] p, int pos) => BitConverter.ToUInt16(p, pos);

  private static string Ucs2(byte[] p, int pos, int chars) => Encoding.Unicode.GetString(p, pos, chars * 2);

  private static string BVarChar(byte[] p, ref int pos)
  {
    int n = p[pos++];
    string s = Ucs2(p, pos, n);
    pos += n * 2;
    return s;
  }

  // Batches, RPCs and transaction requests start with ALL_HEADERS (total length first).
  private static int SkipAllHeaders(byte[] p)
  {
    if (p.Length < 4)
    {
      return 0;
    }
    uint total = BitConverter.ToUInt32(p, 0);
    return total >= 4 && total <= p.Length ? (int)total : 0;
  }

  // ---- PRELOGIN and LOGIN7 ----

  private void ReplyPreLogin()
  {
    // Options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID (empty), MARS (off).
    byte[] options = { 0x00, 0x01, 0x02, 0x03, 0x04 };
    byte[] lengths = { 6, 1, 1, 0, 1 };
    int offset = options.Length * 5 + 1;
    foreach (int i in Enumerable.Range(0, options.Length))
    {
      w.Byte(options[i]);
      w.Byte((byte)(offset >> 8));
      w.Byte((byte)offset);
      w.Byte(0);
      w.Byte(lengths[i]);
      offset += lengths[i];
    }
    w.Byte(0xFF);
    // The version is fixed at 11.0.2100 whatever MariaDB runs behind it, and encryption is always
    // declined, while SQL Server reports its own version and can negotiate TLS.
    w.Bytes(new byte[] { 11, 0, 0x08, 0x34, 0, 0 }); // 11.0.2100
    w.Byte(0x02); // ENCRYPT_NOT_SUP
    w.Byte(0x00);
    w.Byte(0x00);
    w.EndMessage();
  }

  private bool Login(byte[] p)
  {
    int packetSize = BitConverter.ToInt32(p, 8);
    // Only the user and database are taken from the login record: the password is not read, and
    // the MariaDB connection logs in with the credentials of its own connection string, whereas
    // SQL Server checks the login's password.
    string user = Ucs2(p, U16(p, 40), U16(p, 42));
    string database = Ucs2(p, U16(p, 68), U16(p, 70));
    if (database.Length == 0)
    {
      database = "master";
    }
    packetSize = packetSize == 0 ? 4096 : Math.Clamp(packetSize, 512, 32767);
    Log.Write(id, $"login user={user} database={database}");

    var builder = new MySqlConnectionStringBuilder(mariaDb) { Pooling = false, TreatTinyAsBoolean = false };
    // master has no counterpart in MariaDB: it is served by a connection without a default database.
    if (!database.Equals("master", StringComparison.OrdinalIgnoreCase))
    {
      builder.Database = database;
    }
    try
    {
      db = new MySqlConnection(builder.ConnectionString);
      db.Open();
    }
    catch (MySqlException e)
    {
      string message = e.ErrorCode == MySqlErrorCode.UnknownDatabase
        ? $"Cannot open database \"{database}\" requested by the login. The login failed."
        : "Login failed: " + e.Message;
      Log.Write(id, message);
      w.Error(e.ErrorCode == MySqlErrorCode.UnknownDatabase ? 4060 : 18456, message, ServerName);
      w.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
      w.EndMessage();
      return false;
    }

    w.EnvChange(1, database, "master");
    w.EnvChange(7, TdsWriter.Collation, Array.Empty<byte>());
    // LOGINACK: interface SQL, TDS 7.4, program name, version 11.0.2100.
    string program = "SqlServerStandIn";
    w.Byte(0xAD);
    w.UShort(1 + 4 + 1 + program.Length * 2 + 4);
    w.Byte(1);
    w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
    w.BVarChar(program);
    w.Bytes(new byte[] { 11, 0, 0x08, 0x34 });
    w.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
    w.Done(TdsWriter.TokenDone, TdsWriter.DoneFinal, 0, 0);
    w.EndMessage();
    w.PacketSize = packetSize;
    return true;
  }

  // ---- SQL batches and RPC ----

  private void Batch(byte[] p)
  {
    int pos = SkipAllHeaders(p);
    string sql = Encoding.Unicode.GetString(p, pos, p.Length - pos);
    if (Execute(sql, new List<(string, object)>(), false) != Outcome.Cancelled)
    {
      w.EndMessage();
    }
  }

  private void RpcCall(byte[] p)
  {
    int pos = SkipAllHeaders(p);
    string proc;
    var values = new List<(string Name, object Value)>();
    try
    {
      int nameLength = U16(p, pos);
      pos += 2;
      if (nameLength == 0xFFFF)
      {
        int procId = U16(p, pos);
        pos += 2;
        proc = procId == 10 ? "sp_executesql" : "procedure id " + procId;
      }
      else
      {
        proc = Ucs2(p, pos, nameLength);
        pos += nameLength * 2;
      }
      pos += 2; // option flags
      while (pos < p.Length && p[pos] != 0xFF && p[pos] != 0x80) // 0xFF/0x80 would start a further RPC of a batch
      {
        string name = BVarChar(p, ref pos);
        pos++; // status flags
        values.Add((name, ReadValue(p, ref pos)));
      }
      // Only sp_executesql is run; any other procedure name or id, such as sp_prepexec, is
      // answered with error 2812, though SQL Server would execute it.
      if (!Regex.IsMatch(proc, @"^(sys\.)?sp_executesql$", RegexOptions.IgnoreCase) || values.Count == 0 || values[0].Value is not string)
      {
        throw new NotSupportedException($"Could not find stored procedure '{proc}'.");
      }
    }
    catch (Exception e) when (e is NotSupportedException || e is ArgumentException)
    {
      Log.Write(id, "rpc rejected: " + e.Message);
      w.Error(2812, e.Message, ServerName);
      w.Done(TdsWriter.TokenDoneProc, TdsWriter.DoneError, 0, 0);
      w.EndMessage();
      return;
    }

    // sp_executesql: @stmt, @params (the declarations, not needed here), then the parameter values.
    Outcome outcome = Execute((string)values[0].Value, values.Skip(2).ToList(), true);
    if (outcome == Outcome.Cancelled)
    {
      return;
    }
    bool failed = outcome == Outcome.Failed;
    w.Byte(0x79); // RETURNSTATUS
    w.Int(failed ? 1 : 0);
    w.Done(TdsWriter.TokenDoneProc, failed ? TdsWriter.DoneError : TdsWriter.DoneFinal, 0, 0);
    w.EndMessage();
  }

  // Reads one parameter value: INTN, NVARCHAR/NCHAR (also as MAX, i.e. PLP) or NTEXT.
  private static object ReadValue(byte[] p, ref int pos)
  {
    byte type = p[pos++];
    switch (type)
    {
      case 0x26: // INTN
      {
        pos++; // maximal length
        int n = p[pos++];
        object v = n switch
        {
          0 => DBNull.Value,
          1 => (long)p[pos],
          2 => (long)BitConverter.ToInt16(p, pos),
          4 => (long)BitConverter.ToInt32(p, pos),
          8 => BitConverter.ToInt64(p, pos),
          _ => throw new NotSupportedException("bad INTN length"),
        };
        pos += n;
        return v;
      }
      case 0xE7: // NVARCHAR
      case 0xEF: // NCHAR
      {
        int max = U16(p, pos);
        pos += 2 + 5; // maximal length, collation
        if (max == 0xFFFF)
        {
          return ReadPlp(p, ref pos);
        }
        int n = U16(p, pos);
        pos += 2;
        if (n == 0xFFFF)
        {
          return DBNull.Value;
        }
        string s = Encoding.Unicode.GetString(p, pos, n);
        pos += n;
        return s;
      }
      case 0x63: // NTEXT
      {
        pos += 4 + 5; // maximal length, collation
        int n = BitConverter.ToInt32(p, pos);
        pos += 4;
        if (n == -1)
        {
          return DBNull.Value;
        }
        string s = Encoding.Unicode.GetString(p, pos, n);
        pos += n;
        return s;
      }
      // Parameters of any other type, such as datetime, bit, float or varbinary, are rejected
      // here, while SQL Server accepts them.
      default:
        throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported by this stand-in.");
    }
  }

  private static object ReadPlp(byte[] p, ref int pos)
  {
    ulong total = BitConverter.ToUInt64(p, pos);
    pos += 8;
    if (total == ulong.MaxValue)
    {
      return DBNull.Value;
    }
    var bytes = new MemoryStream();
    while (true)
    {
      int chunk = BitConverter.ToInt32(p, pos);
      pos += 4;
      if (chunk == 0)
      {
        break;
      }
      bytes.Write(p, pos, chunk);
      pos += chunk;
    }
    return Encoding.Unicode.GetString(bytes.ToArray());
  }

  private enum Outcome { Done, Failed, Cancelled }

  // Runs one statement on MariaDB and writes its results (without ending the message,
  // unless the client cancelled: then the attention has been acknowledged already).
  private Outcome Execute(string sql, List<(string Name, object Value)> parameters, bool rpc)
  {
    byte doneToken = rpc ? TdsWriter.TokenDoneInProc : TdsWriter.TokenDone;
    ushort more = rpc ? TdsWriter.DoneMore : (ushort)0;
    string text = Translate(sql);
    Log.Write(id, (rpc ? "rpc: " : "batch: ") + text + (parameters.Count > 0 ? $" ({parameters.Count} parameters)" : ""));
    try
    {
      using var command = new MySqlCommand(text, db);
      foreach (var (name, value) in parameters)
      {
        command.Parameters.AddWithValue(name, value);
      }
      using MySqlDataReader reader = command.ExecuteReader();
      bool anyResultSet = false;
      bool hasResult = true;
      while (hasResult)
      {
        if (reader.FieldCount == 0)
        {
          hasResult = reader.NextResult();
          continue;
        }
        anyResultSet = true;
        long rows = WriteResultSet(reader);
        if (rows < 0)
        {
          return CancelReply();
        }
        hasResult = reader.NextResult();
        w.Done(doneToken, (ushort)(TdsWriter.DoneCount | (hasResult ? TdsWriter.DoneMore : more)), 0xC1, rows);
      }
      if (!anyResultSet)
      {
        ushort curCmd = CurCmd(text);
        ushort count = curCmd != 0 ? TdsWriter.DoneCount : (ushort)0;
        w.Done(doneToken, (ushort)(count | more), curCmd, Math.Max(reader.RecordsAffected, 0));
      }
      return Outcome.Done;
    }
    catch (Exception e) when (e is not IOException && e is not SocketException)
    {
      // MariaDB's error numbers are passed on as SQL Server error numbers, so a client testing for
      // SQL Server codes sees different ones (a duplicate key is 2627 or 2601 in SQL Server, 1062
      // in MariaDB); failures without a MariaDB number get 50000.
      int number = e is MySqlException me && me.Number != 0 ? me.Number : 50000;
      Log.Write(id, $"error {number}: {e.Message}");
      w.Error(number, e.Message, ServerName);
      w.Done(doneToken, (ushort)(TdsWriter.DoneError | more), 0, 0);
      return Outcome.Failed;
    }
  }

  // The client cancelled while rows were being sent: end the message, read the attention, acknowledge it.
  private Outcome CancelReply()
  {
    Log.Write(id, "cancelled by the client");
    w.EndMessage();
    ReadMessage(out _, out _);
    w.Done(TdsWriter.TokenDone, TdsWriter.DoneAttn, 0, 0);
    w.EndMessage();
    return Outcome.Cancelled;
  }

  private static ushort CurCmd(string sql)
  {
    Match m = Regex.Match(sql, @"^\s*(\w+)");
    return m.Groups[1].Value.ToUpperInvariant() switch
    {
      "SELECT" => 0xC1,
      "INSERT" => 0xC3,
      "DELETE" => 0xC4,
      "UPDATE" => 0xC5,
      _ => 0,
    };
  }

  // What MariaDB lacks: the catalog views the program asks, and the dbo schema prefix.
  private static readonly Regex SysDatabases = new(@"\bFROM\s+(?:master\.dbo\.|master\.\.)?sysdatabases\s+WHERE\s+name\b", RegexOptions.IgnoreCase);
  private static readonly Regex SysTables = new(@"\bFROM\s+sys\.tables\s+WHERE\s+name\b", RegexOptions.IgnoreCase);
  private static readonly Regex Dbo = new(@"(?<=[\s,(])\[?dbo\]?\.", RegexOptions.IgnoreCase);

  public static string Translate(string sql)
  {
    // SQL Server answers these catalog queries itself; here only these two query shapes are
    // rewritten to information_schema, and other uses of sysdatabases, sys.tables or other catalog
    // views reach MariaDB unchanged.
    sql = SysDatabases.Replace(sql, "FROM information_schema.SCHEMATA WHERE SCHEMA_NAME");
    sql = SysTables.Replace(sql, "FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME");
    return Dbo.Replace(sql, "");
  }

  // ---- result sets ----

  private enum Kind { Int, BigInt, Decimal, NVarChar, NVarCharMax }

  private sealed record Column(Kind Kind, int MaxBytes, byte Precision, byte Scale);

  // Writes COLMETADATA and the rows; returns the row count, or -1 when the client cancelled.
  private long WriteResultSet(MySqlDataReader reader)
  {
    var schema = reader.GetColumnSchema();
    var columns = new Column[schema.Count];
    w.Byte(0x81);
    w.UShort(schema.Count);
    for (int i = 0; i < schema.Count; i++)
    {
      DbColumn c = schema[i];
      Column col = Describe(c);
      columns[i] = col;
      w.UInt(0); // user type
      w.UShort(1); // nullable: the client reads a non-nullable INTN as a fixed-length INT
      switch (col.Kind)
      {
        case Kind.Int: w.Byte(0x26); w.Byte(4); break;
        case Kind.BigInt: w.Byte(0x26); w.Byte(8); break;
        case Kind.Decimal: w.Byte(0x6A); w.Byte(DecimalBytes(col.Precision)); w.Byte(col.Precision); w.Byte(col.Scale); break;
        case Kind.NVarChar: w.Byte(0xE7); w.UShort(col.MaxBytes); w.Bytes(TdsWriter.Collation); break;
        case Kind.NVarCharMax: w.Byte(0xE7); w.UShort(0xFFFF); w.Bytes(TdsWriter.Collation); break;
      }
      w.BVarChar(c.ColumnName);
    }

    long rows = 0;
    while (reader.Read())
    {
      // A cancel is noticed only between rows while they are sent; a statement MariaDB is still
      // running is not interrupted, unlike SQL Server, which stops the running batch on an
      // attention.
      if (AttentionPending())
      {
        return -1;
      }
      w.Byte(0xD1); // ROW
      for (int i = 0; i < columns.Length; i++)
      {
        WriteValue(columns[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
      }
      w.FlushFull();
      rows++;
    }
    return rows;
  }

  private static Column Describe(DbColumn c)
  {
    Type t = c.DataType;
    if (t == typeof(int) || t == typeof(short) || t == typeof(ushort) || t == typeof(sbyte) || t == typeof(byte))
    {
      return new Column(Kind.Int, 4, 0, 0);
    }
    if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong))
    {
      return new Column(Kind.BigInt, 8, 0, 0);
    }
    if (t == typeof(decimal))
    {
      byte precision = (byte)Math.Clamp(c.NumericPrecision ?? 38, 1, 38);
      byte scale = (byte)Math.Clamp(c.NumericScale ?? 0, 0, precision);
      return new Column(Kind.Decimal, 0, precision, scale);
    }
    // Every type but integers and decimals, such as dates, floats or binary data, is described as
    // NVARCHAR and sent as invariant-culture text, where SQL Server sends DATETIME, FLOAT or
    // VARBINARY columns.
    int size = t == typeof(string) ? c.ColumnSize ?? 0 : 4000;
    return size > 0 && size <= 4000 ? new Column(Kind.NVarChar, size * 2, 0, 0) : new Column(Kind.NVarCharMax, 0, 0, 0);
  }

  private static byte DecimalBytes(byte precision) => precision <= 9 ? (byte)5 : precision <= 19 ? (byte)9 : precision <= 28 ? (byte)13 : (byte)17;

  private void WriteValue(Column col, object value)
  {
    switch (col.Kind)
    {
      case Kind.Int:
        if (value == null) { w.Byte(0); break; }
        w.Byte(4);
        w.Int(Convert.ToInt32(value, CultureInfo.InvariantCulture));
        break;
      case Kind.BigInt:
        if (value == null) { w.Byte(0); break; }
        w.Byte(8);
        w.Long(Convert.ToInt64(value, CultureInfo.InvariantCulture));
        break;
      case Kind.Decimal:
      {
        if (value == null) { w.Byte(0); break; }
        var d = SqlDecimal.ConvertToPrecScale(new SqlDecimal(Convert.ToDecimal(value, CultureInfo.InvariantCulture)), col.Precision, col.Scale);
        byte length = DecimalBytes(col.Precision);
        byte[] magnitude = new byte[16];
        Buffer.BlockCopy(d.Data, 0, magnitude, 0, 16);
        w.Byte(length);
        w.Byte((byte)(d.IsPositive ? 1 : 0));
        w.Bytes(magnitude.AsSpan(0, length - 1));
        break;
      }
      case Kind.NVarChar:
      {
        if (value == null) { w.UShort(0xFFFF); break; }
        byte[] bytes = Encoding.Unicode.GetBytes(Text(value));
        int n = Math.Min(bytes.Length, col.MaxBytes);
        w.UShort(n);
        w.Bytes(bytes.AsSpan(0, n));
        break;
      }
      case Kind.NVarCharMax:
      {
        if (value == null) { w.ULong(ulong.MaxValue); break; }
        byte[] bytes = Encoding.Unicode.GetBytes(Text(value));
        w.ULong((ulong)bytes.Length);
        if (bytes.Length > 0)
        {
          w.Int(bytes.Length);
          w.Bytes(bytes);
        }
        w.Int(0); // PLP terminator
        break;
      }
    }
  }

  private static string Text(object value) => value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);

  // ---- transaction manager requests ----

  private void TransactionRequest(byte[] p)
  {
    int pos = SkipAllHeaders(p);
    int request = U16(p, pos);
    pos += 2;
    try
    {
      switch (request)
      {
        case 5: // TM_BEGIN_XACT
        {
          byte isolation = p[pos++];
          BVarChar(p, ref pos);
          Begin(isolation);
          break;
        }
        case 7: // TM_COMMIT_XACT
        case 8: // TM_ROLLBACK_XACT
        {
          string name = BVarChar(p, ref pos);
          if (name.Length > 0)
          {
            throw new NotSupportedException("Named transactions and savepoints are not supported by this stand-in.");
          }
          byte flags = pos < p.Length ? p[pos++] : (byte)0;
          bool commit = request == 7;
          Log.Write(id, commit ? "commit" : "rollback");
          Exec(commit ? "COMMIT" : "ROLLBACK");
          byte[] old = BitConverter.GetBytes(transaction);
          transaction = 0;
          w.EnvChange((byte)(commit ? 9 : 10), Array.Empty<byte>(), old);
          if ((flags & 0x01) != 0) // begin a new transaction right away
          {
            byte isolation = p[pos++];
            BVarChar(p, ref pos);
            Begin(isolation);
          }
          break;
        }
        default: // TM_GET_DTC_ADDRESS, TM_PROPAGATE_XACT, TM_PROMOTE_XACT, TM_SAVE_XACT
          throw new NotSupportedException($"Transaction manager request {request} (distributed transactions, savepoints) is not supported by this stand-in.");
      }
      w.Done(TdsWriter.TokenDone, TdsWriter.DoneFinal, 0, 0);
    }
    catch (Exception e) when (e is not IOException && e is not SocketException)
    {
      Log.Write(id, "transaction request failed: " + e.Message);
      w.Error(e is MySqlException me ? me.Number : 8525, e.Message, ServerName);
      w.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
    }
    w.EndMessage();
  }

  private void Begin(byte isolation)
  {
    string level = isolation switch
    {
      1 => "READ UNCOMMITTED",
      2 => "READ COMMITTED",
      3 => "REPEATABLE READ",
      4 => "SERIALIZABLE",
      5 => "REPEATABLE READ", // snapshot
      _ => null,
    };
    if (level != null)
    {
      Exec("SET TRANSACTION ISOLATION LEVEL " + level);
    }
    Exec("START TRANSACTION");
    transaction = Interlocked.Increment(ref lastDescriptor);
    Log.Write(id, $"begin transaction {transaction} ({level ?? "default"})");
    w.EnvChange(8, BitConverter.GetBytes(transaction), Array.Empty<byte>());
  }

  private void Exec(string sql)
  {
    using var command = new MySqlCommand(sql, db);
    command.ExecuteNonQuery();
  }
}
