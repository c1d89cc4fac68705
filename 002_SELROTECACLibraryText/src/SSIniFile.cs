/*
 * Reads and writes INI files by loading the whole file as Shift-JIS lines and scanning them in
 * code. TryGetSection recognises section headers, TryGetEntry recognises key=value lines, and
 * IsSame compares names without regard to case. ReadValue returns the first matching entry found
 * in any section with the matching name. WriteValue replaces or inserts one line and then rewrites
 * the whole file. A missing file reads as empty, so reads fall back to the default and a write
 * creates the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// INIファイルの読み書きを行います。
    /// </summary>
    /// <remarks>
    /// ファイルはShift-JISで読み書きします。セクション名とエントリー名は大文字・小文字を区別しません。
    /// 値の前後の空白と、値を囲む引用符は取り除かれます。
    /// </remarks>
    public class SSIniFile
    {
        #region フィールド

        /// <summary>
        /// Only the instance ReadValue uses this path; section listing and writing are static and
        /// take their own path.
        /// </summary>
        private readonly string _path;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">INIファイルのパス</param>
        public SSIniFile(string path)
        {
            _path = path;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 値を読み込みます。
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <param name="entry">エントリー名</param>
        /// <param name="def">エントリーがない場合の既定値</param>
        /// <returns>読み込んだ値</returns>
        public string ReadValue(string section, string entry, string def)
        {
            return ReadValue(section, entry, def, _path);
        }

        /// <summary>
        /// 値を読み込みます。
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <param name="entry">エントリー名</param>
        /// <param name="def">ファイル、セクションまたはエントリーがない場合の既定値</param>
        /// <param name="path">INIファイルのパス</param>
        /// <returns>読み込んだ値</returns>
        public static string ReadValue(string section, string entry, string def, string path)
        {
            string[] lines = ReadLines(path);
            // current stays null until the first header, so key lines before any section are never
            // matched.
            string current = null;
            foreach (string line in lines)
            {
                string sectionName;
                if (TryGetSection(line, out sectionName))
                {
                    current = sectionName;
                    continue;
                }

                string key;
                string value;
                // Each repeated section with the requested name is searched in file order, and the
                // first matching key wins.
                if (current != null && IsSame(current, section) && TryGetEntry(line, out key, out value) && IsSame(key, entry))
                {
                    return value;
                }
            }

            // The default is trimmed the same way file values are, and null becomes an empty
            // string, so ReadValue never returns null.
            return (def ?? string.Empty).Trim();
        }

        /// <summary>
        /// セクション名の一覧を読み込みます。
        /// </summary>
        /// <param name="path">INIファイルのパス</param>
        /// <returns>ファイル中の順のセクション名。ファイルがない場合は空の配列</returns>
        public static string[] ReadSections(string path)
        {
            List<string> sections = new List<string>();
            foreach (string line in ReadLines(path))
            {
                string sectionName;
                if (TryGetSection(line, out sectionName))
                {
                    // A header that appears more than once is listed once for each occurrence.
                    sections.Add(sectionName);
                }
            }

            return sections.ToArray();
        }

        /// <summary>
        /// 値を書き込みます。
        /// </summary>
        /// <remarks>
        /// ファイルやセクションがない場合は作成し、エントリーがある場合はその値を置き換えます。
        /// 新しいエントリーはセクションの最後に追加します。
        /// </remarks>
        /// <param name="section">セクション名</param>
        /// <param name="entry">エントリー名</param>
        /// <param name="value">書き込む値</param>
        /// <param name="path">INIファイルのパス</param>
        public static void WriteValue(string section, string entry, string value, string path)
        {
            List<string> lines = new List<string>(ReadLines(path));
            // The value is written exactly as given, with no quotes added, so leading or trailing
            // spaces are lost on the next read.
            string newLine = entry + "=" + value;

            int sectionIndex = -1;
            int lastEntryIndex = -1;
            string current = null;
            for (int i = 0; i < lines.Count; i++)
            {
                string sectionName;
                if (TryGetSection(lines[i], out sectionName))
                {
                    current = sectionName;
                    // sectionIndex records only the first matching header, but lastEntryIndex
                    // keeps advancing through every section with that name, so a new entry goes
                    // after the last non-blank line of the last of them.
                    if (sectionIndex < 0 && IsSame(current, section))
                    {
                        sectionIndex = i;
                        // Starting lastEntryIndex at the header line places a new entry directly
                        // after the header of an empty section.
                        lastEntryIndex = i;
                    }
                    continue;
                }

                if (current == null || !IsSame(current, section))
                {
                    continue;
                }

                string key;
                string oldValue;
                if (TryGetEntry(lines[i], out key, out oldValue) && IsSame(key, entry))
                {
                    // 既存のエントリーは名前の綴りを残して値だけを置き換える
                    lines[i] = key + "=" + value;
                    // The file is written and the method returns at the first match, so a
                    // duplicate key later in the section keeps its old value.
                    WriteLines(path, lines);
                    return;
                }
                // Blank lines do not move the insertion point, but comment lines do. Example:
                // "[A]", "x=1", "", "[B]" with a new key y becomes "[A]", "x=1", "y=…", "", "[B]".
                if (lines[i].Trim().Length > 0)
                {
                    lastEntryIndex = i;
                }
            }

            if (sectionIndex < 0)
            {
                // A missing section is appended at the end of the file, using the section and
                // entry names exactly as passed.
                lines.Add("[" + section + "]");
                lines.Add(newLine);
            }
            else
            {
                lines.Insert(lastEntryIndex + 1, newLine);
            }
            WriteLines(path, lines);
        }

        /// <summary>
        /// ファイルの全行を読み込みます。ファイルがない場合は空の配列を返します。
        /// </summary>
        private static string[] ReadLines(string path)
        {
            if (!File.Exists(path))
            {
                return new string[0];
            }

            // ReadAllLines drops the line endings and WriteAllLines adds Environment.NewLine back,
            // so a file's original line endings are not preserved.
            return File.ReadAllLines(path, GetEncoding());
        }

        /// <summary>
        /// ファイルに全行を書き込みます。
        /// </summary>
        private static void WriteLines(string path, List<string> lines)
        {
            File.WriteAllLines(path, lines.ToArray(), GetEncoding());
        }

        /// <summary>
        /// INIファイルの文字コード
        /// </summary>
        private static Encoding GetEncoding()
        {
            // Reading and writing both use this one encoding, so text survives a round trip only
            // for characters that Shift-JIS can represent.
            return Encoding.GetEncoding("shift-jis");
        }

        /// <summary>
        /// セクション行であればセクション名を取り出します。
        /// </summary>
        private static bool TryGetSection(string line, out string section)
        {
            section = null;
            string text = line.Trim();
            // A line counts as a header whenever its trimmed text starts with "[", even if there
            // is no closing bracket.
            if (!text.StartsWith("["))
            {
                return false;
            }

            int end = text.IndexOf(']');
            // Example: "[ Main ] ; note" gives "Main", and "[Main" with no "]" takes the rest of
            // the line, which is also "Main".
            section = (end < 0 ? text.Substring(1) : text.Substring(1, end - 1)).Trim();
            return true;
        }

        /// <summary>
        /// エントリー行であればエントリー名と値を取り出します。
        /// </summary>
        private static bool TryGetEntry(string line, out string key, out string value)
        {
            key = null;
            value = null;
            string text = line.Trim();
            int equal = text.IndexOf('=');
            // Lines starting with ";" are comments, and a line with no "=" or with "=" as its
            // first character has no key, so neither is an entry.
            if (text.StartsWith(";") || equal <= 0)
            {
                return false;
            }

            key = text.Substring(0, equal).Trim();
            value = text.Substring(equal + 1).Trim();
            // One pair of matching outer quotes, double or single, is removed: "\"a b\"" gives "a
            // b", while "\"a'" keeps both marks.
            if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
            {
                value = value.Substring(1, value.Length - 2);
            }
            return true;
        }

        /// <summary>
        /// セクション名、エントリー名を大文字・小文字を区別せずに比較します。
        /// </summary>
        private static bool IsSame(string name1, string name2)
        {
            // Only the second argument is trimmed. Callers pass the name read from the file first,
            // which is already trimmed, and the caller's name second.
            return string.Equals(name1, name2 == null ? null : name2.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
