// Stand-in for TKCLHA32.exe, the helper program SSLHA32 runs: takes its command lines
//   COMPRESS "archive" "files"   (a file, or a folder\pattern such as folder\*.*)
//   EXTRACT "archive" "folder"
// optionally followed by backgroundmode=false, and does the work with UNLHA32.DLL from its own
// folder. Exit codes are those SSLHA32 reports: 0 done, -1 bad parameters, -10 archive not found,
// -11 archive not accessible, -20 UNLHA32.DLL missing, -22 not a supported archive, -99 other.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace TKCLHA32
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string dllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UNLHA32.DLL");
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                new AssemblyName(e.Name).Name == "UNLHA32" && File.Exists(dllPath) ? Assembly.LoadFrom(dllPath) : null;

            if (args.Length < 3 || (args.Length > 3 && args[3] != "backgroundmode=false"))
            {
                return -1;
            }
            try
            {
                return Run(args[0].ToUpperInvariant(), ToLocalPath(args[1]), ToLocalPath(args[2]));
            }
            catch (FileNotFoundException e) when (e.FileName != null && e.FileName.StartsWith("UNLHA32"))
            {
                return -20;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return -99;
            }
        }

        private static int Run(string command, string archive, string target)
        {
            try
            {
                switch (command)
                {
                    case "COMPRESS":
                        List<string> files = FindFiles(target);
                        if (files.Count == 0)
                        {
                            return -1;
                        }
                        Codec.Compress(archive, files);
                        return 0;
                    case "EXTRACT":
                        if (!File.Exists(archive))
                        {
                            return -10;
                        }
                        Directory.CreateDirectory(target);
                        return Codec.Extract(archive, target);
                    default:
                        return -1;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return -11;
            }
            catch (IOException e) when (!(e is FileNotFoundException))
            {
                return -11;
            }
        }

        /// <summary>The files a COMPRESS target names: one file, or the files of a folder matching a pattern.</summary>
        private static List<string> FindFiles(string target)
        {
            List<string> files = new List<string>();
            string name = Path.GetFileName(target);
            if (name.IndexOf('*') >= 0 || name.IndexOf('?') >= 0)
            {
                string dir = Path.GetDirectoryName(target);
                string pattern = name == "*.*" ? "*" : name;
                if (Directory.Exists(dir))
                {
                    files.AddRange(Directory.GetFiles(dir, pattern));
                    files.Sort(StringComparer.Ordinal);
                }
            }
            else if (File.Exists(target))
            {
                files.Add(target);
            }
            return files;
        }

        /// <summary>The command line's Windows separators as this machine's.</summary>
        private static string ToLocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }

    /// <summary>Calls into UNLHA32.DLL; kept apart so a missing DLL shows when these methods are first run.</summary>
    internal static class Codec
    {
        public static void Compress(string archive, List<string> files)
        {
            UNLHA32.LhaArchive.Compress(archive, files);
        }

        public static int Extract(string archive, string folder)
        {
            try
            {
                UNLHA32.LhaArchive.Extract(archive, folder);
                return 0;
            }
            catch (UNLHA32.LhaFormatException)
            {
                return -22;
            }
        }
    }
}
