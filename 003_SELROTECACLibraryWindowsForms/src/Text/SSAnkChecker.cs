/*
 * Validation component that accepts a string only if every character lies in the ANK1 or ANK2
 * range of SSStringConstant.
 */
namespace SELROTEC.ACLibrary.Windows.Forms.Text
{
	using SELROTEC.ACLibrary.Text;


	/// <summary>
	/// ANKだけをチェックするチェックコンポーネント
	/// </summary>
	public class SSAnkChecker : SSIValidationComponent
	{
        protected internal SSAnkChecker()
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

			// An empty string passes. The first character outside both ranges fails the whole
			// string.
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
			// Both range bounds are inclusive.
			if (c<SSStringConstant.ANK1_START || c>SSStringConstant.ANK1_END)
			{
				if (c<SSStringConstant.ANK2_START || c>SSStringConstant.ANK2_END)
				{
					return false;
				}
			}

			return true;
		}
	}
}
