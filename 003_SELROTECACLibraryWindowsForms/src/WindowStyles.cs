using System;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	#region ENUM

	#region WindowStyles
	/// <summary>
	/// ウィンドウスタイル
	/// </summary>
	[Flags()]
	public enum WindowStyles : uint
	{
		/// <summary>重ね合わせ型のウィンドウを作成</summary>
		Overlapped = 0x00000000,
		/// <summary>ポップアップ型のウィンドウを作成。WS_CHILDと併用不可</summary>
		Popup = 0x80000000,
		/// <summary>子ウィンドウを作成。WS_POPUPと併用不可</summary>
		Child = 0x40000000,
		/// <summary>最小化された状態で生成される</summary>
		Minimize = 0x20000000,
		/// <summary>作成時から表示される</summary>
		Visible = 0x10000000,
		/// <summary>マウスやキーボードの動作に反応しない状態で生成</summary>
		Disabled = 0x08000000,
		/// <summary>子ウィンドウの描画時に、重なっている兄弟ウィンドウの描画領域を除く</summary>
		ClipSiblings = 0x04000000,
		/// <summary>親ウィンドウが描画するときに、子ウィンドウの描画領域を除く</summary>
		ClipChildren = 0x02000000,
		/// <summary>生成時に最大化される</summary>
		Maximize = 0x01000000,
		/// <summary>細い境界線を持つウィンドウを作成</summary>
		Border = 0x00800000,
		/// <summary>ダイアログボックスと同じスタイルの境界線を持つウィンドウを作成。タイトルバーは持たない</summary>
		DlgFrame = 0x00400000,
		/// <summary>垂直スクロールバーを表示</summary>
		Vscroll = 0x00200000,
		/// <summary>水平スクロールバーを表示</summary>
		Hscroll = 0x00100000,
		/// <summary>ウィンドウメニューを表示（タイトルバーにアイコンが表示される)</summary>
		Sysmenu = 0x00080000,
		/// <summary>太い枠のあるウィンドウを作成する。サイズ変更ができる</summary>
		ThickFrame = 0x00040000,
		/// <summary>グループの先頭を示す</summary>
		Group = 0x00020000,
		/// <summary>TABキーでフォーカスを移動できるようにする</summary>
		Tabstop = 0x00010000,
		/// <summary>最小化ボタンをもつ</summary>
		MinimizeBox = 0x00020000,
		/// <summary>最大化ボタンをもつ</summary>
		MaximizeBox = 0x00010000,
		/// <summary>タイトルバーと枠を持つウィンドウを作成する。</summary>
		Caption = Border | DlgFrame,
		/// <summary>オーバーラップウィンドウを生成する。</summary>
		Tiled = 0x00000000,
		/// <summary>最小化されたウィンドウを生成する</summary>
		Iconic = Minimize,
		/// <summary>サイズ変更可能な境界線を持つ。WS_THICKFRAMEと同義</summary>
		Sizebox = ThickFrame,
		/// <summary>WS_OVERLAPPEDWINDOWと同義</summary>
		TiledWindow = OverlappedWindow,
		/// <summary>キャプション、システム メニュー ボックス、サイズ変更可能な境界線、最大化ボタンおよび最小化ボタンを持つオーバーラップ型のウィンドウを生成する</summary>
		OverlappedWindow = Overlapped | Caption | Sysmenu | ThickFrame | MinimizeBox | MaximizeBox,
		/// <summary>WS_POPUP、WS_BORDER、閉じるボタンを持つポップアップ型ウィンドウを生成する</summary>
		PopupWindow = Popup | Border | Sysmenu,
		/// <summary>WS_CHILDと同義</summary>
		ChildWindow = Child,
		/// <summary>TOOLTIPMSG_FLAGS.ALWAYSTIP</summary>
		ToolTipAlwaysTip = 0x01,
		/// <summary>TOOLTIPMSG_FLAGS.NOPREFIX</summary>
		ToolTipNoPrefix = 0x02,
		/// <summary>常時バルーン型を表示. (XP)</summary>
		ToolTipBalloon = 0x40,
	}
	#endregion WindowStyles

	#endregion ENUM
}
