/*
 * Validation component that accepts a string only when every character is a full-width digit, a
 * full-width letter in either of two ranges, or a character listed in one of four SSStringConstant
 * strings.
 */
namespace SELROTEC.ACLibrary.Windows.Forms.Text
{
	using System;
	using SELROTEC.ACLibrary.Text;


	/// <summary>
	/// カナチェックコンポーネント
	/// </summary>
	public class SSKanaChecker : SSIValidationComponent
	{
        protected internal SSKanaChecker()
		{
		}

		/// <summary>
		/// 文字列のチェック
		/// </summary>
		/// <param name="s">チェック対象となる文字列</param>
		/// <returns>true...チェックOK</returns>
		public bool Validate(string s)
		{
			char[] charArray = s.ToCharArray();

			for (int i=0; i<s.Length; i++)
			{
				if (!this.Validate(charArray[i])) return false;
			}

			return true;
		}

		/// <summary>
		/// 文字のチェック
		/// </summary>
		/// <param name="c">チェック対象となる文字</param>
		/// <returns>true...チェックOK</returns>
		public bool Validate(char c)
		{
			// The three ranges are tested first, inclusive at both ends. A character outside all
			// of them fails only if IndexOf finds it in none of the four strings.
			if (c<SSStringConstant.NUM_ZEN_START || c>SSStringConstant.NUM_ZEN_END)
			{
				if (c<SSStringConstant.ABC_ZEN_LSTART || c>SSStringConstant.ABC_ZEN_LEND)
				{
					if (c<SSStringConstant.ABC_ZEN_SSTART || c>SSStringConstant.ABC_ZEN_SEND)
					{
						if (SSStringConstant.KANA_ZEN_RD.IndexOf(c) == -1 &&
							SSStringConstant.KANA_ZEN_DAKU1L.IndexOf(c) == -1 &&
							SSStringConstant.KANA_ZEN_DAKU2L.IndexOf(c) == -1 &&
							SSStringConstant.SYMBOL_ZEN_SP.IndexOf(c) == -1)
						{
							return false;
						}
					}
				}
			}

			return true;
		}
	}
}
