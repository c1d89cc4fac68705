/*
 * Holds one postal code's address, either ordinary towns or a large business office, as read-only
 * values. The array properties hand out copies, so callers cannot alter the stored names through
 * them. IsJigyosyo is true exactly when the office-name array is non-empty.
 */
namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// １つの郵便番号に対応する住所（または大口事業所）の情報です。
    /// </summary>
    public class SSAddressInfo
    {
        private readonly string _yubinNo;
        private readonly string _prefectureName;
        private readonly string _cityName;
        private readonly string[] _townNames;
        private readonly string[] _jigyosyoNames;

        /// <summary>SSAddressInfo クラスの新しいインスタンスを初期化します。</summary>
        /// <param name="yubinNo">郵便番号（"123-4567"）</param>
        /// <param name="prefectureName">都道府県名</param>
        /// <param name="cityName">市区町村名</param>
        /// <param name="townNames">町域名（事業所の場合はその所在地の町域以下）</param>
        /// <param name="jigyosyoNames">大口事業所名（事業所でない場合は空の配列）</param>
        public SSAddressInfo(string yubinNo, string prefectureName, string cityName, string[] townNames, string[] jigyosyoNames)
        {
            // Both arrays must be non-null; pass an empty array when there is no office.
            // IsJigyosyo, both array getters and AddressTexts read the arrays without null checks.
            _yubinNo = yubinNo;
            _prefectureName = prefectureName;
            _cityName = cityName;
            _townNames = townNames;
            _jigyosyoNames = jigyosyoNames;
        }

        /// <summary>郵便番号（"123-4567"）を取得します。</summary>
        public string YubinNo { get { return _yubinNo; } }

        /// <summary>都道府県名を取得します。</summary>
        public string PrefectureName { get { return _prefectureName; } }

        /// <summary>市区町村名を取得します。</summary>
        public string CityName { get { return _cityName; } }

        /// <summary>町域名を取得します。</summary>
        public string[] TownNames { get { return (string[])_townNames.Clone(); } }

        /// <summary>大口事業所の郵便番号であるかを取得します。</summary>
        public bool IsJigyosyo { get { return _jigyosyoNames.Length > 0; } }

        /// <summary>大口事業所名を取得します。</summary>
        public string[] JigyosyoNames { get { return (string[])_jigyosyoNames.Clone(); } }

        /// <summary>町域ごとの住所（都道府県名＋市区町村名＋町域名）を取得します。</summary>
        public string[] AddressTexts
        {
            get
            {
                // Builds one text per town name, joined without separators. For example,
                // prefecture P, city C and towns {T1, T2} give {PCT1, PCT2}; no towns give an
                // empty array.
                string[] texts = new string[_townNames.Length];
                for (int i = 0; i < texts.Length; i++)
                {
                    texts[i] = _prefectureName + _cityName + _townNames[i];
                }
                return texts;
            }
        }
    }
}
