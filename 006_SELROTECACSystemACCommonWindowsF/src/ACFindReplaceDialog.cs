/*
 * Wraps the Win32 common Find and Replace dialog as a WinForms component: it keeps a FINDREPLACE
 * block in unmanaged memory and turns the dialog's notifications into .NET events. Property
 * setters edit flag bits and string buffers in that block through SafeFindReplaceHandle. Show
 * stores a GCHandle to this component in lCustData, subclasses the owner window with OwnerWindow,
 * and calls FindText or ReplaceText. The hook FRHook raises DialogInitializing, which makes
 * MessageFilter register itself so IsDialogMessage gives the modeless dialog keyboard handling.
 * Notifications reach the owner as registered messages; OwnerWindow recovers the component from
 * lCustData and dispatches them, and termination or WM_NCDESTROY frees the GCHandle and clears
 * Handle.
 */
namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Microsoft.Win32.SafeHandles;
	using WindowsFormMessage = System.Windows.Forms.Message;

	/// <summary>
	/// 検索および置換を行う <see cref="FindReplaceDialog"/> コンポーネントです。
	/// </summary>
	public class ACFindReplaceDialog : System.ComponentModel.Component, System.Windows.Forms.IWin32Window
	{
		/// <summary>親メッセージの取得</summary>
		private sealed class OwnerWindow : System.Windows.Forms.NativeWindow
		{
			/// <summary>
			/// Runs on the owner window once Show has attached it with AssignHandle; the dialog
			/// sends its find and help notifications to the owner, with lParam pointing at the
			/// FINDREPLACE block.
			/// </summary>
			protected override void WndProc(ref System.Windows.Forms.Message m)
			{
				// The two message ids are registered at run time, so they are compared here rather
				// than in a switch; the find and help branches return without calling DefWndProc,
				// so the owner's own procedure never sees these notifications.
				if (m.Msg == ACFindReplaceDialog.FindMessage)
				{
					// A null result means lStructSize did not match, so lParam is not a block laid
					// out as expected and the message is dropped.
					FINDREPLACE? fr = SafeFindReplaceHandle.ToFindReplace(m.LParam);
					if (fr == null)
					{
						return;
					}

					// The component is recovered from the GCHandle that Show stored in lCustData;
					// null covers a freed handle or a component whose block is already closed.
					ACFindReplaceDialog instance = SafeFindReplaceHandle.GetCustData(fr.Value);
					if (instance == null)
					{
						return;
					}

					instance.HandlerFindMessage(m);
				}
				else if (m.Msg == ACFindReplaceDialog.HelpMessage)
				{
					FINDREPLACE? fr = SafeFindReplaceHandle.ToFindReplace(m.LParam);
					if (fr == null)
					{
						return;
					}

					ACFindReplaceDialog instance = SafeFindReplaceHandle.GetCustData(fr.Value);
					if (instance == null)
					{
						return;
					}

					instance.HandlerHelpMessage(m);
				}
				else
				{
					// Every other message goes on to the owner's original window procedure.
					DefWndProc(ref m);
				}
			}
		}

		/// <summary>メッセージフィルター</summary>
		private sealed class MessageFilter : System.Windows.Forms.IMessageFilter, System.IDisposable
		{
			/// <summary>
			/// The component whose DialogInitializing and DialogTerminated events drive adding and
			/// removing this filter, and whose Handle is used for IsDialogMessage.
			/// </summary>
			private readonly ACFindReplaceDialog _findReplaceDialog;

			/// <summary>Dispose済み を示す値</summary>
			private bool _disposed;

			public MessageFilter(ACFindReplaceDialog dialog)
			{
				this._findReplaceDialog = dialog;

				// Removing before adding keeps exactly one subscription per handler, even if the
				// constructor runs twice for the same component.
				this._findReplaceDialog.DialogInitializing -= new EventHandler<DialogInitializingEventArgs>(self_DialogInitializing);
				this._findReplaceDialog.DialogInitializing += new EventHandler<DialogInitializingEventArgs>(self_DialogInitializing);
				this._findReplaceDialog.DialogTerminated -= new EventHandler(self_DialogTerminated);
				this._findReplaceDialog.DialogTerminated += new EventHandler(self_DialogTerminated);
			}

			/// <summary>
			/// Sees every message posted to the thread's message loop and passes it to
			/// IsDialogMessage for the modeless dialog, so Tab, Enter and Esc work inside it.
			/// </summary>
			public bool PreFilterMessage(ref System.Windows.Forms.Message m)
			{
				MSG msg = new MSG();
				msg.hwnd = m.HWnd;
				msg.message = (uint)m.Msg;
				msg.lparam = m.LParam;
				msg.wparam = m.WParam;

				// A zero Handle means no dialog is shown, or the window is gone or on another
				// thread; the filter then unregisters itself and lets the message through
				// unchanged.
				System.IntPtr hwnd = this._findReplaceDialog.Handle;
				if (hwnd == System.IntPtr.Zero)
				{
					System.Windows.Forms.Application.RemoveMessageFilter(this);
					return false;
				}

				// True means IsDialogMessage handled the message, and WinForms then does not
				// dispatch it further.
				bool result = UnsafeNativeMethods.IsDialogMessage(hwnd, ref msg);
				return result;
			}

			/// <summary>ダイアログ初期化時のイベントハンドラです。</summary>
			private static void self_DialogInitializing(object sender, DialogInitializingEventArgs e)
			{
				// Raised from FRHook during WM_INITDIALOG; the filter is removed first and added
				// again only while the block is open and the filter is not disposed, so it is
				// never registered twice.
				ACFindReplaceDialog self = sender as ACFindReplaceDialog;
				if (self == null)
				{
					return;
				}

				if (self._messageFilter == null)
				{
					return;
				}

				System.Windows.Forms.Application.RemoveMessageFilter(self._messageFilter);
				if (self._findReplace.IsInvalid || self._findReplace.IsClosed)
				{
					return;
				}

				if (self._messageFilter._disposed)
				{
					return;
				}

				System.Windows.Forms.Application.AddMessageFilter(self._messageFilter);
			}

			/// <summary>ダイアログ終了時にフィルターを解除するイベントハンドラです。</summary>
			private static void self_DialogTerminated(object sender, EventArgs e)
			{
				// Raised from HandlerFindMessage when the dialog reports FR_DIALOGTERM.
				ACFindReplaceDialog self = sender as ACFindReplaceDialog;
				if (self == null)
				{
					return;
				}

				if (self._messageFilter == null)
				{
					return;
				}

				System.Windows.Forms.Application.RemoveMessageFilter(self._messageFilter);
			}

			/// <summary>
			/// Unsubscribes both handlers and removes the filter once; later calls only set the
			/// flag again.
			/// </summary>
			public void Dispose()
			{
				if (!this._disposed)
				{
					this._findReplaceDialog.DialogInitializing -= new EventHandler<DialogInitializingEventArgs>(self_DialogInitializing);
					this._findReplaceDialog.DialogTerminated -= new EventHandler(self_DialogTerminated);
					System.Windows.Forms.Application.RemoveMessageFilter(this._findReplaceDialog._messageFilter);
				}

				this._disposed = true;
			}
		}

		/// <summary>FINDREPLACE構造体用のハンドルワッパー</summary>
		private sealed class SafeFindReplaceHandle : SafeHandleZeroOrMinusOneIsInvalid
		{
			/// <summary>FindReplace構造体のサイズ</summary>
			private static int FindReplaceSize
			{
				// Size of the marshalled FINDREPLACE; it is written into lStructSize and compared
				// on every read to check that a pointer holds this layout.
				get
				{
					return Marshal.SizeOf(typeof(FINDREPLACE));
				}
			}

			/// <summary>検索用文字列用領域のサイズ</summary>
			private const int StringBufferSize = 256;

			/// <summary>
			/// SafeFindReplaceHandle クラスの新しいインスタンスを初期化します。
			/// </summary>
			public SafeFindReplaceHandle(ACFindReplaceDialog dialog)
				: base(true)
			{
				// The SafeHandle owns this block from here on, so ReleaseHandle frees it even if a
				// later step in this constructor throws.
				IntPtr ptr = Marshal.AllocHGlobal(FindReplaceSize);
				this.SetHandle(ptr);

				// The struct is built in managed memory and copied into the block by
				// FromFindReplace at the end.
				FINDREPLACE fr = new FINDREPLACE();
				fr.lStructSize = (uint)FindReplaceSize;
				try
				{
					fr.lCustData = IntPtr.Zero;

					fr.lpstrFindWhat = Marshal.AllocHGlobal(StringBufferSize);
					fr.lpstrReplaceWith = Marshal.AllocHGlobal(StringBufferSize);
					// The length fields count characters, not bytes; with 2-byte characters 256
					// bytes gives 128 characters.
					fr.wFindWhatLen = (ushort)(StringBufferSize / Marshal.SystemDefaultCharSize);
					fr.wReplaceWithLen = (ushort)(StringBufferSize / Marshal.SystemDefaultCharSize);

					// 文字列用バッファをALLOCすると 7F バイトで埋まるため
					// NULLに置き換える
					// それを行わないと文字列の長さ処理がずれることがある
					for (int i = 0; i < StringBufferSize; i++)
					{
						Marshal.WriteByte(fr.lpstrFindWhat, i, 0);
						Marshal.WriteByte(fr.lpstrReplaceWith, i, 0);
					}

					this.FromFindReplace(fr);
				}
				catch
				{
					// If a step fails, the string buffers are freed here and the exception is
					// rethrown.
					if (fr.lCustData != IntPtr.Zero)
					{
						GCHandle gh = GCHandle.FromIntPtr(fr.lCustData);
						if (gh.IsAllocated)
						{
							gh.Free();
						}
					}
					Marshal.FreeHGlobal(fr.lpstrFindWhat);
					Marshal.FreeHGlobal(fr.lpstrReplaceWith);
					throw;
				}
			}

			/// <summary>GCHandleを解放する</summary>
			public void ReleaseLCustData()
			{
				// Does nothing when the block is closed, has an unexpected size, or holds no
				// allocated GCHandle.
				if (this.IsInvalid || this.IsClosed)
				{
					return;
				}

				FINDREPLACE fr = this.ToFindReplace();

				if (fr.lStructSize != FindReplaceSize)
				{
					return;
				}

				if (fr.lCustData == IntPtr.Zero)
				{
					return;
				}

				GCHandle gh = GCHandle.FromIntPtr(fr.lCustData);
				if (!gh.IsAllocated)
				{
					return;
				}

				gh.Free();

				IntPtr offset = Marshal.OffsetOf(typeof(FINDREPLACE), "lCustData");
				// lCustData is zeroed in place inside the unmanaged block, so a later
				// ReleaseLCustData or GetCustData sees zero and does not use the freed handle.
				Marshal.WriteIntPtr(this.handle, offset.ToInt32(), IntPtr.Zero);
			}

			/// <summary>ポインタからメモリブロックを FindReplace 構造体にコピーして返します。</summary>
			public FINDREPLACE ToFindReplace()
			{
				// Returns a copy; changes to it reach the block only through FromFindReplace, so
				// every edit here is a read, modify, write of the whole struct.
				return (FINDREPLACE)Marshal.PtrToStructure(this.handle, typeof(FINDREPLACE));
			}

			/// <summary>ポインタからメモリブロックを FindReplace 構造体にコピーして返します。</summary>
			/// <remarks>取得した構造体の lStructSize が自構造体のサイズでない場合は null を返します。</remarks>
			public static FINDREPLACE? ToFindReplace(System.IntPtr ptr)
			{
				// Used for pointers that come from window messages, where the size check is the
				// only guard that lParam holds this layout.
				FINDREPLACE fr = (FINDREPLACE)Marshal.PtrToStructure(ptr, typeof(FINDREPLACE));
				if (fr.lStructSize != FindReplaceSize)
				{
					return null;
				}

				return fr;
			}

			/// <summary>ポインタで指定されたアドレスに FindReplace の内容を設定する</summary>
			public void FromFindReplace(FINDREPLACE source)
			{
				Marshal.StructureToPtr(source, this.handle, true);
			}

			/// <summary>
			/// ハンドルの解放を実行します。
			/// </summary>
			protected override bool ReleaseHandle()
			{
				// Frees the GCHandle and both string buffers only when the block has the expected
				// size; the outer finally frees the block itself in every case.
				try
				{
					FINDREPLACE fr = this.ToFindReplace();

					if (fr.lStructSize == FindReplaceSize)
					{
						try
						{
							this.ReleaseLCustData();
						}
						finally
						{
							Marshal.FreeHGlobal(fr.lpstrFindWhat);
							Marshal.FreeHGlobal(fr.lpstrReplaceWith);
						}
					}
				}
				finally
				{
					Marshal.FreeHGlobal(this.handle);
				}

				return true;
			}

			/// <summary>検索対象の文字列</summary>
			[DefaultValue("")]
			[Description("検索対象の文字列を取得または設定します。")]
			public string FindWhat
			{
				get
				{
					if (this.IsInvalid || this.IsClosed)
					{
						throw new System.InvalidOperationException("FindReplace構造体の領域が未初期化です。");
					}

					// The string is read as UTF-16 up to the first NUL; a zero buffer pointer
					// reads as an empty string.
					FINDREPLACE fr = this.ToFindReplace();
					if (fr.lpstrFindWhat == IntPtr.Zero)
					{
						return "";
					}

					return Marshal.PtrToStringUni(fr.lpstrFindWhat);
				}

				set
				{
					if (this.IsInvalid || this.IsClosed)
					{
						throw new System.InvalidOperationException("FindReplace構造体の領域が未初期化です。");
					}

					// An unchanged value skips the rewrite of the buffer and struct.
					if (this.FindWhat == value)
					{
						return;
					}

					FINDREPLACE fr = this.ToFindReplace();
					SafeFindReplaceHandle.StrCopy(value, fr.lpstrFindWhat, SafeFindReplaceHandle.StringBufferSize);
					this.FromFindReplace(fr);
				}
			}

			/// <summary>置換する文字列</summary>
			[DefaultValue("")]
			[Description("置換する文字列を取得または設定します。")]
			public string ReplaceWith
			{
				get
				{
					if (this.IsInvalid || this.IsClosed)
					{
						throw new System.InvalidOperationException("FindReplace構造体の領域が未初期化です。");
					}

					FINDREPLACE fr = this.ToFindReplace();
					if (fr.lpstrReplaceWith == IntPtr.Zero)
					{
						return "";
					}

					return Marshal.PtrToStringUni(fr.lpstrReplaceWith);
				}

				set
				{
					if (this.IsInvalid || this.IsClosed)
					{
						throw new System.InvalidOperationException("FindReplace構造体の領域が未初期化です。");
					}

					if (this.ReplaceWith == value)
					{
						return;
					}

					FINDREPLACE fr = this.ToFindReplace();
					SafeFindReplaceHandle.StrCopy(value, fr.lpstrReplaceWith, SafeFindReplaceHandle.StringBufferSize);
					this.FromFindReplace(fr);
				}
			}

			// コピー先ポインタに対し文字列をコピーする
			private static void StrCopy(string source, IntPtr dest, int destSize)
			{
				// Clears the buffer, then copies the UTF-16 bytes of source, stopping two bytes
				// before destSize so the last character slot stays NUL.
				int i;

				// バッファサイズ分埋める
				for (i = 0; i < StringBufferSize; i++)
				{
					Marshal.WriteByte(dest, i, 0);
				}

				// ソースが null または "" の場合は終了
				if (string.IsNullOrEmpty(source))
				{
					return;
				}

				// Unicode のバイナリ列を取得
				byte[] uniBytes = System.Text.Encoding.Unicode.GetBytes(source);
				// With destSize 256 at most 254 bytes are copied, so a 200-character string is cut
				// to its first 127 characters.
				for (int j = 0; (j < uniBytes.Length) && (j < destSize - 2); j++)
				{
					Marshal.WriteByte(dest, j, uniBytes[j]);
				}
			}

			/// <summary>
			/// オプションを設定する
			/// </summary>
			/// <param name="option">条件を指定するオプションフラグ。</param>
			/// <param name="b">指定条件の真偽を設定する値。</param>
			public void SetOption(FindReplaceOptions option, bool b)
			{
				// Returns without change when lStructSize does not match, but throws when the
				// block is closed.
				if (this.IsInvalid || this.IsClosed)
				{
					throw new System.InvalidOperationException("FindReplace構造体の領域が未初期化です。");
				}

				FINDREPLACE fr = this.ToFindReplace();
				if (fr.lStructSize != FindReplaceSize)
				{
					return;
				}

				if (b)
				{
					fr.Flags |= option;
				}
				else
				{
					fr.Flags &= ~option;
				}

				this.FromFindReplace(fr);
			}

			/// <summary>
			/// オプションを取得する
			/// </summary>
			/// <param name="option">条件を美持するオプションフラグ。</param>
			public bool GetOption(FindReplaceOptions option)
			{
				if (this.IsInvalid || this.IsClosed)
				{
					throw new System.InvalidOperationException("FindReplace構造体の領域が未初期化です。");
				}

				FINDREPLACE fr = this.ToFindReplace();
				if (fr.lStructSize != FindReplaceSize)
				{
					return false;
				}

				// Any bit of option being set counts as true; callers pass single flags.
				return (fr.Flags & option) != 0;
			}

			/// <summary>カスタムデータを取得する</summary>
			public static ACFindReplaceDialog GetCustData(FINDREPLACE fr)
			{
				// Each check returns null instead of throwing, because this runs from window
				// procedures on whatever pointer a message carries.
				if (fr.lStructSize != FindReplaceSize)
				{
					return null;
				}

				if (fr.lCustData == IntPtr.Zero)
				{
					return null;
				}

				GCHandle gh = GCHandle.FromIntPtr(fr.lCustData);
				if (!gh.IsAllocated)
				{
					return null;
				}

				ACFindReplaceDialog instance = gh.Target as ACFindReplaceDialog;
				if (instance == null)
				{
					return null;
				}

				// A component whose block is already closed is treated as gone, so no events are
				// raised on it.
				if (instance._findReplace.IsInvalid || instance._findReplace.IsClosed)
				{
					return null;
				}

				return instance;
			}
		}

		/// <summary>オーナーウィンドウ</summary>
		private readonly OwnerWindow _owner;

		/// <summary>メッセージフィルター</summary>
		private readonly MessageFilter _messageFilter;

		/// <summary>コールバックするメソッド</summary>
		private readonly FRHookProc _frHook;

		/// <summary>ダイアログデータ用ハンドル</summary>
		private readonly SafeFindReplaceHandle _findReplace;

		/// <summary>ハンドル値格納領域</summary>
		private IntPtr _handle;

		/// <summary>ダイアログタイプ</summary>
		private FindReplaceDialogType _dialogType;

		/// <summary>検索コールバックメソッド</summary>
		private IntPtr FRHook(IntPtr hwnd, uint uiMsg, IntPtr wParam, IntPtr lParam)
		{
			// WM_INITDIALOG arrives once when the dialog window is created; every path of this
			// branch returns nonzero.
			if (uiMsg == Msgs.WM_INITDIALOG)
			{
				IntPtr r = new IntPtr(1);
				// For WM_INITDIALOG, wParam is the control meant to get the initial focus.
				UnsafeNativeMethods.SetFocus(new HandleRef(null, wParam));

				FINDREPLACE? fr = SafeFindReplaceHandle.ToFindReplace(lParam);
				if (fr == null)
				{
					return r;
				}

				ACFindReplaceDialog instance = SafeFindReplaceHandle.GetCustData(fr.Value);
				if (instance == null)
				{
					return r;
				}

				RECT rc;
				bool b = UnsafeNativeMethods.GetWindowRect(hwnd, out rc);
				if (!b)
				{
					return r;
				}

				// Handlers of DialogInitializing see the dialog's top-left corner and may change
				// e.Location; MessageFilter's handler also registers the filter here.
				DialogInitializingEventArgs e = new DialogInitializingEventArgs()
				{
					Location = new System.Drawing.Point() { X = rc.left, Y = rc.top }
				};
				instance.OnDialogInitializing(e);
				// The window is moved only if a handler changed the location; for example, a rect
				// at (100, 80) with Location set to (0, 0) moves it to (0, 0).
				if ((rc.top == e.Location.Y) && (rc.left == e.Location.X))
				{
					return r;
				}

				// SWP_NOSIZE, SWP_NOZORDER and SWP_NOACTIVATE keep the size, stacking order and
				// activation, so only the position changes.
				UnsafeNativeMethods.SetWindowPos(hwnd, IntPtr.Zero, e.Location.X, e.Location.Y, 0, 0, SWP.SWP_NOSIZE | SWP.SWP_NOZORDER | SWP.SWP_NOACTIVATE);
				return r;
			}
			else if (uiMsg == Msgs.WM_NCDESTROY)
			{
				// WM_NCDESTROY is the last message the window receives; state is cleared only if
				// it is the dialog this component recorded as shown.
				if (hwnd == this.Handle)
				{
					System.Windows.Forms.Application.RemoveMessageFilter(this._messageFilter);
					this._findReplace.ReleaseLCustData();
					this.Handle = IntPtr.Zero;
				}

				return IntPtr.Zero;
			}

			return IntPtr.Zero;
		}

		/// <summary>
		/// ACFindReplaceDialog クラスの新しいインスタンスを初期化します。
		/// </summary>
		public ACFindReplaceDialog()
		{
			try
			{
				// The handle is created first because InitializeProperty writes its default flags
				// into the FINDREPLACE block.
				this._findReplace = new SafeFindReplaceHandle(this);
				this.InitializeProperty();
				InitializeMessage();

				this._owner = new OwnerWindow();
				this._messageFilter = new MessageFilter(this);

				// Kept in a field so the delegate stays reachable while native code holds its
				// function pointer in lpfnHook.
				this._frHook = new FRHookProc(this.FRHook);
			}
			catch
			{
				// Pieces built before a failure are released in turn, and the exception is
				// rethrown.
				if (this._findReplace != null)
				{
					this._findReplace.Dispose();
				}

				if (this._owner != null)
				{
					this._owner.ReleaseHandle();
				}

				if (this._messageFilter != null)
				{
					this._messageFilter.Dispose();
				}

				throw;
			}
		}

		/// <summary>
		/// ACFindReplaceDialog クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="container">このクラスのインスタンスを格納する <see cref="System.ComponentModel.IContainer"/>。</param>
		public ACFindReplaceDialog(System.ComponentModel.IContainer container)
		{
			try
			{
				// The component joins the container first and is removed from it again if any
				// later step fails.
				container.Add(this);

				this._findReplace = new SafeFindReplaceHandle(this);
				this.InitializeProperty();

				ACFindReplaceDialog.InitializeMessage();
				this._owner = new OwnerWindow();
				this._messageFilter = new MessageFilter(this);

				this._frHook = new FRHookProc(this.FRHook);
			}
			catch
			{
				container.Remove(this);

				if (this._findReplace != null)
				{
					this._findReplace.Dispose();
				}

				if (this._owner != null)
				{
					this._owner.ReleaseHandle();
				}

				if (this._messageFilter != null)
				{
					this._messageFilter.Dispose();
				}

				throw;
			}
		}

		/// <summary>
		/// FindReplaceDialog を表示します。
		/// </summary>
		public void Show(System.Windows.Forms.IWin32Window owner)
		{
			if (owner == null)
			{
				throw new System.ArgumentNullException("owner");
			}

			if (owner == this)
			{
				throw new System.ArgumentException("owner パラメーターで指定されたフォームが、表" +
				"示しようとしているフォームと同じです。", "owner");
			}

			// ダイアログ表示中にプロパティ変更操作で無効な領域が返されている場合
			// FINDREPLACE構造体のインスタンスが既に破棄されていることになる
			if (this._findReplace.IsInvalid || this._findReplace.IsClosed)
			{
				throw new System.ObjectDisposedException("_findReplace", "FINDREPLACE構造体のインスタンスが既に破棄されています。");
			}

			// When the dialog is already shown, it is brought to the front instead of creating a
			// second window.
			if (this.Handle != IntPtr.Zero)
			{
				UnsafeNativeMethods.SetForegroundWindow(new HandleRef(null, this.Handle));
				return;
			}

			// Subclasses the owner so the dialog's notifications, which go to the owner window,
			// pass through OwnerWindow.WndProc.
			this._owner.AssignHandle(owner.Handle);
			// Frees a GCHandle left from an earlier showing before a new one is allocated.
			this._findReplace.ReleaseLCustData();

			FINDREPLACE fr = this._findReplace.ToFindReplace();
			// The GCHandle keeps this component reachable while the dialog is open and lets the
			// message handlers find it from lCustData.
			fr.lCustData = GCHandle.ToIntPtr(GCHandle.Alloc(this));
			fr.hwndOwner = owner.Handle;
			fr.hInstance = IntPtr.Zero;
			fr.Flags |= FindReplaceOptions.FR_ENABLEHOOK;	// フックを有効にする
			fr.lpfnHook = this._frHook;

			this._findReplace.FromFindReplace(fr);

			// FindTextを実行して戻り値を設定
			if (this._dialogType == FindReplaceDialogType.Find)
			{
				// FindText and ReplaceText return the handle of the modeless dialog right away and
				// receive the block that the property setters filled.
				this.Handle = UnsafeNativeMethods.FindText(this._findReplace);
			}
			else
			{
				this.Handle = UnsafeNativeMethods.ReplaceText(this._findReplace);
			}

			// A zero handle means creation failed; CommDlgExtendedError supplies the common-dialog
			// error code for the exception.
			if (this.Handle == IntPtr.Zero)
			{
				uint err = UnsafeNativeMethods.CommDlgExtendedError();
				throw new System.ComponentModel.Win32Exception((int)err, "FindText/ReplaceText の呼び出しに失敗しました。(CommDlgExtendedError)");
			}
		}

		public void Close()
		{
			if (this.Handle != IntPtr.Zero)
			{
				// SendMessage runs synchronously; closing the dialog leads to the FR_DIALOGTERM
				// notification that HandlerFindMessage handles.
				UnsafeNativeMethods.SendMessage(this.Handle, Msgs.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// このリソースが参照する <see cref="System.IntPtr" /> を取得します。
		/// </summary>
		/// <returns>このインスタンスが参照するリソースのハンドル。</returns>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IntPtr Handle
		{
			get
			{
				// A stored handle is checked on every read, so Handle becomes zero once the window
				// no longer exists.
				if (this._handle == IntPtr.Zero)
				{
					return this._handle;
				}

				if (!UnsafeNativeMethods.IsWindow(this._handle))
				{
					this._handle = IntPtr.Zero;
					return this._handle;
				}

				uint processId;
				// A handle owned by another thread is treated as stale and cleared.
				uint threadId = UnsafeNativeMethods.GetWindowThreadProcessId(new HandleRef(null, this._handle), out processId);
				if (threadId != UnsafeNativeMethods.GetCurrentThreadId())
				{
					this._handle = IntPtr.Zero;
					return this._handle;
				}

				return this._handle;
			}

			private set
			{
				if (this._handle == value)
				{
					return;
				}

				this._handle = value;
			}
		}

		// ロックオブジェクト
		private static object _lockObj = new object();

		/// <summary>検索メッセージ</summary>
		private static uint _findMessage = 0;

		/// <summary>一致するメッセージ</summary>
		internal static uint FindMessage
		{
			get
			{
				// Checked once without the lock and again inside it, so the ids are registered at
				// most once even when several threads ask at the same time.
				if (_findMessage > 0)
				{
					return _findMessage;
				}

				lock (_lockObj)
				{
					if (_findMessage > 0)
					{
						return _findMessage;
					}

					ACFindReplaceDialog.InitializeMessage();
					return _findMessage;
				}
			}
		}

		/// <summary>ヘルプメッセージ</summary>
		private static uint _helpMessage = 0;

		/// <summary>ヘルプメッセージ</summary>
		internal static uint HelpMessage
		{
			get
			{
				if (_helpMessage > 0)
				{
					return _helpMessage;
				}

				lock (_lockObj)
				{
					if (_helpMessage > 0)
					{
						return _helpMessage;
					}

					ACFindReplaceDialog.InitializeMessage();
					return _helpMessage;
				}
			}
		}

		/// <summary>
		/// RegisterWindowMessage returns the same id for the same string, so calling this again
		/// yields the same values; zero means registration failed.
		/// </summary>
		private static void InitializeMessage()
		{
			// commdlg_FindReplace に一致メッセージを通知
			_findMessage = UnsafeNativeMethods.RegisterWindowMessage("commdlg_FindReplace");
			if (_findMessage == 0)
			{
				throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "RegisterWindowMessage(FINDMSGSTRING)の呼び出しに失敗しました。");
			}

			// commdlg_help に一致メッセージを通知
			_helpMessage = UnsafeNativeMethods.RegisterWindowMessage("commdlg_help");
			if (_helpMessage == 0)
			{
				throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "RegisterWindowMessage(HELPMSGSTRING)の呼び出しに失敗しました。");
			}
		}

		private void InitializeProperty()
		{
			// These defaults match the DefaultValue attributes; setters that see no change return
			// without writing.
			this.ShowUpDown = true;
			this.ShowMatchCase = true;
			this.ShowWholeWord = true;
			this.IsEnabledUpDown = true;
			this.IsEnabledMatchCase = true;
			this.IsEnabledWholeWord = true;
			this.FindDirection = Windows.Forms.FindDirection.Down;
			this.MatchCaseChecked = false;
			this.MatchWholeWordChecked = false;
			this.ShowHelp = false;
		}

		// 以下のプロパティが、フックをしての内容変更は不可能
		// lpfnHook, lpTemplateName, lCustData, hInstance, hwndOwner, lStructSize

		/// <summary>検索方向を取得または設定します。</summary>
		[DefaultValue(FindDirection.Down)]
		[Description("検索方向を取得または設定します。")]
		public FindDirection FindDirection
		{
			get
			{
				// FR_DOWN set means Down and cleared means Up.
				return this._findReplace.GetOption(FindReplaceOptions.FR_DOWN) ? FindDirection.Down : FindDirection.Up;
			}
			set
			{
				if (this.FindDirection == value)
				{
					return;
				}

				// Every setter below refuses changes while Handle is nonzero, that is, while the
				// dialog is shown.
				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_DOWN, value == FindDirection.Down);
			}
		}

		/// <summary>検索方向指定ボタンを表示するかどうかを取得または設定します。</summary>
		[DefaultValue(true)]
		[Description("検索方向指定ボタンを表示するかどうかを取得または設定します。")]
		public bool ShowUpDown
		{
			get
			{
				// The Show properties are the inverse of the FR_HIDE flags, and the IsEnabled
				// properties below are the inverse of the FR_NO flags.
				return !this._findReplace.GetOption(FindReplaceOptions.FR_HIDEUPDOWN);
			}
			set
			{
				if (this.ShowUpDown == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_HIDEUPDOWN, !value);
			}
		}

		/// <summary>大文字/小文字の区別の指定ボタンを表示するかどうかを取得または設定します。</summary>
		[DefaultValue(true)]
		[Description("大文字/小文字の区別の指定ボタンを表示するかどうかを取得または設定します。")]
		public bool ShowMatchCase
		{
			get
			{
				return !this._findReplace.GetOption(FindReplaceOptions.FR_HIDEMATCHCASE);
			}
			set
			{
				if (this.ShowMatchCase == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_HIDEMATCHCASE, !value);
			}
		}

		/// <summary>単語単位の指定ボタンを表示するかどうかを取得または設定します。</summary>
		[DefaultValue(true)]
		[Description("単語単位の指定ボタンを表示するかどうかを取得または設定します。")]
		public bool ShowWholeWord
		{
			get
			{
				return !this._findReplace.GetOption(FindReplaceOptions.FR_HIDEWHOLEWORD);
			}
			set
			{
				if (this.ShowWholeWord == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_HIDEWHOLEWORD, !value);
			}
		}

		/// <summary>ヘルプボタンを表示するかどうかを取得または設定します。</summary>
		[DefaultValue(false)]
		[Description("ヘルプボタンを表示するかどうかを取得または設定します。")]
		public bool ShowHelp
		{
			get
			{
				return this._findReplace.GetOption(FindReplaceOptions.FR_SHOWHELP);
			}
			set
			{
				if (this.ShowHelp == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_SHOWHELP, value);
			}
		}

		/// <summary>大文字/小文字の区別をするかどうかを取得または設定します。</summary>
		[DefaultValue(false)]
		[Description("大文字/小文字の区別をするかどうかを取得または設定します。")]
		public bool MatchCaseChecked
		{
			get
			{
				return this._findReplace.GetOption(FindReplaceOptions.FR_MATCHCASE);
			}
			set
			{
				if (this.MatchCaseChecked == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_MATCHCASE, value);
			}
		}

		/// <summary>単語単位で検索するかどうかを取得または設定します。</summary>
		[DefaultValue(false)]
		[Description("単語単位で検索するかどうかを取得または設定します。")]
		public bool MatchWholeWordChecked
		{
			get
			{
				return this._findReplace.GetOption(FindReplaceOptions.FR_WHOLEWORD);
			}
			set
			{
				if (this.MatchWholeWordChecked == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_WHOLEWORD, value);
			}
		}

		/// <summary>大文字/小文字の区別を活性とするかどうかを取得または設定します。</summary>
		[DefaultValue(true)]
		[Description("大文字/小文字の区別を活性とするかどうかを取得または設定します。")]
		public bool IsEnabledMatchCase
		{
			get
			{
				return !this._findReplace.GetOption(FindReplaceOptions.FR_NOMATCHCASE);
			}
			set
			{
				if (this.IsEnabledMatchCase == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_NOMATCHCASE, !value);
			}
		}

		/// <summary>単語単位の指定ボタンを活性とするかどうかを取得または設定します。</summary>
		[DefaultValue(true)]
		[Description("単語単位の指定ボタンを活性とするかどうかを取得または設定します。")]
		public bool IsEnabledWholeWord
		{
			get
			{
				return !this._findReplace.GetOption(FindReplaceOptions.FR_NOWHOLEWORD);
			}
			set
			{
				if (this.IsEnabledWholeWord == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_NOWHOLEWORD, !value);
			}
		}

		/// <summary>検索方向指定ボタンを活性とするかどうかを取得または設定します。</summary>
		[DefaultValue(true)]
		[Description("検索方向指定ボタンを活性とするかどうかを取得または設定します。")]
		public bool IsEnabledUpDown
		{
			get
			{
				return !this._findReplace.GetOption(FindReplaceOptions.FR_NOUPDOWN);
			}
			set
			{
				if (this.IsEnabledUpDown == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.SetOption(FindReplaceOptions.FR_NOUPDOWN, !value);
			}
		}

		/// <summary>検索対象の文字列を取得または設定します。</summary>
		[DefaultValue("")]
		[Description("検索対象の文字列を取得または設定します。")]
		public string FindWhat
		{
			get
			{
				return this._findReplace.FindWhat;
			}
			set
			{
				// Checked before Handle, so assigning the current value does not throw even while
				// the dialog is shown.
				if (this.FindWhat == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.FindWhat = value;
			}
		}

		/// <summary>置換する文字列を取得または設定します。</summary>
		[DefaultValue("")]
		[Description("置換する文字列を取得または設定します。")]
		public string ReplaceWith
		{
			get
			{
				return this._findReplace.ReplaceWith;
			}
			set
			{
				if (this.ReplaceWith == value)
				{
					return;
				}
				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._findReplace.ReplaceWith = value;
			}
		}

		/// <summary>ダイアログタイプを取得または設定します。</summary>
		[DefaultValue(FindReplaceDialogType.Find)]
		[Description("ダイアログタイプを取得または設定します。")]
		public FindReplaceDialogType DialogType
		{
			get
			{
				return this._dialogType;
			}
			set
			{
				if (this._dialogType == value)
				{
					return;
				}

				if (this.Handle != IntPtr.Zero)
				{
					throw new System.InvalidOperationException("ダイアログの表示中には変更できません。");
				}

				this._dialogType = value;
			}
		}

		/// <summary>"次を検索"ボタンが押下されたときに発生します。</summary>
		[Description("\"次を検索\"ボタンが押下されたときに発生します。")]
		public event EventHandler FindNext;

		/// <summary>
		/// <see cref="E:FindNext"/> イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データを格納している <see cref="System.EventArgs"/>。</param>
		protected virtual void OnFindNext(EventArgs e)
		{
			if (this.FindNext == null)
			{
				return;
			}

			this.FindNext(this, e);
		}

		/// <summary>"置換して次に"ボタンが押下されたときに発生します。</summary>
		[Description("\"置換して次に\"ボタンが押下されたときに発生します。")]
		public event EventHandler Replace;

		/// <summary>
		/// <see cref="E:Replace"/> イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データを格納している <see cref="System.EventArgs"/>。</param>
		protected virtual void OnReplace(EventArgs e)
		{
			if (this.Replace == null)
			{
				return;
			}

			this.Replace(this, e);
		}

		/// <summary>"全て置換"ボタンが押下されたときに発生します。</summary>
		[Description("\"全て置換\"ボタンが押下されたときに発生します。")]
		public event EventHandler ReplaceAll;

		/// <summary>
		/// <see cref="E:ReplaceAll"/> イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データを格納している <see cref="System.EventArgs"/>。</param>
		protected virtual void OnReplaceAll(EventArgs e)
		{
			if (this.ReplaceAll == null)
			{
				return;
			}

			this.ReplaceAll(this, e);
		}

		/// <summary>ダイアログを初期化する際に発生します。</summary>
		[Description("ダイアログを初期化する際に発生します。")]
		public event EventHandler<DialogInitializingEventArgs> DialogInitializing;

		/// <summary>
		/// <see cref="E:DialogInitializing"/> イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データを格納している <see cref="DialogInitializingEventArgs"/>。</param>
		protected virtual void OnDialogInitializing(DialogInitializingEventArgs e)
		{
			// Raised from FRHook during WM_INITDIALOG; handlers can move the dialog by changing
			// e.Location.
			if (this.DialogInitializing == null)
			{
				return;
			}

			this.DialogInitializing(this, e);
		}

		/// <summary>ダイアログ終了時に発生します。</summary>
		[Description("ダイアログ終了時に発生します。")]
		public event EventHandler DialogTerminated;

		/// <summary>
		/// <see cref="E:DialogTerminated"/> イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データを格納している <see cref="System.EventArgs"/>。</param>
		protected virtual void OnDialogTerminated(EventArgs e)
		{
			if (this.DialogTerminated == null)
			{
				return;
			}

			this.DialogTerminated(this, e);
		}

		/// <summary>ヘルプボタンクリック時に発生します。</summary>
		[Description("ヘルプボタンクリック時に発生します。")]
		public event EventHandler HelpRequest;

		/// <summary>
		/// <see cref="E:HelpRequest"/> イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データを格納している <see cref="System.EventArgs"/>。</param>
		protected virtual void OnHelpRequest(EventArgs e)
		{
			if (this.HelpRequest == null)
			{
				return;
			}

			this.HelpRequest(this, e);
		}

		// 検索メッセージ処理
		private void HandlerFindMessage(WindowsFormMessage m)
		{
			// ダイアログ表示中にプロパティ変更操作で無効な領域が返されている場合
			// FINDREPLACE構造体のインスタンスが既に破棄されていることになる
			if (this._findReplace.IsInvalid || this._findReplace.IsClosed)
			{
				return;
			}

			// ダイアログの終了
			if (this._findReplace.GetOption(FindReplaceOptions.FR_DIALOGTERM))
			{
				this._findReplace.SetOption(FindReplaceOptions.FR_DIALOGTERM, false);
				// The DialogTerminated handler in MessageFilter also removes the filter; the
				// removal here covers a disposed filter whose handler is gone.
				this.OnDialogTerminated(EventArgs.Empty);
				System.Windows.Forms.Application.RemoveMessageFilter(this._messageFilter);
				this._findReplace.ReleaseLCustData();
				this.Handle = IntPtr.Zero;
				// Detaches from the owner window, so the owner stops passing through OwnerWindow
				// until the next Show.
				this._owner.ReleaseHandle();
			}
			else if (this._findReplace.GetOption(FindReplaceOptions.FR_FINDNEXT))
			{
				this._findReplace.SetOption(FindReplaceOptions.FR_FINDNEXT, false);
				this.OnFindNext(EventArgs.Empty);
			}
			else if (this._findReplace.GetOption(FindReplaceOptions.FR_REPLACE))
			{
				this._findReplace.SetOption(FindReplaceOptions.FR_REPLACE, false);
				this.OnReplace(EventArgs.Empty);
			}
			else if (this._findReplace.GetOption(FindReplaceOptions.FR_REPLACEALL))
			{
				this._findReplace.SetOption(FindReplaceOptions.FR_REPLACEALL, false);
				this.OnReplaceAll(EventArgs.Empty);
			}
		}

		// ヘルプメッセージ処理
		private void HandlerHelpMessage(WindowsFormMessage m)
		{
			if (this._findReplace.IsInvalid || this._findReplace.IsClosed)
			{
				return;
			}

			// Raised when the help button sends the registered help message through OwnerWindow.
			this.OnHelpRequest(EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}
				}

				try
				{
					// An open dialog is closed first, then the filter and owner subclass are
					// released, and the finally frees the unmanaged block even if those steps
					// throw.
					if (this.Handle != IntPtr.Zero)
					{
						this.Close();
						this.Handle = IntPtr.Zero;
					}

					this._messageFilter.Dispose();
					this._owner.ReleaseHandle();
				}
				finally
				{
					this._findReplace.Dispose();
				}
			}
			finally
			{
				// The base Component disposal runs last and always, even if releasing native
				// resources throws.
				base.Dispose(disposing);
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
	}
}
