/*
 * Opens a TCP connection to a host, first bringing up a dial-up line through an external dialer
 * program when needed, and shows a progress window during transfer. GetSocketConnection reads the
 * connection type from COMMTYPE.INI. For dial-up it resets the PPP entries of the dialer's ini
 * file, starts the dialer, waits for a window handle in HWND, then polls CONNECT until the line is
 * up. It then resolves the host address from the registry unless one was assigned, and connects
 * Socket. LineClose runs the quit program for dial-up, while ShowDialog and ReleaseDialog show and
 * hide one shared ACSelrotecNetForm.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;

using SELROTEC.ACSystem.ACCommon.Util;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// TKC提供の通信ソケット機能を利用したソケットを取得や、伝送中ダイアログを表示をするクラス。
    /// </summary>
    /// <remarks>
    ///ACSelrotecNetコンポーネントは、新TKCネットワークの機能を使用して、ソケットを取得し通信するのに必要な情報を提供します。
    ///GetSocketConnectionメソッドを呼び出すと、TCP/IPのソケットを取得するとともに、ソケットを接続します。
    ///</remarks>
    [ToolboxBitmap(typeof(ACSelrotecNet), "ACSelrotecNet.bmp")]
    [Description("ホストへ伝送するための接続コンポーネントです。")]
    public class ACSelrotecNet : Component
    {
        #region テンポラリ
        /// <summary>
        /// Return codes of CallSelrotecQuit2: 0 when the line reports disconnected, -1 otherwise.
        /// </summary>
        private const int _wtcpNormal = 0x0;
        private const int _wtcpError = -1;

        /// <summary>
        /// Both helper programs get up to 10 seconds to reach input idle after starting.
        /// </summary>
        private const int _execWaitTimeOut = 10000;  //ミリ秒単位
        /// <summary>
        /// Interval between polls of the dialer's ini file.
        /// </summary>
        private const int _waitTime = 5000;     //ミリ秒単位
        /// <summary>
        /// Number of polls in about 30 seconds: 30000 / 5000 = 6.
        /// </summary>
        private const int _thirtySecond = 30000 / _waitTime;
        /// <summary>
        /// Extra wait before the first connection poll in GetConnectCode.
        /// </summary>
        private const int _firstWaitTime = 8000;    //ミリ秒単位

        /// <summary>
        /// The dialer's ini file carries the handshake: this class resets the PPP entries CONNECT,
        /// ERROR and HWND to 0, then polls them for the window handle and line state.
        /// </summary>
        private static readonly string _selrotecDialxIni = Path.Combine(SSCommonFolder.DataFolder, "SELROTECDialx.ini");
        private static readonly string _selrotecDialxExe = Path.Combine(SSCommonFolder.BinFolder, "SELROTECDialx.exe");
        private static readonly string _selrotecDialxQuit = Path.Combine(SSCommonFolder.BinFolder, "TKCquitx.exe");
        /// <summary>
        /// The existence of this file drives IsNewNetwork, and its LAN entry selects router or
        /// dial-up.
        /// </summary>
        private static readonly string _commTypeIni = Path.Combine(SSCommonFolder.DataFolder, "COMMTYPE.INI");

        private static readonly string _sectionPPP = "PPP";
        private static readonly string _entryConnect = "CONNECT";
        private static readonly string _entryError = "ERROR";
        private static readonly string _entryHwnd = "HWND";
        #endregion テンポラリ
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Default captions for the progress window, used when DialogCaption is null or empty.
        /// </summary>
        private static readonly string _captionSend = "送信処理中です";
        private static readonly string _captionReceive = "受信処理中です";

        /// <summary>
        /// データ受信時の受信待ち時間（単位：秒）
        /// </summary>
        [DefaultValue(90)]
        [Browsable(true)]
        [Description("データ受信時の受信待ち時間を秒単位で取得または設定します。（デフォルト値：90秒）通常変える必要はありません。")]
        public int ReceiveTimeOut
        {
            get;
            set;
        }

        /// <summary>
        /// 接続先IPアドレスを取得または設定します
        /// </summary>
        /// <remarks>
        ///機能：接続先IPアドレスを設定します。
        ///引数：新接続先IPアドレスを指定します。
        ///返り値：なし
        ///説明：ルータ接続の場合に利用されます。
        ///</remarks>
        [DefaultValue("")]
        [Browsable(true)]
        [Description("接続先IPアドレスを取得または設定します。ルータ接続の場合に利用されます。ACSelrotecNetコンポーネントが自動で設定するため、通常は設定する必要はありません。明示的に設定した場合には、このIPアドレスに接続される。(IpNum=1で）")]
        public string IPAddress
        {
            get;
            set;
        }

        /// <summary>
        /// ソケットのポート番号を取得または設定します
        /// </summary>
        [DefaultValue(2099)]
        [Browsable(true)]
        [Description("ソケットのポート番号を取得または設定します。（デフォルト値：2099）通常は、設定の必要はありません。")]
        public int PortNo
        {
            get;
            set;
        }

        /// <summary>
        /// 接続形態を取得または設定します。
        /// </summary>
        [DefaultValue(ACSelrotecNetConnectionType.Auto)]
        [Browsable(true)]
        [Description("接続形態を取得または設定します。（デフォルト値：SelrotecNetConnectionType.Auto）通常は設定の必要はありません。")]
        public ACSelrotecNetConnectionType ConnectType
        {
            get;
            set;
        }

        /// <summary>
        /// 伝送中に標準ダイアログを表示するかどうかを取得または設定します
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("伝送中に標準ダイアログを表示するかどうかを取得または設定します。（デフォルト値：True）")]
        public bool EnabledDialog
        {
            get;
            set;
        }

        /// <summary>
        /// IPアドレス指定時に、パソコン番号をレジストリから取得する場合は、このセンターコードを元にレジストリを参照する。
        /// </summary>
        [Browsable(true)]
        [Description("IPアドレス指定時に、PMをレジストリから取得する場合は、このセンターコードを元にレジストリを参照する。")]
        [DefaultValue(0)]
        public int CenterCode
        {
            get;
            set;
        }

        [DefaultValue(FormStartPosition.CenterScreen)]
        [Description("伝送中ダイアログの表示位置を取得または設定します。EnableDialog=true の場合のみ有効です。")]
        [Browsable(true)]
        public FormStartPosition DialogPosition
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [Browsable(true)]
        [Description("伝送中ダイアログのX座標表示位置を取得または設定します。EnableDialog=true かつ DialogPosition=Manual の場合のみ有効です。")]
        public int DialogLeft
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [Browsable(true)]
        [Description("伝送中ダイアログのY座標表示位置を取得または設定します。EnableDialog=true かつ DialogPosition=Manual の場合のみ有効です。")]
        public int DialogTop
        {
            get;
            set;
        }

        [DefaultValue("")]
        [Browsable(true)]
        [Description("伝送中ダイアログのウィンドウタイトルを取得または設定します。")]
        public string DialogCaption
        {
            get;
            set;
        }
        
        //ダイアログはこっちで用意する
        private ACSelrotecNetForm _selrotecNetForm = new ACSelrotecNetForm();

        //レジストリから設定した接続先IPアドレス
        private string _registryIPAddress;


        /// <summary>
        /// Assigns the same values the DefaultValue attributes declare, so the designer treats them
        /// as defaults and does not write them out. DialogCaption is not assigned and starts as
        /// null, which GetDialogCaption treats like an empty caption.
        /// </summary>
        public ACSelrotecNet()
			:base()
        {
            InitializeComponent();

            //値初期化
            ReceiveTimeOut = 90;
            IPAddress = "";
            PortNo = 2099;
            ConnectType = ACSelrotecNetConnectionType.Auto;
            EnabledDialog = true;
            CenterCode = 0;
            DialogPosition = FormStartPosition.CenterScreen;
            DialogTop = 0;
            DialogLeft = 0;
        }
		
		/// <summary>
        /// コンテナが指定されるコンストラクタ
        /// </summary>
        public ACSelrotecNet(IContainer container)
            : this()
		{
			///
			/// Windows フォーム コンストラクタ サポートに必要です。
			///
			container.Add(this);
		}

        #region ネットワーク設定
        public static bool IsNewNetwork
        {
            get
            {
                // Only the file's existence is checked; its content is not read here.
                return File.Exists(_commTypeIni);
            }
        }

        private ACSelrotecNetConnectionType GetConnectionType()
        {
            // A missing entry reads as the default "0", so only a LAN value of exactly "1" means
            // router; anything else counts as dial-up.
            if (SSIniFile.ReadValue("TYPE", "LAN", "0", _commTypeIni) == "1")
            {
                return ACSelrotecNetConnectionType.Router;
            }
            else
            {
                return ACSelrotecNetConnectionType.DialUp;
            }
        }

        /// <summary>
        /// IPAddress, PMに紐づく値をプロパティに設定する
        /// </summary>
        private void GetIPAddress()
        {
            //IPアドレス、PM初期化
            string ip_address = "";
            // PM defaults to 1, which leaves the registry address unchanged.
            int pm = 1;
            
            //センターコードが0のときに、AC会社コードを取得する
            int center_code = CenterCode;
            // A CenterCode of 0 means the code is taken from the user settings file instead,
            // through ACSelrotecUserInf.ZaimuCode.
            if (center_code == 0)
            {
                //AC環境設定（ACUSER.INF）から会社コードを取得する
                var userinf = new ACSelrotecUserInf();
                userinf.Read(userinf.DefaultFilePath);
                center_code = userinf.ZaimuCode;
            }

            //センターコードが確定したら、それに基づいて、IPAddress,PMを決定する
            //レジストリから読み込み
            string subKey = @"SOFTWARE\SELROTEC\Common\CenterInfo\" + 
                string.Format("{0:000}", center_code);
            // The code is formatted to three digits, so center code 5 opens the subkey ending in
            // CenterInfo\005 under HKEY_LOCAL_MACHINE.
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(subKey))
            {
                ip_address = (string)rk.GetValue("IPAddress");

                // A missing PM value reads as an empty string, fails TryParse, and becomes 1.
                string formatStr = (string)rk.GetValue("PM", string.Empty);
                if (int.TryParse(formatStr, out pm) == false)
                {
                    pm = 1;
                }
            }

            //レジストリから取得したIPAddressから最後の数字を変更する
            IPAddress = SelectIPAddress(ip_address, pm);            
            // Remembering the registry-derived address lets GetSocketConnection tell it apart from
            // one the caller assigned, and resolve it again on the next connection.
            _registryIPAddress = IPAddress;
        }

        /// <summary>
        /// レジストリから取得したIPAddressから最後の数字を変更する
        /// </summary>
        /// <param name="ipAddress">IPアドレス</param>
        /// <param name="ipNum">PM（1,2,3,4）</param>
        /// <returns></returns>
        private string SelectIPAddress(string ipAddress, int ipNum)
        {
            //PMが1のときは、
            if (ipNum == 1)
            {
                // PM 1 keeps the address as is; this is also the value GetIPAddress uses when PM
                // is missing or not a number.
                return ipAddress;
            }
            
            //IPアドレスの配置がおかしいとき
            string[] ipParts = ipAddress.Split('.');
            // Anything that does not split into exactly four dot-separated parts, such as a host
            // name, is returned unchanged.
            if (ipParts.Length != 4)
            {
                return ipAddress;
            }

            //IPアドレスの末尾が数値に変換できなかったら
            long ipPart;
            // A last part that is not a number is likewise returned unchanged.
            if (Int64.TryParse(ipParts[ipParts.Length - 1], out ipPart) == false)
            {
                return ipAddress;
            }

            // The last part is raised by Ticks % PM, a time-dependent value from 0 to PM-1, which
            // spreads connections over PM consecutive addresses. Example: a last part of 20 with
            // PM 3 becomes 20, 21 or 22.
            return string.Format("{0}.{1}.{2}.{3}",
                ipParts[0],
                ipParts[1],
                ipParts[2],
                ipPart + DateTime.Now.Ticks % ipNum);
        }
        #endregion

        #region ACSelrotecNetで取得できる値
        /// <summary>
        /// ソケットを取得します。
        /// </summary>
        /// <remarks>ソケットを利用することにより、メインコンピュータと通信（ファイルの送受信）を行うことができます。</remarks>
        public Socket Socket
        {
            // Set by GetSocketConnection: null before each attempt and after a failed connect, and
            // the connected socket otherwise.
            get;
            private set;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ホストコンピュータにダイヤルアップで接続し、TCP／IPのソケットを取得します。
        /// </summary>
        /// <returns>成功したらtrue、中止ボタンを押すなどで失敗したらfalseを返します。</returns>
        /// <remarks>
        ///    機能：新TKCネットワークを経由して、接続先のホストコンピュータへダイヤルアップで接続し、TCP／IPのソケットを取得する。なお、この関数は「呼び出し先ディレクトリを選択する」画面で[中止]ボタンが押されたときは、FALSEを返してるので、アプリケーションに戻る。
    ///引数１：なし   
    ///返り値：なし
    ///   説明：ホストコンピュータに接続し、TCP／IPのソケットを取得する。
    ///</remarks>
        public bool GetSocketConnection()
        {
            // Clearing first means a failed or abandoned attempt never leaves the previous socket
            // visible.
            Socket = null;
            
            ACSelrotecNetStatus status;
            // Only dial-up needs the dialer; router connections go straight to address resolution.
            if (GetConnectionType() == ACSelrotecNetConnectionType.DialUp)
            {
                status = CallSelrotecDial2();
                if (status != ACSelrotecNetStatus.Ok)
                {
                    // EDialExit means the dialer process or its window went away, which is
                    // reported as false rather than as an error. Any other non-Ok status becomes
                    // an ACSelrotecNetException carrying the status as its code.
                    if (status == ACSelrotecNetStatus.EDialExit)
                    {
                        return false;
                    }

                    throw new ACSelrotecNetException((int)status, "");
                }
            }

            // An address assigned to the property beforehand is used as it is; an empty one, or
            // the one read last time, is read from the registry again.
            if (string.IsNullOrEmpty(this.IPAddress) || this.IPAddress == _registryIPAddress)
            {
                GetIPAddress();
            }

            Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Parse accepts only a numeric address and throws FormatException otherwise; that
            // exception is not caught here.
            var ip = System.Net.IPAddress.Parse(this.IPAddress);
            try
            {
                // Only a SocketException from Connect is turned into false; other exceptions
                // propagate to the caller.
                Socket.Connect(ip, PortNo);
            }
            catch (SocketException)
            {
                Socket = null;
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// 伝送が完了したあとで、回線を切断するときに使用します。
        /// </summary>
        /// <remarks>
        /// 機能：接続した回線を切断する。
        ///引数：なし
        ///返り値：なし
        ///説明：GetSocketConnectionメソッドで接続した回線を切断する。
        ///      （ただし、ACSelrotecNetコンポーネントの接続形態が「ルータ接続」のときは何もしない）
        ///</remarks>
        public void LineClose()
        {
            // Router connections have no line to drop, so nothing happens for them.
            if (GetConnectionType() == ACSelrotecNetConnectionType.DialUp)
            {
                CallSelrotecQuit2();
            }
        }


        /// <summary>
        /// 伝送中ダイアログを表示する。
        /// </summary>
        /// <param name="pictureType">画像の種類を選択する（変数：SelrotecNetPictureType）</param>
        /// <remarks>
        ///伝送中ダイアログは、伝送後にReleaseDialogメソッドを呼び出さないと残ってしまうので、
        ///アプリケーションを終了して、別プログラムに制御を渡すときには、ReleaseDialogメソッドを呼び出してください。
        ///</remarks>
        public void ShowDialog(ACSelrotecNetPictureType pictureType)
        {
            // Without an owner the progress window is shown unowned.
            ShowDialog(null, pictureType);
        }
        public void ShowDialog(IWin32Window owner, ACSelrotecNetPictureType pictureType)
        {
            // With EnabledDialog false the call does nothing, and so does any picture type other
            // than Send or Receive.
            if (EnabledDialog)
            {
                ACSelrotecNetPictureType format = pictureType;
                switch (format)
                {
                    //送信
                    case ACSelrotecNetPictureType.Send:
                        // Position and coordinates are passed on every call; the form applies the
                        // coordinates unless the position is CenterScreen.
                        _selrotecNetForm.Show(owner, pictureType, GetDialogCaption(_captionSend), DialogPosition, new Point(DialogLeft, DialogTop));
                        break;

                    //受信
                    case ACSelrotecNetPictureType.Receive:
                        _selrotecNetForm.Show(owner, pictureType, GetDialogCaption(_captionReceive), DialogPosition, new Point(DialogLeft, DialogTop));
                        break;
                    
                    default:
                        break;
                }
            }
        }

        private string GetDialogCaption(string defaultCaption)
        {
            if(_selrotecNetForm != null)
            {
                // A DialogCaption that is set overrides both the send and the receive default.
                return ((string.IsNullOrEmpty(DialogCaption)) ? defaultCaption : DialogCaption);
            }

            return "";
        }

        /// <summary>
        /// 伝送中ダイアログを閉じる。
        /// </summary>
        /// <remarks>
        /// 機能：伝送中ダイアログを閉じる。
        ///引数：なし
        ///返り値：なし
        ///説明：ShowDialogメソッドで表示した伝送中ダイアログを閉じる。
        ///
        /// 本メソッドは、アプリケーションの終了時に必ず呼び出す。
        /// </remarks>
        public void ReleaseDialog()
        {
            // The form is only hidden, not disposed, so ShowDialog can show it again; Dispose
            // releases it.
            if (_selrotecNetForm != null)
            {
                _selrotecNetForm.Hide();
            }
        }
        #endregion

        #region SELROTECDialx -> wtcplib

        /// <summary>
        /// ＴＫＣダイヤルアップネットワークプログラム（SELROTECDialx.exe）を実行し、接続が完了するまで待機する。
        /// ダイヤルアップでの接続を行う。
        /// 本メソッド呼出し中に,＜中止＞ボタン指示があった場合はダイヤルアップ接続を終了する。
        /// </summary>
        private ACSelrotecNetStatus CallSelrotecDial2()
        {
            //entry.wtcpInit() 初期化判断フラグ
            string data = "0";
            // CONNECT, ERROR and HWND are reset to "0" before the dialer starts, so the polling
            // loops read only values written during this run rather than leftovers from a previous
            // one.
            SSIniFile.WriteValue(_sectionPPP, _entryConnect, data, _selrotecDialxIni);
            SSIniFile.WriteValue(_sectionPPP, _entryError, data, _selrotecDialxIni);
            SSIniFile.WriteValue(_sectionPPP, _entryHwnd, data, _selrotecDialxIni);

            //SelrotecDialx.exe処理
            int processId;
            // CallDialer reports start failures by throwing ACSelrotecNetException, which passes
            // through this method to the caller.
            if (CallDialer(out processId) != ACSelrotecNetStatus.Ok)
            {
                return ACSelrotecNetStatus.Error;
            }

            //entry.wtcpGetWindowHandle() 中止ボタンチェック
            IntPtr hwnd = IntPtr.Zero;
            // A non-Ok result is passed on, so a dialer closed before it publishes its window
            // (EDialExit) makes GetSocketConnection return false.
            ACSelrotecNetStatus handleStatus = GetWindowHandle(out hwnd, processId);
            if (handleStatus != ACSelrotecNetStatus.Ok)
            {
                return handleStatus;
            }

            //wtcpWaitConnect() 接続完了チェック
            return GetConnectCode(hwnd);
        }

        /// <summary>
        /// ＴＫＣダイヤルアップネットワークプログラム（SELROTECDialx.exe）の実行
        /// </summary>
        private ACSelrotecNetStatus CallDialer(out int processId)
        {
            // Stays -1 unless the dialer starts and becomes idle.
            processId = -1;
            var info = new ProcessStartInfo(_selrotecDialxExe);
            // Process.Start returns null when no new process was started. That case, and a dialer
            // not idle within 10 seconds, both throw.
            Process p = Process.Start(info);
            if (p == null)
            {
                throw new ACSelrotecNetException((int)ACSelrotecNetStatus.ECallFail, "");
            }

            if (p.WaitForInputIdle(_execWaitTimeOut) == false)
            {
                throw new ACSelrotecNetException((int)ACSelrotecNetStatus.EOthers, "");
            }

            // The id lets GetWindowHandle notice when the dialer exits before publishing its
            // window.
            processId = p.Id;

            return ACSelrotecNetStatus.Ok;
        }

        /// <summary>
        /// ＴＫＣダイヤルアップネットワークプログラムの中止ボタンチェック処理
        /// </summary>
        /// <param name="hwnd">ハンドル</param>
        /// <returns>0：復帰、EDIAL_EXIT：中止ボタン委参照処理が中断されたとき、E_WTCP_ERR：エラー</returns>
        private ACSelrotecNetStatus GetWindowHandle(out IntPtr hwnd, int processId)
        {
            // Runs up to six rounds. Each round checks that the dialer is still running, then
            // reads HWND: a non-zero value is taken as the handle, and "0" waits 5 seconds before
            // the next round.
            hwnd = IntPtr.Zero;

            //30秒経過しても取得できなければ例外とする
            for (int i = 0; i < _thirtySecond; i++)
            {
                //ダイアル中に処理中断が発生していたら
                Process p;
                try
                {
                    // GetProcessById throws ArgumentException when no process with that id is
                    // running, which is read as the dialer having exited.
                    p = Process.GetProcessById(processId);
                    if(p == null)
                    {
                        return ACSelrotecNetStatus.EDialExit;
                    }
                }
                catch (ArgumentException)
                {
                    return ACSelrotecNetStatus.EDialExit;
                }

                //ダイアログのウィンドウハンドルを取得する
                string strHwnd = SSIniFile.ReadValue(_sectionPPP, _entryHwnd, 
                    "0", _selrotecDialxIni);

                if(string.IsNullOrEmpty(strHwnd))
                { 
                    //旧(wtcp)コードにはないが防御的に
                    break; 
                }

                if (strHwnd != "0")
                {
                    // The handle is stored as a decimal number; text that is not a valid Int32
                    // makes Convert throw.
                    hwnd = (IntPtr)System.Convert.ToInt32(strHwnd);
                    return ACSelrotecNetStatus.Ok;
                }
                else
                {
                    Thread.Sleep(_waitTime);
                    continue;
                }
            }

            // Reached after six rounds of "0", about 30 seconds, or at once when the HWND entry is
            // empty.
            throw new ACSelrotecNetException(1830, "");
        }

        /// <summary>
        /// ダイアルアップ接続完了チェック処理
        /// </summary>
        /// <param name="hwnd"></param>
        /// <returns>0：復帰、EDIAL_EXIT：処理が中断されたとき</returns>
        /// <remarks>
        /// 0:接続終了、1:接続中、2:接続完了、9:エラー発生
        /// のいずれかの状態が取得される。
        /// </remarks>
        private ACSelrotecNetStatus GetConnectCode(IntPtr hwnd)
        {
            //ダイヤラーの起動を待機する
            Thread.Sleep(_firstWaitTime);

            // Polls every 5 seconds after the 8-second start delay, with no limit on rounds. It
            // ends only when the dialer window is gone (EDialExit), CONNECT reports Connected
            // (Ok), or an entry cannot be parsed or holds an unknown state (exception).
            while (true)
            {
                Thread.Sleep(_waitTime);

                // IsWindow false means the dialer window no longer exists, so dialing is treated
                // as abandoned.
                if (UnsafeNativeMethods.IsWindow(hwnd) == false)
                {
                    return ACSelrotecNetStatus.EDialExit;
                }

                int readValue;
                if(int.TryParse(SSIniFile.ReadValue(_sectionPPP, _entryConnect, "0", _selrotecDialxIni), out readValue) == false)
                {
                    throw new ACSelrotecNetException(1840, "接続情報の取得に失敗しました。");                    
                }
                
                // Disconnect, whether ERROR is 0 or not, and Connecting both lead to the next
                // poll, so a reported line error alone does not end the wait.
                switch ((WtcpDialxStatus)readValue)
                {
                    //切断または未接続
                    case WtcpDialxStatus.Disconnect:
                        int readValue2;
                        if(int.TryParse(
                            SSIniFile.ReadValue(_sectionPPP, _entryError, "0", _selrotecDialxIni),
                               out readValue2) == false)
                               {
                            throw new ACSelrotecNetException(1840, "接続情報の取得に失敗しました。");
                               }

                        //接続エラー
                        if (readValue2 != 0)
                        {
                            continue;
                        }
                        break;

                    //接続中
                    case WtcpDialxStatus.Connecting:
                        break;

                    //接続完了
                    case WtcpDialxStatus.Connected:
                        return ACSelrotecNetStatus.Ok;

                    //ｴﾗｰ発生
                    default:
                        throw new ACSelrotecNetException((int)ACSelrotecNetStatus.EOthers, "接続情報ﾌｧｲﾙに異常が発生しました。");
                }
            }
        }

        /// <summary>
        /// ＴＫＣダイヤルアップ切断プログラム（TKCquitx.exe）を実行し、切断が完了するまで待機する。
        /// </summary>
        private int CallSelrotecQuit2()
        {
            // Starts the quit program and gives it the same 10 seconds to become idle; failure to
            // start or to become idle returns -1 instead of throwing.
            var info = new ProcessStartInfo(_selrotecDialxQuit);
            Process p = Process.Start(info);
            if (p == null)
            {
                return _wtcpError;
            }

            if (p.WaitForInputIdle(_execWaitTimeOut) == false)
            {
                return _wtcpError;
            }

            // Six polls 5 seconds apart. Connected keeps waiting, Disconnect returns 0, and an
            // unparsable entry or any other state stops early with -1. A line still Connected
            // after six polls also gives -1.
            for (int i = 0; i < _thirtySecond; i++)
            {
                //接続終了まで待機
                Thread.Sleep(_waitTime);

                int readValue;
                if (int.TryParse(SSIniFile.ReadValue(_sectionPPP, _entryConnect, "0", _selrotecDialxIni), out readValue) == false)
                {
                    //エラーが発生したというべき
                    break;
                }

                switch ((WtcpDialxStatus)readValue)
                {
                    case WtcpDialxStatus.Connected:
                        continue;

                    case WtcpDialxStatus.Disconnect:
                        return _wtcpNormal;

                    default:
                        // Setting i to the limit makes the for condition fail once break leaves
                        // the switch, ending the loop.
                        i = _thirtySecond;
                        break;
                }
            }

            return _wtcpError;
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region クリーンナップ

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The shared progress form is disposed here, outside the disposing check, so it goes
            // along with the component.
            _selrotecNetForm.Dispose();
            
            base.Dispose(disposing);
        }
        #endregion

    }
}
