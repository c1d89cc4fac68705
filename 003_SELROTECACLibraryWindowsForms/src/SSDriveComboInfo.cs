/*
 * Holds one drive's letter, type, display text, visibility, DVD-RAM flag and shell icon handle for
 * the drive combo box. Text and Visible raise Changed only when the value actually changes, and
 * the combo box uses that event to redraw. The internal fields are written directly by the combo
 * box to avoid the event. The icon handle belongs to the instance and is destroyed in the
 * finalizer.
 */
using System;
using System.Runtime.InteropServices;


namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// SSDriveComboBoxのアイテムコレクションに渡すデータクラス
	/// </summary>
	public class SSDriveComboInfo
	{
		#region フィールド
		private IntPtr FIconHandle = IntPtr.Zero;

		#endregion

		#region 内部用フィールド
		internal const char CHAR_SPACE = ' ';

		internal IntPtr IconHandle
		{
			get{return this.FIconHandle;}
			set{this.FIconHandle = value;}
		}

		internal SELROTEC.ACLibrary.Util.SSDriveType FDriveType;

		internal char FDriveLetter = CHAR_SPACE;

		internal string FText;

		internal bool FVisible;
		#endregion

		#region コンストラクタ
		public SSDriveComboInfo()
		{
		}

		/// <summary>
		/// Releases the handle taken from SHGetFileInfo, but only when one was stored.
		/// </summary>
		~SSDriveComboInfo()
		{
			if(this.FIconHandle != IntPtr.Zero)	DestroyIcon(this.FIconHandle);
		}
		#endregion

		#region Changed
		private EventHandler FChanged;

		/// <summary>
		/// Changedイベントのハンドラを追加・削除します。
		/// </summary>
		public event EventHandler Changed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{this.FChanged += value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{this.FChanged -= value;}
		}

		/// <summary>
		/// 値が変更された場合にChangedイベントを発生させます。
		/// </summary>
		private void Invoke()
		{
			if(FChanged != null)
				FChanged(this,new EventArgs());
		}

		#endregion

		#region プロパティ
		/// <summary>
		/// ドライブレター
		/// </summary>
		public char DriveLetter
		{
			get{return this.FDriveLetter;}
		}

		/// <summary>
		/// 文字列
		/// </summary>
		public string Text
		{
			get{return this.FText;}
			set
			{
				// Assigning the same text is ignored, so no redraw is triggered.
				if(this.FText != value)
				{
					this.FText = value;
					this.Invoke();
				}
			}
		}

		/// <summary>
		/// ドライブの種類
		/// </summary>
		public SELROTEC.ACLibrary.Util.SSDriveType DriveType
		{
			get{return this.FDriveType;}
		}

		/// <summary>
		/// 表示・非表示
		/// </summary>
		public bool Visible
		{
			get{return this.FVisible;}
			set
			{
				if(this.FVisible != value)
				{
					this.FVisible = value;
					this.Invoke();
				}
			}
		}
		#endregion

		/// <summary>
		/// ドライブレターに割り当てられとアイコン取得
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Icon GetIcon()
		{
			// Icon.FromHandle wraps the stored handle; the handle is still destroyed only by the
			// finalizer.
			return System.Drawing.Icon.FromHandle(this.IconHandle);
		}

		#region Win32API
		[DllImport("user32.dll")]
		private static extern int DestroyIcon(IntPtr hIcon);
		#endregion


		/// <summary>
		/// 指定されたドライブがDVD-RAMかどうか
		/// </summary>
		internal bool IsDVDRAM { get; set; }
	}

}
