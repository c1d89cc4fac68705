/*
 * Validation component that accepts a string only when no character is ANK: each one must lie
 * outside both ANK ranges and also fail SSStringChecker.IsAnk.
 */
namespace SELROTEC.ACLibrary.Windows.Forms.Text
{
	using SELROTEC.ACLibrary.Text;


	/// <summary>
	/// ANKチェックコンポーネント
	/// </summary>
	public class SSNonAnkChecker : SSIValidationComponent
	{
        protected internal SSNonAnkChecker()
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
			// A character passes only if both the range test and IsAnk reject it. An empty string
			// passes the string check.
			if ((c<SSStringConstant.ANK1_START || c>SSStringConstant.ANK1_END)
				&& (c<SSStringConstant.ANK2_START || c>SSStringConstant.ANK2_END))
			{
                if (!SSStringChecker.IsAnk(c))
				{
					return true;
				}
			}
			return false;
		}
	}
}
