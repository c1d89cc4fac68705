/*
 * Applies numeric editing rules on top of the plain-text rules. TextChange first runs the base
 * conversion, validation and width limit. It then reduces the text to a sign, digits and one
 * decimal point, rejects too many digits by returning the last accepted text, and reapplies zero
 * padding and grouping. Format builds a .NET custom format string from the same settings, and
 * EditText uses it to reformat a parsed value. The value getters parse with commas removed and
 * fall back to 0.
 */
using System;
using System.Globalization;
using System.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// 数値入力の編集規則（整数桁数・小数桁数・0詰め・桁区切り・符号）を保持するドキュメントです。
	/// </summary>
	public class SSNumberDocument : SSPlainDocument
	{
		private bool _negativeValueEnable = true;
		private SSSeisuuFormat _intFormat = SSSeisuuFormat.Normal;
		private SSSyousuuFormat _decFormat = SSSyousuuFormat.Normal;
		private int _maxIntLength = 15;
		private int _maxDecLength;
		private bool _thousandsSeparator;
		private bool _zeroToEmpty;

		/// <summary>最後に受け付けた文字列。</summary>
		private string _lastText = string.Empty;

		/// <summary>SSNumberDocument クラスの新しいインスタンスを初期化します。</summary>
		public SSNumberDocument() : base()
		{
		}

		#region プロパティ
		/// <summary>負の値を許可するかを取得/設定します。</summary>
		public bool NegativeValueEnable
		{
			get { return _negativeValueEnable; }
			set { _negativeValueEnable = value; }
		}

		/// <summary>整数部のフォーマットを取得/設定します。</summary>
		public SSSeisuuFormat IntFormat
		{
			get { return _intFormat; }
			set { _intFormat = value; }
		}

		/// <summary>小数部のフォーマットを取得/設定します。</summary>
		public SSSyousuuFormat DecFormat
		{
			get { return _decFormat; }
			set { _decFormat = value; }
		}

		/// <summary>整数部の最大桁数を取得/設定します。</summary>
		public int MaxIntLength
		{
			get { return _maxIntLength; }
			set { _maxIntLength = value; }
		}

		/// <summary>小数部の最大桁数を取得/設定します。</summary>
		public int MaxDecLength
		{
			get { return _maxDecLength; }
			set { _maxDecLength = value; }
		}

		/// <summary>整数部を3桁ずつカンマで区切るかを取得/設定します。</summary>
		public bool ThousandsSeparator
		{
			get { return _thousandsSeparator; }
			set { _thousandsSeparator = value; }
		}

		/// <summary>0 を空文字で表示するかを取得/設定します。</summary>
		public bool ZeroToEmpty
		{
			get { return _zeroToEmpty; }
			set { _zeroToEmpty = value; }
		}

		/// <summary>現在の設定に対応する数値の書式文字列を取得します。</summary>
		public string Format
		{
			get
			{
				// Example: Normal integers with the separator on, 2 decimals and Normal decimals
				// give "#,0.##"; ZeroToEmpty turns it into "#,0.##;-#,0.##;''", whose third
				// section prints zero as an empty string.
				string intPart = (_intFormat == SSSeisuuFormat.ZeroZume && _maxIntLength > 0) ? new string('0', _maxIntLength) : "0";
				if (_thousandsSeparator)
				{
					intPart = "#," + intPart;
				}
				string decPart = string.Empty;
				if (_maxDecLength > 0)
				{
					decPart = "." + new string(_decFormat == SSSyousuuFormat.ZeroZume ? '0' : '#', _maxDecLength);
				}
				string format = intPart + decPart;
				if (_zeroToEmpty)
				{
					format = format + ";-" + format + ";''";
				}
				return format;
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 入力中の文字列に数値の編集規則を適用します。
		/// 桁数を超えた変更は受け付けず、直前の文字列に戻します。
		/// </summary>
		public override string TextChange(string text)
		{
			text = base.TextChange(text);
			if (text.Length == 0)
			{
				_lastText = text;
				return text;
			}

			// A '-' anywhere marks the value negative; the loop drops it along with every other
			// non-digit, and the sign is put back in front, so a lone "-" comes back as "-".
			bool negative = _negativeValueEnable && text.IndexOf('-') >= 0;
			bool point = false;
			StringBuilder intDigits = new StringBuilder();
			StringBuilder decDigits = new StringBuilder();
			// Only the first '.' is kept, and only when decimals are allowed; otherwise the digits
			// after it join the integer part, so "1.5" with MaxDecLength 0 becomes "15".
			foreach (char c in text)
			{
				if ('0' <= c && c <= '9')
				{
					(point ? decDigits : intDigits).Append(c);
				}
				else if (c == '.' && !point && _maxDecLength > 0)
				{
					point = true;
				}
			}

			// Leading zeros are dropped, so padded or grouped text from an earlier call is
			// normalized again: "007" becomes "7" and "000" becomes "0".
			string intText = intDigits.ToString().TrimStart('0');
			if (intText.Length == 0 && intDigits.Length > 0)
			{
				intText = "0";
			}
			// With MaxIntLength 3, typing "1234" returns the previously accepted "123"; the floor
			// of 1 still lets "0" through when MaxIntLength is 0.
			if (intText.Length > Math.Max(_maxIntLength, 1) || decDigits.Length > _maxDecLength)
			{
				return _lastText;
			}

			if (intText.Length > 0)
			{
				intText = FormatInteger(intText);
			}

			string result = (negative ? "-" : string.Empty) + intText + (point ? "." + decDigits.ToString() : string.Empty);
			_lastText = result;
			return result;
		}

		/// <summary>整数部の数字列に0詰めと桁区切りを適用します。</summary>
		private string FormatInteger(string digits)
		{
			if (_intFormat == SSSeisuuFormat.ZeroZume && digits.Length < _maxIntLength)
			{
				digits = digits.PadLeft(_maxIntLength, '0');
			}
			if (!_thousandsSeparator)
			{
				return digits;
			}
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < digits.Length; i++)
			{
				// A comma goes before each digit that starts a group of three counted from the
				// right, so "1234567" gets commas at i = 1 and i = 4, giving "1,234,567".
				if (i > 0 && (digits.Length - i) % 3 == 0)
				{
					sb.Append(',');
				}
				sb.Append(digits[i]);
			}
			return sb.ToString();
		}

		/// <summary>文字列を数値として解釈し、現在の書式で編集した文字列を返します。数値でない文字列はそのまま返します。</summary>
		public string EditText(string text)
		{
			decimal value;
			if (!TryParse(text, out value))
			{
				return text ?? string.Empty;
			}
			if (!_negativeValueEnable && value < 0)
			{
				value = -value;
			}
			// Rounds half away from zero to the decimal limit before Format is applied, so 1.235
			// with 2 decimals becomes 1.24.
			value = Math.Round(value, Math.Max(_maxDecLength, 0), MidpointRounding.AwayFromZero);
			string result = value.ToString(this.Format, CultureInfo.CurrentCulture);
			_lastText = result;
			return result;
		}

		/// <summary>文字列の数値を long で返します。数値でない場合は 0 を返します。</summary>
		public long LongValue(string text)
		{
			decimal value;
			if (!TryParse(text, out value))
			{
				return 0;
			}
			// The cast truncates toward zero, so "-2.7" gives -2; a value outside the long range
			// makes the cast throw OverflowException.
			return (long)value;
		}

		/// <summary>文字列の数値を double で返します。数値でない場合は 0 を返します。</summary>
		public double DoubleValue(string text)
		{
			decimal value;
			if (!TryParse(text, out value))
			{
				return 0;
			}
			return (double)value;
		}

		/// <summary>文字列の数値を decimal で返します。数値でない場合は 0 を返します。</summary>
		public decimal DecimalValue(string text)
		{
			decimal value;
			if (!TryParse(text, out value))
			{
				return 0;
			}
			return value;
		}

		/// <summary>桁区切りを除いて数値を解釈します。</summary>
		private static bool TryParse(string text, out decimal value)
		{
			value = 0;
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			// Commas are removed before parsing whatever the culture; a trailing sign is also
			// accepted, so "5-" reads as -5.
			NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;
			return decimal.TryParse(text.Replace(",", string.Empty), styles, CultureInfo.CurrentCulture, out value);
		}
		#endregion
	}
}
