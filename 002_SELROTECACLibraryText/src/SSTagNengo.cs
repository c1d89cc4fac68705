/*
 * Carries one era's fixed data: a digit code, a symbol string, the start date as a yyyymmdd
 * integer, the full and one-character names, and a letter. Every field is set once in the
 * constructor and exposed only through read-only properties, so shared instances such as those in
 * SSEraData cannot be changed by callers.
 */
namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 元号（年号）の情報です。
    /// </summary>
    public class SSTagNengo
    {
        /// <summary>
        /// Code is a char digit, '1' for Meiji up to '5' for Reiwa in SSEraData, not an int.
        /// </summary>
        private readonly char _code;
        private readonly string _strID;
        /// <summary>
        /// Start dates are compared as plain integers, which orders them correctly because year,
        /// month and day sit in fixed digit positions: 19890108 &lt; 20190501.
        /// </summary>
        private readonly int _startYMD;
        private readonly string _gouLong;
        private readonly string _gouShort;
        private readonly char _alphabet;

        /// <summary>SSTagNengo クラスの新しいインスタンスを初期化します。</summary>
        /// <param name="code">元号コード（明治=1 … 令和=5）</param>
        /// <param name="strID">元号記号（"H" など）</param>
        /// <param name="startYMD">開始日（西暦 yyyymmdd）</param>
        /// <param name="gouLong">元号名（"平成" など）</param>
        /// <param name="gouShort">元号の略称（"平" など）</param>
        /// <param name="alphabet">元号のアルファベット１文字（'H' など）</param>
        public SSTagNengo(char code, string strID, int startYMD, string gouLong, string gouShort, char alphabet)
        {
            _code = code;
            _strID = strID;
            _startYMD = startYMD;
            _gouLong = gouLong;
            _gouShort = gouShort;
            _alphabet = alphabet;
        }

        /// <summary>元号コードを取得します。</summary>
        public char Code { get { return _code; } }

        /// <summary>元号記号を取得します。</summary>
        public string StrID { get { return _strID; } }

        /// <summary>開始日（西暦 yyyymmdd）を取得します。</summary>
        public int StartYMD { get { return _startYMD; } }

        /// <summary>元号名を取得します。</summary>
        public string GouLong { get { return _gouLong; } }

        /// <summary>元号の略称を取得します。</summary>
        public string GouShort { get { return _gouShort; } }

        /// <summary>元号のアルファベット１文字を取得します。</summary>
        public char Alphabet { get { return _alphabet; } }
    }
}
