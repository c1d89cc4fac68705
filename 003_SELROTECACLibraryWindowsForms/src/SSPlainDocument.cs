/*
 * Holds the text editing rules that are applied on each change. TextChange runs an optional
 * converter, then an optional per-character validator, then a width limit counted by
 * SSStringUtils.GetStringBytes. It remembers each result so that a rejected over-limit change can
 * fall back to it. CutOver trims text using per-character widths.
 */
using System.Text;

using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Windows.Forms.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// テキスト入力の編集規則（表示桁数制限・入力文字検証・文字変換）を保持するドキュメントです。
	/// </summary>
	public class SSPlainDocument
	{
		/// <summary>表示桁数制限（半角=1、全角=2）。0 は制限なし。</summary>
		private int _dispLimit;

		/// <summary>制限を超えた文字列を切り詰めるか。</summary>
		private bool _isCutOver = true;

		/// <summary>入力文字の検証コンポーネント。</summary>
		private SSIValidationComponent _checker;

		/// <summary>文字変換コンポーネント。</summary>
		private SSIConverterComponent _converter;

		/// <summary>最後に受け付けた文字列。</summary>
		private string _lastText = string.Empty;

		/// <summary>SSPlainDocument クラスの新しいインスタンスを初期化します。</summary>
		public SSPlainDocument()
		{
		}

		/// <summary>表示桁数制限（半角=1、全角=2）を取得/設定します。0 は制限なし。</summary>
		public int DispLimit
		{
			get { return _dispLimit; }
			set { _dispLimit = value; }
		}

		/// <summary>
		/// 表示桁数制限を超えた文字列を制限位置で切り詰めるかを設定します。
		/// false の場合、制限を超えた変更は受け付けず、直前の文字列に戻します。
		/// </summary>
		public bool IsCutOver
		{
			get { return _isCutOver; }
			set { _isCutOver = value; }
		}

		/// <summary>入力文字の検証コンポーネントを設定します。</summary>
		public void SetValidationChecker(SSIValidationComponent checker)
		{
			_checker = checker;
		}

		/// <summary>文字変換コンポーネントを設定します。</summary>
		public void SetConvertComponent(SSIConverterComponent converter)
		{
			_converter = converter;
		}

		/// <summary>文字変換コンポーネントを解除します。</summary>
		public void RemoveConvertComponent()
		{
			_converter = null;
		}

		/// <summary>
		/// 変更後の文字列に編集規則を適用し、受け付ける文字列を返します。
		/// 変換 → 検証（不正な文字を取り除く）→ 表示桁数制限の順に適用します。
		/// </summary>
		/// <param name="text">変更後の文字列</param>
		/// <returns>受け付ける文字列</returns>
		public virtual string TextChange(string text)
		{
			if (text == null)
			{
				text = string.Empty;
			}

			// Conversion runs before validation, so the validator judges the converted characters.
			if (_converter != null)
			{
				text = _converter.Convert(text);
			}

			if (_checker != null)
			{
				StringBuilder sb = new StringBuilder(text.Length);
				foreach (char c in text)
				{
					// 改行は検証の対象外
					if (c == '\r' || c == '\n' || _checker.Validate(c))
					{
						sb.Append(c);
					}
				}
				text = sb.ToString();
			}

			if (_dispLimit > 0 && SSStringUtils.GetStringBytes(text) > _dispLimit)
			{
				// When IsCutOver is false, an over-limit change is refused by returning the last
				// accepted text, but only if that text itself fits; otherwise, for example after
				// DispLimit was lowered, the new text is cut instead.
				if (!_isCutOver && SSStringUtils.GetStringBytes(_lastText) <= _dispLimit)
				{
					return _lastText;
				}
				text = CutOver(text, _dispLimit);
			}

			_lastText = text;
			return text;
		}

		/// <summary>文字列を表示桁数制限に収まるよう末尾から切り詰めます。</summary>
		private static string CutOver(string text, int limit)
		{
			int bytes = 0;
			int i = 0;
			for (; i < text.Length; i++)
			{
				// Half-width (IsAnk) characters count 1 and all others count 2, so a limit of 5
				// applied to "ab全角" keeps "ab全" (1+1+2), because 角 would bring the count to 6.
				int w = SSStringChecker.IsAnk(text[i]) ? 1 : 2;
				if (bytes + w > limit)
				{
					break;
				}
				bytes += w;
			}
			// サロゲートペアを分断しない
			if (i > 0 && char.IsHighSurrogate(text[i - 1]))
			{
				i--;
			}
			return text.Substring(0, i);
		}
	}
}
