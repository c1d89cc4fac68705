// Stand-in for UNLHA32.DLL (the LHA archive library SSLHA32 carries): writes and reads LHA archives.
// Members are written stored (-lh0-) with level-0 headers; members stored with -lh0- under level-0, 1
// or 2 headers are read. Names are Shift-JIS, as on Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UNLHA32
{
    /// <summary>A file that is not an LHA archive, or uses a method this library does not read.</summary>
    public class LhaFormatException : Exception
    {
        public LhaFormatException(string message) : base(message) { }
    }

    /// <summary>Creates and extracts LHA archives.</summary>
    public static class LhaArchive
    {
        private const string StoredMethod = "-lh0-";
        private static readonly Encoding NameEncoding = Encoding.GetEncoding(932);

        /// <summary>Writes a new archive holding the given files under their file names.</summary>
        public static void Compress(string archivePath, IList<string> files)
        {
            // This stub stores every file uncompressed with method -lh0- under a level-0 header,
            // whereas UNLHA32.DLL packs members with a compressing method such as -lh5- or -lh7-,
            // so archives written here are larger.
            using (FileStream output = File.Create(archivePath))
            {
                foreach (string file in files)
                {
                    byte[] data = File.ReadAllBytes(file);
                    byte[] name = NameEncoding.GetBytes(Path.GetFileName(file));
                    WriteLevel0Header(output, name, data, File.GetLastWriteTime(file));
                    output.Write(data, 0, data.Length);
                }
                output.WriteByte(0);
            }
        }

        /// <summary>Extracts every member into the folder, creating the member's sub-folders.</summary>
        public static void Extract(string archivePath, string folder)
        {
            using (FileStream input = File.OpenRead(archivePath))
            {
                Member member;
                while ((member = ReadHeader(input)) != null)
                {
                    byte[] data = ReadExactly(input, member.PackedSize);
                    // Members packed with any method but -lh0- raise LhaFormatException here,
                    // while UNLHA32.DLL decompresses methods such as -lh5-, -lh6- and -lh7-.
                    if (member.Method != StoredMethod)
                    {
                        throw new LhaFormatException("unsupported method " + member.Method);
                    }
                    if (member.HasCrc && Crc16(data, 0, data.Length) != member.Crc)
                    {
                        throw new LhaFormatException("CRC error in " + member.Name);
                    }

                    string path = Path.Combine(folder, member.Name);
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    File.WriteAllBytes(path, data);
                    File.SetLastWriteTime(path, member.Time);
                }
            }
        }

        private sealed class Member
        {
            public string Method;
            public int PackedSize;
            public string Name;
            public DateTime Time;
            public bool HasCrc;
            public ushort Crc;
        }

        private static void WriteLevel0Header(Stream output, byte[] name, byte[] data, DateTime time)
        {
            byte[] header = new byte[24 + name.Length];
            header[0] = (byte)(22 + name.Length);
            Encoding.ASCII.GetBytes(StoredMethod, 0, 5, header, 2);
            PutInt32(header, 7, data.Length);
            PutInt32(header, 11, data.Length);
            PutInt32(header, 15, ToDosTime(time));
            // The attribute byte is always 0x20, the DOS archive bit, where the DLL records each
            // file's own attributes such as read-only or hidden.
            header[19] = 0x20;
            header[20] = 0;
            header[21] = (byte)name.Length;
            Array.Copy(name, 0, header, 22, name.Length);
            ushort crc = Crc16(data, 0, data.Length);
            header[22 + name.Length] = (byte)crc;
            header[23 + name.Length] = (byte)(crc >> 8);
            int sum = 0;
            for (int i = 2; i < header.Length; i++) sum += header[i];
            header[1] = (byte)sum;
            output.Write(header, 0, header.Length);
        }

        private static Member ReadHeader(Stream input)
        {
            int first = input.ReadByte();
            if (first <= 0)
            {
                return null;
            }
            byte[] head = new byte[21];
            head[0] = (byte)first;
            byte[] rest = ReadExactly(input, 20);
            Array.Copy(rest, 0, head, 1, 20);

            Member member = new Member();
            member.Method = Encoding.ASCII.GetString(head, 2, 5);
            if (member.Method.Length != 5 || member.Method[0] != '-' || member.Method[4] != '-')
            {
                throw new LhaFormatException("not an LHA archive");
            }
            member.PackedSize = GetInt32(head, 7);
            int level = head[20];
            string dirName = "";
            if (level == 0 || level == 1)
            {
                member.Time = FromDosTime(GetInt32(head, 15));
                int headerSize = head[0];
                byte[] body = ReadExactly(input, headerSize + 2 - 21);
                int nameLength = body[0];
                member.Name = NameEncoding.GetString(body, 1, nameLength);
                if (body.Length >= 1 + nameLength + 2)
                {
                    member.HasCrc = true;
                    member.Crc = (ushort)(body[1 + nameLength] | body[2 + nameLength] << 8);
                }
                if (level == 1)
                {
                    int next = body[body.Length - 2] | body[body.Length - 1] << 8;
                    while (next > 0)
                    {
                        byte[] ext = ReadExactly(input, next);
                        member.PackedSize -= next;
                        ReadExtendedHeader(ext, ext.Length - 2, ref dirName, member);
                        next = ext[ext.Length - 2] | ext[ext.Length - 1] << 8;
                    }
                }
            }
            else if (level == 2)
            {
                member.Time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((uint)GetInt32(head, 15)).ToLocalTime();
                int totalSize = head[0] | head[1] << 8;
                byte[] body = ReadExactly(input, totalSize - 21);
                member.HasCrc = true;
                member.Crc = (ushort)(body[0] | body[1] << 8);
                int pos = 3;
                int next = body[pos] | body[pos + 1] << 8;
                pos += 2;
                while (next > 0 && pos + next - 2 <= body.Length)
                {
                    byte[] ext = new byte[next];
                    Array.Copy(body, pos, ext, 0, Math.Min(next, body.Length - pos));
                    ReadExtendedHeader(ext, next - 2, ref dirName, member);
                    pos += next - 2;
                    next = pos + 1 < body.Length ? body[pos] | body[pos + 1] << 8 : 0;
                    pos += 2;
                }
            }
            else
            {
                throw new LhaFormatException("unsupported header level " + level);
            }

            if (member.Name == null)
            {
                throw new LhaFormatException("member without a name");
            }
            member.Name = (dirName + member.Name).Replace('\\', Path.DirectorySeparatorChar);
            return member;
        }

        private static void ReadExtendedHeader(byte[] ext, int length, ref string dirName, Member member)
        {
            switch (ext[0])
            {
                case 0x01:
                    member.Name = NameEncoding.GetString(ext, 1, length - 1);
                    break;
                case 0x02:
                    byte[] dir = new byte[length - 1];
                    Array.Copy(ext, 1, dir, 0, dir.Length);
                    for (int i = 0; i < dir.Length; i++) if (dir[i] == 0xFF) dir[i] = (byte)'\\';
                    dirName = NameEncoding.GetString(dir).TrimEnd('\\') + "\\";
                    break;
            }
        }

        private static byte[] ReadExactly(Stream input, int count)
        {
            if (count < 0)
            {
                throw new LhaFormatException("broken header");
            }
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = input.Read(buffer, done, count - done);
                if (n <= 0)
                {
                    throw new LhaFormatException("archive ends early");
                }
                done += n;
            }
            return buffer;
        }

        /// <summary>CRC-16 of LHA (polynomial 0x8005, reflected, start 0).</summary>
        public static ushort Crc16(byte[] data, int offset, int count)
        {
            int crc = 0;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return (ushort)crc;
        }

        private static int ToDosTime(DateTime t)
        {
            int time = t.Hour << 11 | t.Minute << 5 | t.Second / 2;
            int date = Math.Max(t.Year - 1980, 0) << 9 | t.Month << 5 | t.Day;
            return date << 16 | time;
        }

        private static DateTime FromDosTime(int v)
        {
            try
            {
                return new DateTime(((v >> 25) & 0x7F) + 1980, (v >> 21) & 0xF, (v >> 16) & 0x1F,
                                    (v >> 11) & 0x1F, (v >> 5) & 0x3F, (v & 0x1F) * 2);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.Now;
            }
        }

        private static void PutInt32(byte[] b, int at, int v)
        {
            b[at] = (byte)v; b[at + 1] = (byte)(v >> 8); b[at + 2] = (byte)(v >> 16); b[at + 3] = (byte)(v >> 24);
        }

        private static int GetInt32(byte[] b, int at)
        {
            return b[at] | b[at + 1] << 8 | b[at + 2] << 16 | b[at + 3] << 24;
        }
    }
}
