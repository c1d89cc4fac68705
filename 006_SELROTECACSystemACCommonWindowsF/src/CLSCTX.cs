using System;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// CoCreateInstance の実行コンテキストです。
	/// </summary>
	[Flags]
	internal enum CLSCTX : uint
	{
		/// <summary>プロセス内サーバー</summary>
		INPROC_SERVER = 0x1,
		/// <summary>ローカルサーバー (別プロセス)</summary>
		LOCAL_SERVER = 0x4,
		/// <summary>32 ビットのサーバーを起動します。</summary>
		ACTIVATE_32_BIT_SERVER = 0x40000,
		/// <summary>64 ビットのサーバーを起動します。</summary>
		ACTIVATE_64_BIT_SERVER = 0x80000
	}
}
