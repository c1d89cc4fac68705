#region Using

using System.Security.Permissions;

#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
	#region DELEGATE
	#region SSFunctionClickEventHandler
	/// <summary>
	/// ファンクションバー：ファンククリックイベント処理用ハンドラ
	/// </summary>
	/// <param name="sender">送信元オブジェクト</param>
	/// <param name="e">ファンクションバー：ファンククリックイベント処理引数</param>
	public delegate void SSFunctionClickEventHandler(object sender, SSFunctionClickEventArgs e);
	#endregion SSFunctionClickEventHandler
	#endregion DELEGATE
}
