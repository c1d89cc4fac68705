namespace SELROTEC.ACLibrary.Windows.Forms.Text
{
	using System;

	using SELROTEC.ACLibrary.Text;

	/// <summary>
	/// 全角変換コンポーネント
	/// </summary>
	public class SSZenConverter : SSIConverterComponent
	{
        protected internal SSZenConverter()
		{
		}

		/// <summary>
		/// 文字列変換
		/// </summary>
		/// <param name="c">変換前の文字</param>
		/// <returns>変換後の文字</returns>
		public char Convert(char c)
		{
			// The first converter that changes the character wins; digits and letters are tried
			// before kana.
			char rc;

			//数値変換
			rc = SSStringConverter.ConvNumericHanToZen(c);
			if (rc == c)
			{
				//アルファベット変換
				rc = SSStringConverter.ConvAlphabetHanToZen(c);
				if (rc == c)
				{
					//空白変換
					rc = SSStringConverter.ConvSpaceHanToZen(c);
					if (rc == c)
					{
						//記号文字変換
						rc = SSStringConverter.ConvSymbolHanToZen(c);
						if (rc == c)
						{
							//カタカナ変換
							rc = SSStringConverter.ConvKanaHanToZen(c);
							if (rc == c)
							{
								//句読点変換
								rc = SSStringConverter.ConvKutenHanToZen(c);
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
            // The string overload goes through ConvHanToZen instead of the per-character Convert,
            // so its result can differ from that chain.
            return  SSStringConverter.ConvHanToZen(s, false);
		}
	}
}
