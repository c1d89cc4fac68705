using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// 入力規制のかけられたTextBox
	/// </summary>
	/// <remarks>
	/// 入力を規制するプロパティ
	/// RegInputMode：正規表現による入力規制
	/// KanaMode：かな入力規制
	/// ImeMode：IME入力モード
	/// を備える正規翻訳入力規制を持ったコントロール
	/// </remarks>
	public class ACInputDateTextBox : SSInputDateTextBox
	{
	}
}
