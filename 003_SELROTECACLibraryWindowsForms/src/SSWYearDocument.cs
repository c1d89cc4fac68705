/*
 * Year input document that keeps only the character '元' and digits, and falls back to the last
 * accepted text when the input is too long.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
	using System;
	using System.Windows.Forms;
	using System.Text;

	/// <summary>
	/// 「元」と数字だけを受け付ける年入力ドキュメントです。
	/// </summary>
	/// <include file="SmartSDK.xml" path="Class/Class[@name='SSWYEARDOCUMENT']/Elem[@name='SUMMARY']/data" />
	internal class SSWYearDocument : SSPlainDocument
	{
		private string _oldText = string.Empty;

		public SSWYearDocument() : base()
		{
		}

		public override string TextChange(string text)
		{
			// 元のコードでは文字の最大個数として MaxDispLimit を使用していました。
			// しかしこれでは入力可能最大桁数に DispLimit が使用されているので、
			// DispLimit を使うように修正しました。
			if(text.Length > this.DispLimit) return _oldText;

			string s = base.TextChange(text);

			StringBuilder hoge = new StringBuilder(s.Length);
			for(int i=0;i<s.Length;i++)
			{
				char ch = text[i];
				// Char.IsDigit also admits full-width digits. When the base leaves the text as is,
				// "元12" is kept whole and "R5" becomes "5".
				if(ch == '元' || Char.IsDigit(ch) == true) hoge.Append(ch);
			}

			_oldText = hoge.ToString();
			return hoge.ToString();
		}
	}
}
