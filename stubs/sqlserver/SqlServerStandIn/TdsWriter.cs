// Stand-in for SQL Server for this project: writes TDS token streams, cut into packets of the negotiated size.
using System.Text;

namespace SqlServerStandIn;

public sealed class TdsWriter
{
  public const byte TypeReply = 0x04;
  public const ushort DoneFinal = 0x00, DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
  public const byte TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;

  // SQL_Latin1_General_CP1_CI_AS; every text column is sent as NVARCHAR, so it only matters to the client's defaults.
  public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

  private readonly Stream stream;
  private byte[] buf = new byte[65536];
  private int len;
  private byte packetId;

  public TdsWriter(Stream stream)
  {
    this.stream = stream;
  }

  public int PacketSize { get; set; } = 4096;

  public void Byte(byte b)
  {
    Need(1);
    buf[len++] = b;
  }

  public void Bytes(ReadOnlySpan<byte> data)
  {
    Need(data.Length);
    data.CopyTo(buf.AsSpan(len));
    len += data.Length;
  }

  public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
  public void Int(int v) => Bytes(BitConverter.GetBytes(v));
  public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
  public void Long(long v) => Bytes(BitConverter.GetBytes(v));
  public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));

  // B_VARCHAR: one byte of character count, then UCS-2.
  public void BVarChar(string s)
  {
    s ??= "";
    if (s.Length > 255)
    {
      s = s.Substring(0, 255);
    }
    Byte((byte)s.Length);
    Bytes(Encoding.Unicode.GetBytes(s));
  }

  // US_VARCHAR: two bytes of character count, then UCS-2.
  public void UsVarChar(string s)
  {
    s ??= "";
    UShort(s.Length);
    Bytes(Encoding.Unicode.GetBytes(s));
  }

  public void Done(byte token, ushort status, ushort curCmd, long rowCount)
  {
    Byte(token);
    UShort(status);
    UShort(curCmd);
    Long(rowCount);
  }

  public void Error(int number, string message, string server)
  {
    var body = new TdsWriter(Stream.Null);
    body.Int(number);
    body.Byte(1); // state
    body.Byte(16); // class: a user error the client raises as an exception
    body.UsVarChar(message);
    body.BVarChar(server);
    body.BVarChar("");
    body.Int(1); // line number
    Byte(0xAA);
    UShort(body.len);
    Bytes(body.buf.AsSpan(0, body.len));
  }

  // ENVCHANGE whose values are B_VARCHAR strings (database, packet size).
  public void EnvChange(byte type, string newValue, string oldValue)
  {
    var body = new TdsWriter(Stream.Null);
    body.Byte(type);
    body.BVarChar(newValue);
    body.BVarChar(oldValue);
    Byte(0xE3);
    UShort(body.len);
    Bytes(body.buf.AsSpan(0, body.len));
  }

  // ENVCHANGE whose values are B_VARBYTE (collation, transaction descriptors).
  public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
  {
    Byte(0xE3);
    UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
    Byte(type);
    Byte((byte)newValue.Length);
    Bytes(newValue);
    Byte((byte)oldValue.Length);
    Bytes(oldValue);
  }

  // Sends every full packet that is buffered; the rest waits for more tokens or EndMessage.
  public void FlushFull()
  {
    int room = PacketSize - 8;
    int start = 0;
    while (len - start > room)
    {
      SendPacket(buf.AsSpan(start, room), false);
      start += room;
    }
    if (start > 0)
    {
      Buffer.BlockCopy(buf, start, buf, 0, len - start);
      len -= start;
    }
  }

  // Sends what is left as the last packet of the message (status EOM).
  public void EndMessage()
  {
    FlushFull();
    SendPacket(buf.AsSpan(0, len), true);
    len = 0;
    packetId = 0;
    stream.Flush();
  }

  private void SendPacket(ReadOnlySpan<byte> payload, bool last)
  {
    int total = payload.Length + 8;
    Span<byte> header = stackalloc byte[8];
    header[0] = TypeReply;
    header[1] = (byte)(last ? 0x01 : 0x00);
    header[2] = (byte)(total >> 8);
    header[3] = (byte)total;
    header[4] = 0;
    header[5] = 0x35; // SPID
    header[6] = ++packetId;
    header[7] = 0;
    stream.Write(header);
    stream.Write(payload);
  }

  private void Need(int n)
  {
    if (len + n > buf.Length)
    {
      Array.Resize(ref buf, Math.Max(buf.Length * 2, len + n));
    }
  }
}
