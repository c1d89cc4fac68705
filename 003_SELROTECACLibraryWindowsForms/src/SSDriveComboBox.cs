/*
 * An owner-drawn, drop-down-list combo box that lists the machine's logical drives with their
 * shell icons and display names, and lets the caller select one by letter or by index.
 * BuildDriveLst fills FAllDrives with one SSDriveComboInfo per drive. ChangeVisibleType marks each
 * entry visible or hidden from the VisibleDriveType flags. ShowDrives then copies the visible
 * entries into Items and FVisibleDrives together, keeping the two in step. Nothing is listed until
 * the window handle exists: CreateHandle runs the first filter, picks the first visible drive and
 * starts a one-second timer that rebuilds the list when the number of logical drives changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// ドライブ コンボ ボックス (DriveComboBox) は、ユーザーがディスク ドライブを選択できるようにするユーザー インターフェイス (UI) コンポーネント の一種です。
	/// </summary>
	public class SSDriveComboBox : SSComboBox
	{
		#region SHFILE情報
		/// <summary>
		/// Managed mirror of the Win32 SHFILEINFO structure filled by SHGetFileInfo; the sequential
		/// layout and the fixed string sizes of 260 and 80 characters must match the native layout,
		/// or the marshaller reads the wrong fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)] 
		internal struct SHFILEINFO
		{
			internal IntPtr hIcon;
			internal int   iIcon;
			internal uint  dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
			internal string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
			internal string szTypeName;
			public SHFILEINFO(IntPtr _hIcon, int _iIcon, uint _attributes, string _disp, string _type)
			{
				this.hIcon = _hIcon;
				this.iIcon = _iIcon;
				this.dwAttributes = _attributes;
				this.szDisplayName = _disp;
				this.szTypeName    = _type;
			}
		};

		/// <summary>
		/// Flag values for SHGetFileInfo; BuildDriveLst ORs the four SHGFI_ values together to get
		/// the display name and a small icon handle in one call.
		/// </summary>
		private const int MAX_PATH  = 260;
		private const int SHGFI_ICON = 256; 
		private const int SHGFI_DISPLAYNAME = 512;     
		private const int SHGFI_SYSICONINDEX = 16384;  
		private const int SHGFI_SMALLICON = 1;
		/// <summary>
		/// Returns non-zero on success; with SHGFI_ICON the returned hIcon is a new handle that the
		/// receiver must destroy, which SSDriveComboInfo does in its finalizer.
		/// </summary>
		[DllImport("shell32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]  
		private static extern uint SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uflag); 
		#endregion

		#region フィールド
		private SSTimer timer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Every entry from the last BuildDriveLst, in GetLogicalDrives order, hidden ones
		/// included; the indexer, DriveIndex and DriveCount work against this list.
		/// </summary>
		private ArrayList FAllDrives = new ArrayList();
		/// <summary>
		/// The visible subset, rebuilt by ShowDrives in the same order as Items, so combo index i
		/// refers to FVisibleDrives[i].
		/// </summary>
		private ArrayList FVisibleDrives = new ArrayList();

		private SSDriveVisibleType FVisibleDriveType = new SSDriveVisibleType();
		#endregion

		#region コンストラクタ
		public SSDriveComboBox()
		{
			InitializeComponent();
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DrawMode = DrawMode.OwnerDrawFixed;

			BuildDriveLst();
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// The default string is parsed by SSDriveVisibleTypeConverter; with only four values
		/// given, the floppy flag defaults to true.
		/// </summary>
		[DefaultValue(typeof(SSDriveVisibleType),"true,true,true,true")]
		public SSDriveVisibleType VisibleDriveType
		{
			get{return this.FVisibleDriveType;}
			set
			{
				this.FVisibleDriveType = value;

				// A null value is stored but is neither subscribed to nor applied.
				if(this.FVisibleDriveType != null)
				{
					this.FVisibleDriveType.Changed += new EventHandler(VisibleDriveType_Changed);

					this.ChangeVisibleType();
				}
			}
		}


		/// <summary>
		/// 全ドライブアイテムコレクション
		/// </summary>
		public SSDriveComboInfo this[int index]
		{
			// Indexes all drives, hidden ones included, so this index need not match
			// SelectedIndex; DriveIndex does the mapping.
			get{return (SSDriveComboInfo)this.FAllDrives[index];}
		}

		/// <summary>
		/// 選択したドライブレター
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public char SelectedDrive
		{
			get
			{
				// A space means no selection; ShowDrives relies on this value to decide whether to
				// restore a selection.
				if(this.SelectedIndex < 0 || this.SelectedIndex >= FVisibleDrives.Count) return ' ';
				
				return ((SSDriveComboInfo)FVisibleDrives[this.SelectedIndex]).DriveLetter;

			}
			set
			{
				// Selects the first visible entry with the given letter; if that drive is hidden
				// or absent, the current selection is left as it is.
				for(int i=0;i<FVisibleDrives.Count;i++)
				{
					if(((SSDriveComboInfo)FVisibleDrives[i]).DriveLetter == value)
					{
						this.SelectedIndex = i;
						return;
					}
				}
			}
		}

		/// <summary>
		/// 選択したアイテムコレクションのインデックス番号
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DriveIndex
		{
			get
			{
				int rtn,i;

				rtn = -1;
				// Maps the selected visible entry back to its position in FAllDrives by reference.
				// Example: drives A, C, D with A hidden give visible C, D; SelectedIndex 1 is D,
				// which sits at index 2 in FAllDrives, so 2 is returned.
				if(this.SelectedIndex != -1)
				{
					for(i = 0;i <= FAllDrives.Count - 1;i++)
					{
						if(FVisibleDrives[this.SelectedIndex] == FAllDrives[i])
						{
							rtn = i;
							break;
						}
					}
				}

				return rtn;
			}
			set
			{
				int i;

				// Out-of-range values clear the selection; an in-range drive that is currently
				// hidden is not found below, so the selection stays unchanged.
				if(value < 0 || value >= FAllDrives.Count)
				{
					this.SelectedIndex = -1;
					return;
				}

				for(i = 0;i <= FVisibleDrives.Count - 1;i++)
				{
					if(FAllDrives[value] == FVisibleDrives[i])
					{
						SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// ドライブ数
		/// </summary>
		[Browsable(false)]
		public int DriveCount
		{
			get{return FAllDrives.Count;}
		}

		#endregion

		/// <summary>
		/// The timer ticks every 1000 ms once CreateHandle enables it; timer_Tick then compares
		/// drive counts.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new SSTimer(this.components);
			this.SuspendLayout();
			//
			// timer
			//
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Disposeメソッドのオーバーライド
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 現在のドライブの取得を試みます。
		/// </summary>
		private void BuildDriveLst()
		{

			// Rebuilds FAllDrives from scratch; TrimToSize frees capacity left over from a
			// previous, larger list.
			string[] drvs = Directory.GetLogicalDrives();

			this.FAllDrives.Clear();
			this.FAllDrives.TrimToSize();

			foreach(string drv in drvs)
			{
				// An entry is added for every logical drive even when SHGetFileInfo fails, so
				// FAllDrives.Count matches the GetLogicalDrives length that timer_Tick compares;
				// such an entry keeps the space letter and null text.
				SSDriveComboInfo info = new SSDriveComboInfo();

				SHFILEINFO shfi = new SHFILEINFO(IntPtr.Zero,0,0,null,null);
				uint uFlags = SHGFI_ICON | SHGFI_DISPLAYNAME | SHGFI_SYSICONINDEX | SHGFI_SMALLICON;
				if (SSDriveComboBox.SHGetFileInfo(drv, 0 ,ref shfi, (uint)Marshal.SizeOf(typeof(SHFILEINFO)), uFlags) != 0)
				{
					// The fields and properties are set before the Changed handler is attached at
					// the end of the loop, so filling the entry does not trigger ShowDrives.
					info.FDriveLetter = drv[0];
					info.Visible = true;
					info.Text = shfi.szDisplayName;
					info.FDriveType = SSDrive.GetDriveTypeEx(drv);
					info.IconHandle = shfi.hIcon;

					// Only CD-ROM type drives are probed, because the probe opens the device and
					// may go on to query COM objects.
					info.IsDVDRAM = (info.FDriveType == SSDriveType.CDROM) ? IsDVDRAM(drv[0]) : false;
				}

				info.Changed += new EventHandler(DriveInfo_Changed);
				FAllDrives.Add(info);
			}

		}

		/// <summary>
		/// 指定されたドライブがDVD-RAMかどうか判定する
		/// </summary>
		/// <param name="drv"></param>
		/// <returns></returns>
		private static bool IsDVDRAM(char drv)
		{
			// Tries the direct SCSI query first. Only when that reports false and the OS check
			// passes does it fall back to asking the disc-recording COM objects. Every failure
			// path returns false, including any exception thrown inside the outer try block.
			bool rtn = IsDvdRamInner(drv);
			if(rtn)
			{
				return rtn;
			}

			if(!SSOSVer.IsAboveWinVista())
			{
				return rtn;
			}

			Guid CLSID_MsftDiscRecorder2 = new Guid("2735412D-7F64-5B0F-8F00-5D77AFBE261E");
			Guid IID_IDiscRecorder2 = new Guid("27354132-7F64-5B0F-8F00-5D77AFBE261E");
			Guid CLSID_MsftDiscMaster2 = new Guid("2735412E-7F64-5B0F-8F00-5D77AFBE261E");
			Guid IID_IDiscMaster2 = new Guid("27354130-7F64-5B0F-8F00-5D77AFBE261E");

			int hr = 0;
			List<string> recorders = new List<string>();

			try
			{
				// The master object is used only to list recorder IDs, and it is released in the
				// finally block before any recorder is opened.
				object discMasterUnknown = null;
				try
				{
					// 接続されているドライブのリストを取得するためにIDiscMaster2インターフェイスを作成
					hr = UnsafeNativeMethods.CoCreateInstance(
									CLSID_MsftDiscMaster2, null, 
									CLSCTX.INPROC_SERVER | CLSCTX.LOCAL_SERVER,
									IID_IDiscMaster2,
									out discMasterUnknown);

					// Any failed creation or cast ends the whole check with false rather than
					// trying other recorders.
					if (UnsafeNativeMethods.FAILED(hr))
					{
						// IDiscMaster2インターフェースの作成に失敗した
						return false;
					}

					if (!Marshal.IsComObject(discMasterUnknown))
					{
						// 取得したオブジェクトがCOMオブジェクトでない。
						return false;
					}

					IDiscMaster2 discMaster = discMasterUnknown as ACLibrary.Windows.Forms.IDiscMaster2;
					if (discMaster == null)
					{
						// IDiscMaster2インターフェースの作成に失敗した
						return false;
					}

					int cnt = discMaster.Count;
					for (int i = 0; i < cnt; i++)
					{
						string uniqueRecorderID = discMaster[i];
						recorders.Add(uniqueRecorderID);
					}
				}
				finally
				{
					if (discMasterUnknown != null)
					{
						if (Marshal.IsComObject(discMasterUnknown))
						{
							// FinalReleaseComObject drops every runtime reference at once, so the
							// COM object is freed now rather than at garbage collection.
							Marshal.FinalReleaseComObject(discMasterUnknown);
							discMasterUnknown = null;
						}
					}
				}

				// 使用可能なデバイスを見つける
				foreach (string uniqueRecorderID in recorders)
				{
					// A new recorder object is created and initialized for each ID, and it is
					// released in the inner finally even when the check returns early from inside
					// the loop.
					object discRecorderUnknown = null;
					try
					{
						hr = UnsafeNativeMethods.CoCreateInstance(CLSID_MsftDiscRecorder2, null,
								CLSCTX.INPROC_SERVER | CLSCTX.LOCAL_SERVER,
								IID_IDiscRecorder2,
								out discRecorderUnknown);
						if (UnsafeNativeMethods.FAILED(hr))
						{
							// IDiscRecorder2インターフェースの作成に失敗した
							return false;
						}

						if (!Marshal.IsComObject(discRecorderUnknown))
						{
							// 取得したオブジェクトがCOMオブジェクトでない。
							return false;
						}

						IDiscRecorder2 discRecorder = discRecorderUnknown as ACLibrary.Windows.Forms.IDiscRecorder2;
						if (discRecorder == null)
						{
							// IDiscRecorder2インターフェースの作成に失敗した
							return false;
						}

						discRecorder.InitializeDiscRecorder(uniqueRecorderID);

						// VolumePathNames は、指定したドライブに物理的に接続されているドライブ文字からなるSAFEARRAYを返します。
						// 多くの場合は、ドライブレター１つのみが返されますが、下記のような場合は、複数のドライブが返されます。
						//   (1) ドライブがマウントポイントによりアクセス可能。例えば、ドライブレター"G:"がドライブ"D:に接続されている場合
						//   (2) ドライブ上のボリュームが複数のドライブに接続されている場合 
						// ボリュームがディレクトリ上にマウントされている場合、VolumePathNames はどのドライブ文字も返しません。
						foreach(string volumePathName in discRecorder.VolumePathNames)
						{
							if (volumePathName.Length > 0)
							{
								// volumePathName で返されるパスの先頭が "K:\"
								// DVDかどうかを判定するドライブレターを取得する
								char driveLetter;
								// A one-character path is taken as the letter itself; longer paths
								// are converted through PathGetDriveNumber.
								if (volumePathName.Length == 1)
								{
									driveLetter = volumePathName[0];
								}
								else
								{
									// PathGetDriveNumber returns 0 for A through 25 for Z, and -1
									// when the path has no drive letter, in which case the name is
									// skipped.
									int interiorNullPosition = UnsafeNativeMethods.PathGetDriveNumber(volumePathName);
									if (interiorNullPosition < 0)
									{
										continue;
									}
									// Example: a path of D:\ gives 3, and 'a' + 3 is 100, the
									// character 'd'; the lowercase result is why the comparison
									// below ignores case.
									int number = Convert.ToInt16('a') + interiorNullPosition;
									driveLetter = Convert.ToChar(number);
								}

								// 対象ドライブのサポートするプロファイルを調べる
								if (string.Equals(drv.ToString(), driveLetter.ToString(),StringComparison.OrdinalIgnoreCase))
								{
									// Returns true as soon as the recorder whose volume matches
									// drv lists profile 18; otherwise the remaining volumes and
									// recorders are still checked.
									System.Collections.IList supportedProfiles = discRecorder.SupportedProfiles;
									foreach(int profile in supportedProfiles)
									{
										if (profile == 18)
										{
											return true;
										}
									}
								}
							}
						}
					}
					finally
					{
						if (discRecorderUnknown != null && Marshal.IsComObject(discRecorderUnknown))
						{
							Marshal.FinalReleaseComObject(discRecorderUnknown);
						}
					}
				}

				// No recorder was mapped to drv with a matching profile.
				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Opens the volume device for read and write and sends a MODE SENSE(6) command through
		/// IOCTL_SCSI_PASS_THROUGH. It returns false if the device cannot be opened or the call
		/// fails, and the using block closes the handle on every return.
		/// </summary>
		private static bool IsDvdRamInner(char drv)
		{
			// GENERIC_READ | GENERIC_WRITE
			using (SafeFileHandle  h = UnsafeNativeMethods.CreateFile(string.Format("\\\\.\\{0}:",drv.ToString()),0xC0000000,(uint)(FileShare.Read | FileShare.Write),IntPtr.Zero,(uint)FileMode.Open,0,IntPtr.Zero))
			{
				if(h.IsInvalid) return false;

				// The request is a SCSI_PASS_THROUGH header followed by sense and data buffers in
				// one block, with offsets telling the driver where those buffers sit inside it.
				UnsafeNativeMethods.SCSI_PASS_THROUGH_WITH_BUFFERS sptwb = new UnsafeNativeMethods.SCSI_PASS_THROUGH_WITH_BUFFERS();
				sptwb.Spt.Length          = (ushort)Marshal.SizeOf(typeof(UnsafeNativeMethods.SCSI_PASS_THROUGH));
				sptwb.Spt.PathId          = 0;                                                                                                                                                      
				sptwb.Spt.TargetId        = 1;                                                                                                                                                      
				sptwb.Spt.Lun             = 0;
				// A 6-byte CDB reading at most 192 bytes from the device (DataIn), with a 2-second
				// timeout.
				sptwb.Spt.CdbLength       = 6;
				sptwb.Spt.SenseInfoLength = 24;
				sptwb.Spt.DataIn          = 1;
				sptwb.Spt.DataTransferLength = 192;
				sptwb.Spt.TimeOutValue    = 2;
				// The offsets are measured with Marshal.OffsetOf on the combined structure, so
				// they match its actual marshalled layout.
				sptwb.Spt.DataBufferOffset = Marshal.OffsetOf(typeof(UnsafeNativeMethods.SCSI_PASS_THROUGH_WITH_BUFFERS),"DataBuf");
				sptwb.Spt.SenseInfoOffset  = (uint)Marshal.OffsetOf(typeof(UnsafeNativeMethods.SCSI_PASS_THROUGH_WITH_BUFFERS),"SenseBuf").ToInt32();
				sptwb.Spt.Cdb              = new byte[16];
				// MODE SENSE(6)
				sptwb.Spt.Cdb[0]           = 0x1A;
				sptwb.Spt.Cdb[1]           = 0x08;
				sptwb.Spt.Cdb[2]           = 0x2A;
				sptwb.Spt.Cdb[4]           = 192;

				// Output buffer size: everything up to DataBuf plus the 192 data bytes.
				uint length = (uint)Marshal.OffsetOf(typeof(UnsafeNativeMethods.SCSI_PASS_THROUGH_WITH_BUFFERS), "DataBuf").ToInt32() + sptwb.Spt.DataTransferLength;

				sptwb.SenseBuf = new byte[32];
				sptwb.DataBuf  = new byte[512];

				// The reply is marshalled into a second structure, and only its DataBuf is read.
				UnsafeNativeMethods.SCSI_PASS_THROUGH_WITH_BUFFERS sptwbout = new UnsafeNativeMethods.SCSI_PASS_THROUGH_WITH_BUFFERS();
				sptwbout.Spt.Length          = (ushort)Marshal.SizeOf(typeof(UnsafeNativeMethods.SCSI_PASS_THROUGH));


				uint returned	= 0;
				// IOCTL_SCSI_PASS_THROUGH
				bool ok			= UnsafeNativeMethods.DeviceIoControl(h,0x4D004,ref sptwb,(uint)Marshal.SizeOf(typeof(UnsafeNativeMethods.SCSI_PASS_THROUGH)),ref sptwbout,length,out returned,IntPtr.Zero);	
				if(ok)
				{
					// The result is bit 0x20 of byte 7 of the returned data.
					return ((sptwbout.DataBuf[7] & 0x20) == 0x20);
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// DriveInfoがChangeしたらにコントロールを再描画
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DriveInfo_Changed(object sender,EventArgs e)
		{
			// Raised by an entry's Text or Visible setter; rebuilds Items and FVisibleDrives.
			this.ShowDrives();
		}

		private void VisibleDriveType_Changed(object sender,EventArgs e)
		{
			this.ChangeVisibleType();
		}

		/// <summary>
		/// 表示するドライブの種類の変更値をアイテムコレクションに反映させる
		/// </summary>
		private void ChangeVisibleType()
		{
			// Recomputes each entry's visibility from the flags, writing FVisible directly so the
			// entries raise no Changed event; ShowDrives then runs once for the whole list.
			foreach(SSDriveComboInfo info in this.FAllDrives)
			{
				// An entry starts hidden and is shown if any rule below matches; drive types not
				// named here stay hidden.
				info.FVisible = false;

				// IsShowFloppy only matters inside this branch: a floppy is shown when removable
				// drives are shown and IsShowFloppy is true.
				if(this.FVisibleDriveType.IsShowRemovable && info.DriveType == SSDriveType.Removable)
				{
					if(SSDrive.IsFloppy(info.DriveLetter.ToString()) && !this.FVisibleDriveType.IsShowFloppy)
					{
						info.FVisible = false;
					}
					else
					{
						info.FVisible = true;
					}
				}
				// A DVD-RAM drive also counts as removable. Example: with IsShowRemovable true and
				// IsShowCDROM false it is still shown; with both false it is hidden.
				if( this.FVisibleDriveType.IsShowRemovable && info.FDriveType == SSDriveType.CDROM && info.IsDVDRAM )
				{
					info.FVisible = true;
				}
				if(this.FVisibleDriveType.IsShowFixed && info.DriveType == SSDriveType.Fixed ) 
				{
					info.FVisible = true;
				}
				if(this.FVisibleDriveType.IsShowCDROM && info.DriveType == SSDriveType.CDROM)
				{
					info.FVisible = true;
				}
				if(this.FVisibleDriveType.IsShowRemote && info.DriveType == SSDriveType.Remote)
				{
					info.FVisible = true;
				}
			}

			// DriveChanged is raised after the list is redrawn, even when no entry's visibility
			// changed.
			this.ShowDrives();
			this.OnDriveChanged(EventArgs.Empty);
		}
		#region DriveChanged
		/// <summary>
		/// Backing delegate for DriveChanged; the accessors add and remove handlers under a lock on
		/// this instance.
		/// </summary>
		private EventHandler FDriveChanged;

		[Browsable(true)]
		[Description("ドライブ情報が変更されたときに発生するイベントです。")]
		public event EventHandler DriveChanged
		{
			[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{this.FDriveChanged += value;}
			[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{this.FDriveChanged -= value;}
		}
		/// <summary>
		/// DriveChangedイベントの発行
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected virtual void OnDriveChanged(EventArgs e)
		{
			if(FDriveChanged != null) FDriveChanged(this,e);
		}
		#endregion

		/// <summary>
		/// DesignerまたはランタイムでDriveCollectionの表示コントロールを再描画
		/// </summary>
		private void ShowDrives()
		{
			char drv;

			// Before the handle exists, or in the designer, nothing is listed; CreateHandle calls
			// back in later.
			if(!this.IsHandleCreated)
			{
				return;
			}
			else if(this.DesignMode)
			{
				return;
			}

			// The selected letter is saved before Items.Clear so the same drive can be reselected
			// if it is still visible; otherwise no selection remains.
			drv = this.SelectedDrive;

			this.Items.Clear();
			FVisibleDrives.Clear();
			foreach(SSDriveComboInfo info in FAllDrives)
			{
				if(info.Visible)
				{
					Items.Add(info.Text);
					FVisibleDrives.Add(info);
				}
			}

			if(drv != ' ')
			{
				this.SelectedDrive = drv;
			}
		}

		/// <summary>
		/// コントロールのハンドルが発生したときのイベント
		/// </summary>
		protected override void CreateHandle()
		{
			// Runs the first real filter and display, now that ShowDrives no longer returns early.
			base.CreateHandle();

			this.ChangeVisibleType();

			// With nothing selected, the first visible drive is chosen.
			if(this.SelectedIndex == -1 && this.FVisibleDrives.Count > 0)
			{
				this.SelectedDrive = ((SSDriveComboInfo)this.FVisibleDrives[0]).DriveLetter;
			}

			// Removing before adding keeps exactly one subscription if the handle is recreated and
			// this code runs again.
			this.FVisibleDriveType.Changed -= new EventHandler(VisibleDriveType_Changed);
			this.FVisibleDriveType.Changed += new EventHandler(VisibleDriveType_Changed);

			this.ShowDrives();
			// Polling starts only after the list has been built.
			this.timer.Enabled = true;
		}

		/// <summary>
		/// アイテムの描画
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Color fore,back;

			base.OnDrawItem(e);

			// Focused items use the system highlight colors; a disabled control switches to gray
			// text and, if its background is the window color, to the control color.
			if((e.State & DrawItemState.Focus) == DrawItemState.Focus)
			{
				fore = System.Drawing.SystemColors.HighlightText;
				back = System.Drawing.SystemColors.Highlight;
			}
			else
			{
				fore = this.ForeColor;
				back = this.BackColor;
			}

			if(!Enabled)
			{
				fore = System.Drawing.SystemColors.GrayText;
				if(this.BackColor == System.Drawing.SystemColors.Window)
				{
					back = System.Drawing.SystemColors.Control;
				}
			}

			// The background is filled before the index check, so an empty edit area (index -1) is
			// still painted.
			using(SolidBrush brush = new SolidBrush(back))
			{
				e.Graphics.FillRectangle(brush,e.Bounds);
			}

			if(e.Index < 0 || e.Index >= FVisibleDrives.Count) return;

			Rectangle cmpRct = e.Bounds;

			// The icon takes a square as tall as the item at its left, and the text fills the rest
			// after a 2-pixel gap. Example: bounds 0,0,120,16 give an icon at 0,0,16,16 and text
			// at 18,0,102,16.
			Rectangle rct = new Rectangle(cmpRct.Left, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
			RectangleF strRct = new RectangleF(rct.Right + 2, rct.Top, e.Bounds.Width - rct.Width - 2, e.Bounds.Height);

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;

			SSDriveComboInfo info = ((SSDriveComboInfo)FVisibleDrives[e.Index]);
			e.Graphics.DrawIcon(info.GetIcon(), rct);

			using (SolidBrush brush = new SolidBrush(fore))
			{
				e.Graphics.DrawString(info.Text, this.Font,brush,strRct,sf);
			}
		}

		/// <summary>
		/// ドライブ情報の再構築
		/// </summary>
		public void RefreshDriveItems()
		{
			// The filter must follow the rebuild, because BuildDriveLst alone does not redraw the
			// list.
			BuildDriveLst();
			this.ChangeVisibleType();
		}

		private void timer_Tick(object sender,EventArgs e)
		{
			string[] drvs = Directory.GetLogicalDrives();

			// Only a change in the number of logical drives triggers a rebuild.
			if (drvs.Length != this.FAllDrives.Count)
			{
				// The timer is stopped during the rebuild so another tick cannot start one, and it
				// is restarted in finally even if the rebuild throws.
				this.timer.Enabled = false;
				try
				{
					this.BuildDriveLst();
					this.ChangeVisibleType();
				}
				finally
				{
					this.timer.Enabled = true;
				}
			}
		}

	}
}
