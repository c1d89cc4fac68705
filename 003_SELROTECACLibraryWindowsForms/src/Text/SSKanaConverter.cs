/*
 * Conversion component that turns each character into its full-width or katakana form by trying a
 * chain of SSStringConverter conversions.
 */
namespace SELROTEC.ACLibrary.Windows.Forms.Text
{
	using System;
	using System.Text;
	using SELROTEC.ACLibrary.Text;

	/// <summary>
	/// カナ変換コンポーネント
	/// </summary>
	public class SSKanaConverter : SSIConverterComponent
	{
        protected internal SSKanaConverter()
		{
		}

		/// <summary>
		/// 文字列変換
		/// </summary>
		/// <param name="c">変換前の文字</param>
		/// <returns>変換後の文字</returns>
		public char Convert(char c)
		{
			char rc;

			//数値変換
			rc = SSStringConverter.ConvNumericHanToZen(c);
			// Each step runs only if the previous one left the character unchanged, so the first
			// converter that alters it wins, and the order decides any overlap. A character that
			// no step changes is returned as is.
			if (rc == c)
			{
				//空白変換
				rc = SSStringConverter.ConvSpaceHanToZen(c);
				if (rc == c)
				{
					//カタカナ変換
					rc = SSStringConverter.ConvKanaHanToZen(c);
					if (rc == c)
					{
						//ひらがな変換(FOR ::KANA:: MODE)
						rc = SSStringConverter.ConvHiraToKana(c);
						if (rc == c)
						{
							//にごり、半濁点変換
							rc = SSStringConverter.ConvDakutenHanToZen(c);
							if (rc == c)
							{
								//記号文字変換
								rc = SSStringConverter.ConvSymbolHanToZen(c);
								if (rc == c)
								{
									//半角アルファベット
									rc = SSStringConverter.ConvAlphabetHanToZen(c);
								}
							}
						}
					}
				}
			}


			return rc;
		}

		/// <summary>
		/// 文字列変換
		/// </summary>
		/// <param name="s">変換前の文字列 </param>
		/// <returns>変換後の文字列</returns>
		public string Convert(string s)
		{
			StringBuilder sb = new StringBuilder();
			char[] cArray = s.ToCharArray();

			// Characters are converted one at a time with no look at their neighbours, so the
			// output always has the same length as the input.
			for (int i=0; i<s.Length; i++)
			{
				sb.Append(this.Convert(cArray[i]));
			}

			return sb.ToString();
		}
	}
}
