/*
 * Holds character ranges and lookup tables for classifying Japanese text and converting it between
 * half-width and full-width forms, covering digits, Latin letters, kana and symbols, all exposed
 * as static read-only properties. Most tables come in pairs that match by index, so a character's
 * position in one string selects its counterpart in the other. The margin values are offsets that
 * turn a half-width code point into the full-width one by addition. SSStringChecker.IsAnkKana
 * reads SPACE_HAN, KANA_HAN_MI, KANA_HAN_START and KANA_HAN_DAKU2.
 */
namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// 文字列操作を行うためのメソッドを含む定数を公開します。
    /// </summary>
    public class SSStringConstant
    {
        private const char _num_han_start = '0';
        private const char _num_han_end = '9';
        private const char _num_zen_start = '０';
        private const char _num_zen_end = '９';
        /// <summary>
        /// This equals '０' − '0' (0xFF10 − 0x30 = 0xFEE0). For example, '5' is 0x35, and 0x35 +
        /// 0xFEE0 = 0xFF15, which is '５'; subtracting the margin reverses this.
        /// </summary>
        private const char _num_margin = 'ﻠ';

        public static char NUM_HAN_START
        {
            get
            {
                return _num_han_start;
            }
        }

        public static char NUM_HAN_END
        {
            get
            {
                return _num_han_end;
            }
        }

        public static char NUM_ZEN_START
        {
            get
            {
                return _num_zen_start;
            }
        }

        public static char NUM_ZEN_END
        {
            get
            {
                return _num_zen_end;
            }
        }

        public static char NUM_MARGIN
        {
            get
            {
                return _num_margin;
            }
        }


        /// <summary>
        /// Upper and lower case are kept as separate ranges because the six symbols [ \ ] ^ _ ` lie
        /// between 'Z' (0x5A) and 'a' (0x61).
        /// </summary>
        private const char _abc_han_lstart = 'A';
        private const char _abc_han_lend = 'Z';
        private const char _abc_han_sstart = 'a';
        private const char _abc_han_send = 'z';

        private const char _abc_zen_lstart = 'Ａ';
        private const char _abc_zen_lend = 'Ｚ';
        private const char _abc_zen_sstart = 'ａ';
        private const char _abc_zen_send = 'ｚ';

        /// <summary>
        /// This is the same offset as NUM_MARGIN: 'Ａ' (0xFF21) − 'A' (0x41) = 0xFEE0, and likewise
        /// 'ａ' − 'a'.
        /// </summary>
        private const char _abc_margin = 'ﻠ';


        public static char ABC_HAN_LSTART
        {
            get
            {
                return _abc_han_lstart;
            }
        }

        public static char ABC_HAN_LEND
        {
            get
            {
                return _abc_han_lend;
            }
        }

        public static char ABC_HAN_SSTART
        {
            get
            {
                return _abc_han_sstart;
            }
        }

        public static char ABC_HAN_SEND
        {
            get
            {
                return _abc_han_send;
            }
        }

        public static char ABC_ZEN_LSTART
        {
            get
            {
                return _abc_zen_lstart;
            }
        }

        public static char ABC_ZEN_LEND
        {
            get
            {
                return _abc_zen_lend;
            }
        }

        public static char ABC_ZEN_SSTART
        {
            get
            {
                return _abc_zen_sstart;
            }
        }

        public static char ABC_ZEN_SEND
        {
            get
            {
                return _abc_zen_send;
            }
        }

        public static char ABC_MARGIN
        {
            get
            {
                return _abc_margin;
            }
        }


        private const char _hira_start = '\u3040';
        private const char _hira_end = 'ゔ';
        /// <summary>
        /// 'ァ' (0x30A1) − 'ぁ' (0x3041) = 0x60. So 'あ' (0x3042) + 0x60 = 0x30A2, which is 'ア'.
        /// </summary>
        private const char _hira_kana_margin = (char)('ァ' - 'ぁ');

        public static char HIRA_START
        {
            get
            {
                return _hira_start;
            }
        }

        public static char HIRA_END
        {
            get
            {
                return _hira_end;
            }
        }

        public static char HIRA_KANA_MARGIN
        {
            get
            {
                return _hira_kana_margin;
            }
        }

        /// <summary>
        /// '゠' is U+30A0 and 'ヺ' is U+30FA, so this inclusive range takes in 'ヴ' (U+30F4) but stops
        /// before '・' (U+30FB) and 'ー' (U+30FC).
        /// </summary>
        private const char _kana_start = '゠';
        private const char _kana_end = 'ヺ';

        public static char KANA_START
        {
            get
            {
                return _kana_start;
            }
        }

        public static char KANA_END
        {
            get
            {
                return _kana_end;
            }
        }

        /// <summary>
        /// The kana run from '｡' (U+FF61) to 'ﾝ' (U+FF9D), followed directly by 'ﾞ' (U+FF9E) and
        /// 'ﾟ' (U+FF9F). So KANA_HAN_START through KANA_HAN_DAKU2 is the 63-character block that
        /// IsAnkKana accepts.
        /// </summary>
        private const char _kana_han_start = '｡';
        private const char _kana_han_end = 'ﾝ';
        private const char _kana_han_daku1 = 'ﾞ';
        private const char _kana_zen_daku1 = '゛';

        public static char KANA_HAN_START
        {
            get
            {
                return _kana_han_start;
            }
        }

        public static char KANA_HAN_END
        {
            get
            {
                return _kana_han_end;
            }
        }

        public static char KANA_HAN_DAKU1
        {
            get
            {
                return _kana_han_daku1;
            }
        }

        public static char KANA_ZEN_DAKU1
        {
            get
            {
                return _kana_zen_daku1;
            }
        }

        private const char _kana_han_daku2 = 'ﾟ';
        private const char _kana_zen_daku2 = '゜';

        public static char KANA_HAN_DAKU2
        {
            get
            {
                return _kana_han_daku2;
            }
        }

        public static char KANA_ZEN_DAKU2
        {
            get
            {
                return _kana_zen_daku2;
            }
        }


        /// <summary>
        /// Both strings are 65 characters and match by index, for example 'ｱ' ↔ 'ア' at index 16.
        /// 'ｲ' and 'ｴ' appear twice, at 17 and 19 and again at 60 and 61 opposite 'ヰ' and 'ヱ'.
        /// IndexOf on KANA_HAN therefore finds the first position, which selects 'イ' or 'エ'.
        /// </summary>
        private const string _kana_han =
            "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜｲｴﾝﾞﾟ";
        private const string _kana_zen =
            "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワヰヱン゛゜";
        /// <summary>
        /// Both strings are 21 characters, matched by index. A half-width base followed by 'ﾞ' maps
        /// to the voiced kana, for example 'ｶ' ↔ 'ガ', and the last pair is 'ｳ' ↔ 'ヴ'.
        /// </summary>
        private const string _kana_han_daku1l =
            "ｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾊﾋﾌﾍﾎｳ";
        private const string _kana_zen_daku1l =
            "ガギグゲゴザジズゼゾダヂヅデドバビブベボヴ";

        public static string KANA_HAN
        {
            get
            {
                return _kana_han;
            }
        }

        public static string KANA_ZEN
        {
            get
            {
                return _kana_zen;
            }
        }

        public static string KANA_HAN_DAKU1L
        {
            get
            {
                return _kana_han_daku1l;
            }
        }

        public static string KANA_ZEN_DAKU1L
        {
            get
            {
                return _kana_zen_daku1l;
            }
        }

        /// <summary>
        /// These are the five bases that take 'ﾟ', running from 'ﾊ' ↔ 'パ' to 'ﾎ' ↔ 'ポ'.
        /// </summary>
        private const string _kana_han_daku2l = "ﾊﾋﾌﾍﾎ";
        private const string _kana_zen_daku2l = "パピプペポ";

        public static string KANA_HAN_DAKU2L
        {
            get
            {
                return _kana_han_daku2l;
            }
        }

        public static string KANA_ZEN_DAKU2L
        {
            get
            {
                return _kana_zen_daku2l;
            }
        }

        /// <summary>
        /// U+0020 against U+3000. These are not NUM_MARGIN apart, because 0x20 + 0xFEE0 = 0xFF00.
        /// </summary>
        private const char _space_han = ' ';
        private const char _space_zen = '　';

        public static char SPACE_HAN
        {
            get
            {
                return _space_han;
            }
        }

        public static char SPACE_ZEN
        {
            get
            {
                return _space_zen;
            }
        }

        private const string _kuten_han = "､｡";
        private const string _kuten_zen = "、。";

        public static string KUTEN_HAN
        {
            get
            {
                return _kuten_han;
            }
        }

        public static string KUTEN_ZEN
        {
            get
            {
                return _kuten_zen;
            }
        }


        private const string _dakuten_han = "ﾞﾟ";
        private const string _dakuten_zen = "゛゜";

        public static string DAKUTEN_HAN
        {
            get
            {
                return _dakuten_han;
            }
        }

        public static string DAKUTEN_ZEN
        {
            get
            {
                return _dakuten_zen;
            }
        }

        /// <summary>
        /// Both strings are 33 characters, matched by index. '\\' pairs with '￥' at index 9 and '･'
        /// pairs with '・' at the end. The space is not in either string.
        /// </summary>
        private const string _symbol_han = "!\"#$%&'?^\\~|_@`()[]{}<>;:,.+-*/=･";
        private const string _symbol_zen = "！”＃＄％＆’？＾￥～｜＿＠‘（）［］｛｝＜＞；：，．＋－＊／＝・";

        public static string SYMBOL_HAN
        {
            get
            {
                return _symbol_han;
            }
        }

        public static string SYMBOL_ZEN
        {
            get
            {
                return _symbol_zen;
            }
        }

        private const string _symbol_zen_sp = "　！”＃＄％＆’？＾￥～｜＿＠‘（）［］｛｝＜＞；：，．＋－＊／＝ー";

        public static string SYMBOL_ZEN_SP
        {
            get
            {
                return _symbol_zen_sp;
            }
        }

        /// <summary>
        /// This is KANA_ZEN without 'ヰ' and 'ヱ', 63 characters long. Up to 'ワ' (index 59) it
        /// matches KANA_HAN by index; from 'ン' on, its positions are two lower.
        /// </summary>
        private const string _kana_zen_rd =
            "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";

        public static string KANA_ZEN_RD
        {
            get
            {
                return _kana_zen_rd;
            }
        }

        /// <summary>
        /// Both strings are 35 characters: small kana paired by index with full-size ones, for
        /// example 'ャ' ↔ 'ヤ' at 18. 'ゐ' and 'ゑ' pair with 'い' and 'え', and 'ヲ' and 'ｦ' pair with
        /// 'オ' and 'ｵ'.
        /// </summary>
        private const string _syouon = "ぁぃぅぇぉっゃゅょゎゐゑァィゥェォッャュョヮヵヶヲｧｨｩｪｫｬｭｮｯｦ";
        private const string _lyouon = "あいうえおつやゆよわいえアイウエオツヤユヨワカケオｱｲｳｴｵﾔﾕﾖﾂｵ";

        public static string SYOUON
        {
            get
            {
                return _syouon;
            }
        }

        public static string LYOUON
        {
            get
            {
                return _lyouon;
            }
        }

        /// <summary>
        /// These are the same pairs without 'ヲ'↔'オ' and 'ｦ'↔'ｵ', 33 characters each.
        /// </summary>
        private const string _syouon2 = "ぁぃぅぇぉっゃゅょゎゐゑァィゥェォッャュョヮヵヶｧｨｩｪｫｬｭｮｯ";
        private const string _lyouon2 = "あいうえおつやゆよわいえアイウエオツヤユヨワカケｱｲｳｴｵﾔﾕﾖﾂ";

        public static string SYOUON2
        {
            get
            {
                return _syouon2;
            }
        }

        public static string LYOUON2
        {
            get
            {
                return _lyouon2;
            }
        }

        /// <summary>
        /// In KANA_HAN_DAKU1L, 'ﾁ' and 'ﾂ' sit at 11 and 12, and 'ｼ' and 'ｽ' sit at 6 and 7. These
        /// indexes select 'ヂ', 'ヅ', 'ジ' and 'ズ' in KANA_ZEN_DAKU1L.
        /// </summary>
        private const char _kana_han_ti = 'ﾁ';
        private const char _kana_han_tu = 'ﾂ';
        private const char _kana_han_si = 'ｼ';
        private const char _kana_han_su = 'ｽ';

        private const char _kana_zen_di = 'ヂ';
        private const char _kana_zen_du = 'ヅ';
        private const char _kana_zen_zi = 'ジ';
        private const char _kana_zen_zu = 'ズ';

        private const char _hira_zen_di = 'ぢ';
        private const char _hira_zen_du = 'づ';
        private const char _hira_zen_zi = 'じ';
        private const char _hira_zen_zu = 'ず';

        /// <summary>
        /// 'ｰ' is U+FF70 and lies inside the half-width kana block. KANA_HAN_MI is ASCII '-'
        /// (U+002D) and lies outside it, so IsAnkKana has to test KANA_HAN_MI separately.
        /// </summary>
        private const char _kana_han_bo = 'ｰ';
        private const char _kana_han_mi = '-';

        public static char KANA_HAN_TI
        {
            get
            {
                return _kana_han_ti;
            }
        }

        public static char KANA_HAN_TU
        {
            get
            {
                return _kana_han_tu;
            }
        }

        public static char KANA_HAN_SI
        {
            get
            {
                return _kana_han_si;
            }
        }

        public static char KANA_HAN_SU
        {
            get
            {
                return _kana_han_su;
            }
        }

        public static char KANA_ZEN_DI
        {
            get
            {
                return _kana_zen_di;
            }
        }

        public static char KANA_ZEN_DU
        {
            get
            {
                return _kana_zen_du;
            }
        }

        public static char KANA_ZEN_ZI
        {
            get
            {
                return _kana_zen_zi;
            }
        }

        public static char KANA_ZEN_ZU
        {
            get
            {
                return _kana_zen_zu;
            }
        }

        public static char HIRA_ZEN_DI
        {
            get
            {
                return _hira_zen_di;
            }
        }

        public static char HIRA_ZEN_DU
        {
            get
            {
                return _hira_zen_du;
            }
        }

        public static char HIRA_ZEN_ZI
        {
            get
            {
                return _hira_zen_zi;
            }
        }

        public static char HIRA_ZEN_ZU
        {
            get
            {
                return _hira_zen_zu;
            }
        }

        public static char KANA_HAN_BO
        {
            get
            {
                return _kana_han_bo;
            }
        }

        public static char KANA_HAN_MI
        {
            get
            {
                return _kana_han_mi;
            }
        }


        /// <summary>
        /// ANK1 spans U+0020 to U+009F, which leaves out tab, CR and LF. ANK2 is the same U+FF61 to
        /// U+FF9F block as KANA_HAN_START through KANA_HAN_DAKU2.
        /// </summary>
        private const char _ank1_start = '\x0020';
        private const char _ank1_end = '\x009F';
        private const char _ank2_start = '｡';
        private const char _ank2_end = 'ﾟ';

        public static char ANK1_START
        {
            get
            {
                return _ank1_start;
            }
        }

        public static char ANK1_END
        {
            get
            {
                return _ank1_end;
            }
        }

        public static char ANK2_START
        {
            get
            {
                return _ank2_start;
            }
        }

        public static char ANK2_END
        {
            get
            {
                return _ank2_end;
            }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        private SSStringConstant()
        {
        }
    }
}
