/*
 * Looks up postal addresses in a CSV embedded in the assembly. Load reads it once, under a lock,
 * into a shared list that every search then reuses. Load merges consecutive address rows with the
 * same code, prefecture and city into one SSAddressInfo holding all their towns, and each
 * large-office row becomes its own entry. GetAddress matches the normalized seven-digit code,
 * FindByAddressText tests prefix relations in both directions against each town, and
 * FindByJigyosyoNameNGram matches office names that contain every two-character piece of the
 * query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 郵便番号と住所の検索です。郵便番号データ（SSYubin.csv、ライブラリに同梱）を使います。
    /// </summary>
    /// <remarks>
    /// データは１行に「種別,郵便番号(7桁),都道府県,市区町村,町域,事業所名」です。種別 A は住所、J は大口事業所です。
    /// 同じ郵便番号の住所の行は、町域を並べた１つの住所情報になります。
    /// </remarks>
    public static class SSYubin
    {
        /// <summary>データのリソース名。</summary>
        private const string ResourceName = "SELROTEC.ACLibrary.Util.SSYubin.csv";

        /// <summary>読み込んだ住所情報（郵便番号順）。</summary>
        private static List<SSAddressInfo> _list;

        /// <summary>
        /// Guards the one-time load so that concurrent first calls build the list only once.
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>郵便番号の住所情報を返します。ハイフンの有無は問いません。見つからない場合は空の配列です。</summary>
        public static SSAddressInfo[] GetAddress(string yubinNo)
        {
            // Example: "１２３-4567" normalizes to "1234567". Anything that is not exactly seven
            // digits after this returns an empty array without loading the data.
            string key = Normalize(yubinNo);
            List<SSAddressInfo> result = new List<SSAddressInfo>();
            if (key.Length == 7)
            {
                foreach (SSAddressInfo info in Load())
                {
                    // Each stored code is normalized again on every call, and the whole list is
                    // scanned.
                    if (Normalize(info.YubinNo) == key)
                    {
                        result.Add(info);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 住所から住所情報を検索します。住所は都道府県名から、または市区町村名から書きます（市区町村名は省略できません）。
        /// 住所が町域より詳しい（番地を含むなど）場合も、その町域が見つかります。
        /// </summary>
        public static SSAddressInfo[] FindByAddressText(string addressText)
        {
            string query = RemoveSpaces(addressText);
            List<SSAddressInfo> result = new List<SSAddressInfo>();
            if (query.Length == 0)
            {
                return result.ToArray();
            }
            foreach (SSAddressInfo info in Load())
            {
                foreach (string town in info.TownNames)
                {
                    string full = info.PrefectureName + info.CityName + town;
                    string local = info.CityName + town;
                    // Both forms are tried so the query may start with either the prefecture or
                    // the city. A query that is a prefix of the name, such as a prefecture plus
                    // part of a city, matches every town there, and a query longer than the name,
                    // such as one with a block number, matches through the reverse test.
                    if (full.StartsWith(query) || local.StartsWith(query) || query.StartsWith(full) || query.StartsWith(local))
                    {
                        result.Add(info);
                        // The break adds each entry at most once, even if several of its towns
                        // match.
                        break;
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 大口事業所名から住所情報を検索します。検索語の２文字ずつの組（N-gram）をすべて含む事業所名が見つかります。
        /// </summary>
        internal static SSAddressInfo[] FindByJigyosyoNameNGram(string name)
        {
            string query = RemoveSpaces(name);
            List<SSAddressInfo> result = new List<SSAddressInfo>();
            if (query.Length == 0)
            {
                return result.ToArray();
            }
            List<string> grams = new List<string>();
            // A one-character query cannot form a pair, so that character is the only piece.
            if (query.Length == 1)
            {
                grams.Add(query);
            }
            // Example: "ABCD" gives "AB", "BC" and "CD". The pieces need not be adjacent or in
            // order within the office name.
            for (int i = 0; i + 2 <= query.Length; i++)
            {
                grams.Add(query.Substring(i, 2));
            }
            foreach (SSAddressInfo info in Load())
            {
                // Address entries carry an empty office-name array, so only J rows can match.
                foreach (string jigyosyo in info.JigyosyoNames)
                {
                    bool all = true;
                    foreach (string gram in grams)
                    {
                        if (jigyosyo.IndexOf(gram, StringComparison.Ordinal) < 0)
                        {
                            all = false;
                            break;
                        }
                    }
                    if (all)
                    {
                        result.Add(info);
                        break;
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>データを読み込みます（最初の１回のみ）。</summary>
        private static List<SSAddressInfo> Load()
        {
            // The lock covers the whole load, so a second caller waits instead of seeing a partly
            // filled list; once _list is set, later calls just return it.
            lock (_syncRoot)
            {
                if (_list != null)
                {
                    return _list;
                }
                List<SSAddressInfo> list = new List<SSAddressInfo>();
                // The resource name must match the embedded file's full name, including its
                // namespace prefix.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName))
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    string line;
                    string lastKey = null;
                    List<string> towns = null;
                    string[] last = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length == 0 || line[0] == '#')
                        {
                            continue;
                        }
                        string[] f = line.Split(',');
                        // The seven-digit code is stored with a hyphen after the third digit, so
                        // 1234567 becomes 123-4567; GetAddress removes the hyphen again by
                        // normalizing.
                        string no = f[1].Substring(0, 3) + "-" + f[1].Substring(3);
                        // Office rows are added at once and do not close the pending address
                        // group, so an office row between two rows with the same key leaves those
                        // rows in one group.
                        if (f[0] == "J")
                        {
                            list.Add(new SSAddressInfo(no, f[2], f[3], new string[] { f[4] }, new string[] { f[5] }));
                            continue;
                        }
                        // Grouping depends on rows with the same key being consecutive; if the
                        // same key appears again later, it starts a separate entry.
                        string key = f[1] + "," + f[2] + "," + f[3];
                        if (key != lastKey)
                        {
                            if (last != null)
                            {
                                // When the key changes, the previous group is added, built from
                                // its first row's fields and every town collected. A group is
                                // therefore added only after its last row, possibly after office
                                // rows that follow it.
                                list.Add(new SSAddressInfo(last[1].Substring(0, 3) + "-" + last[1].Substring(3), last[2], last[3], towns.ToArray(), new string[0]));
                            }
                            lastKey = key;
                            last = f;
                            towns = new List<string>();
                        }
                        towns.Add(f[4]);
                    }
                    // The final group has no later key change to trigger it, so it is added after
                    // the loop.
                    if (last != null)
                    {
                        list.Add(new SSAddressInfo(last[1].Substring(0, 3) + "-" + last[1].Substring(3), last[2], last[3], towns.ToArray(), new string[0]));
                    }
                }
                _list = list;
                return _list;
            }
        }

        /// <summary>郵便番号から数字以外を除きます（全角数字は半角にします）。</summary>
        private static string Normalize(string yubinNo)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in yubinNo ?? string.Empty)
            {
                if ('0' <= c && c <= '9')
                {
                    sb.Append(c);
                }
                else if ('０' <= c && c <= '９')
                {
                    // Full-width digits are mapped by offset: '５' minus '０' is 5, which gives '5'.
                    sb.Append((char)('0' + (c - '０')));
                }
            }
            return sb.ToString();
        }

        /// <summary>空白（半角・全角）を除きます。</summary>
        private static string RemoveSpaces(string text)
        {
            // Only the ASCII space and the ideographic space are removed; tabs and other
            // whitespace remain.
            return (text ?? string.Empty).Replace(" ", string.Empty).Replace("　", string.Empty);
        }
    }
}
