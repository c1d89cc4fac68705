/*
 * Finds the client records kept in CLIENT2.INF and CLIENT3.INF under a directory, and either
 * returns them or hands one back through an event. The static GetKanyoCodeList resolves the
 * directory, waits for the drive, then fills a code-to-name dictionary from the new layout, the
 * old layout, or new then old. Execute takes the same route but yields a single ACClientInf, and
 * reports it, an error or a cancel through CompleteSelEntryKanyo. For order-layout files both
 * routes first match the office code stored in an ordinst file against the one read from
 * tkcusr2.inf. Execute then reads the client list on a BackgroundWorker, so its event can arrive
 * after Execute has returned, and lets the user pick when several clients match. Instance methods
 * use the control stored by Execute as the owner of their dialogs, so Execute must run before
 * them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Text;
using SELROTEC.ACSystem.ACCommon.Util;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// 関与先情報の選択登録処理
    /// </summary>
    public class ACSelEntryKanyo : Component
    {
        /// <summary>
        /// Raised by Execute's paths to report the outcome: ClientInf set on success, Error set
        /// when an exception was caught, IsCanceled set when the user stopped. All three empty
        /// means nothing suitable was found.
        /// </summary>
        public event EventHandler<CompleteSelEntryKanyoEventArgs> CompleteSelEntryKanyo;

        /// <summary>
        /// Invokes the handlers only when at least one is subscribed, so a component with no
        /// subscriber still runs its dialogs without failing here.
        /// </summary>
        protected virtual void OnCompleteSelEntryKanyo(CompleteSelEntryKanyoEventArgs e)
        {
            if (this.CompleteSelEntryKanyo != null)
            {
                this.CompleteSelEntryKanyo(this, e);
            }
        }

        /// <summary>
        /// 関与先情報を選択します。
        /// </summary>
        /// <param name="infType">関与先情報ファイルの形式</param>
        /// <param name="productIds">プロダクトID リスト</param>
        /// <param name="infDir">関与先情報インストール先のディレクトリ</param>
        /// <param name="checkFile">チェック対象ファイル</param>
        /// <param name="ordinstDir">ordinstファイルのフルパス</param>
        /// <param name="owner">オーナーウインドウ</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetKanyoCodeList(ACClientInfType infType, string[] productIds, string infDir, string checkFile, string ordinstDir, IWin32Window owner)
        {
            // Keys are client codes and values are client names. This empty dictionary is what
            // every early exit returns.
            var dic = new Dictionary<string, string>();
            // GetPathStr yields an absolute path without a trailing backslash, and falls back to
            // the data folder when infDir is null or empty. The code below relies on its first two
            // characters being a drive such as "C:".
            string path = GetPathStr(infDir);

            // ドライブの準備ができているかチェック
            while (!SSDrive.IsReady(path.Substring(0, 2)))
            {
                // Retry leaves the branch empty, so the while condition re-checks readiness. Any
                // other answer returns the empty dictionary.
                if (ShowConfirm(string.Format("装置 {0}: の準備ができていません。\r\n確認してください。", path[0].ToString()), owner) == ACMessageDialogResult.Retry)
                {
                }
                else
                {
                    // 中止の場合は自動処理一時停止
                    return dic;
                }
            }

            // Both names are built up front because the old-layout reader needs both files, while
            // the new-layout reader needs only CLIENT3.INF.
            string client2Name = Path.Combine(path, "CLIENT2.INF");
            string client3Name = Path.Combine(path, "CLIENT3.INF");

            // ドライブ確認
            if (!DriveCheck(path.Substring(0, 1), owner))
                return dic;

            switch (infType)
            {
                case ACClientInfType.Old:
                    // The result flag is ignored here; whatever was added to dic is returned.
                    BuildListByOldLayout(client2Name, client3Name, path, checkFile, dic, owner);
                    break;
                case ACClientInfType.New:
                    BuildListByNewLayout(client3Name, productIds, path, ordinstDir, dic, owner);
                    break;
                case ACClientInfType.NewAndOld:
                    // 新配列から取得
                    if (!BuildListByNewLayout(client3Name, productIds, path, ordinstDir, dic, owner))
                        BuildListByOldLayout(client2Name, client3Name, path, checkFile, dic, owner);
                    break;
                // Unknown layout values return the empty dictionary.
                default:
                    break;
            }

            return dic;
        }

        /// <summary>
        /// ドライブチェック
        /// </summary>
        /// <returns></returns>
        private static bool DriveCheck(string driveLetter, IWin32Window owner)
        {
            // Stays false unless both checks pass in the same pass of the loop.
            bool isContinue = false;

            // Loops until the drive both exists and is ready, or until the user cancels. Any
            // dialog answer other than Cancel starts another pass from the existence check.
            while (true)
            {
                // ドライブ存在確認
                if (!SSDrive.IsExist(driveLetter + ":"))
                {
                    if (ShowRetryWarning(string.Format("装置 {0}: のエラーです\r\n確認してください", driveLetter), owner) == ACMessageDialogResult.Cancel)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }

                // ドライブの準備ができているかチェック
                if (!SSDrive.IsReady(driveLetter + ":"))
                {
                    if (ShowRetryWarning(string.Format("装置 {0}: の準備ができていません\r\n確認してください", driveLetter), owner) == ACMessageDialogResult.Cancel)
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }

                // Both checks passed, so the caller may go on reading files.
                isContinue = true;
                break;
            }


            return isContinue;
        }

        /// <summary>
        /// 旧配列から取得
        /// </summary>
        private static bool BuildListByOldLayout(string client2Name, string client3Name, string infDir,
                                                 string checkFile, Dictionary<string, string> clList, IWin32Window owner)
        {
            bool isMatch = false;
            // A floppy drive changes only the wording of the error shown for a wrong file.
            bool isFloppy = SSDrive.IsFloppy(infDir[0].ToString());

            ACClientInf clInf = null;

            // When CLIENT3.INF exists it must be in the old layout, and checkFile must also be
            // present. Otherwise an error is shown and nothing is added.
            if (File.Exists(client3Name))
            {
                if (ACClientInf.IsOldLayout(client3Name))
                {
                    if (File.Exists(checkFile))
                    {
                        // An empty code asks Read for the single record in the directory, the same
                        // call used for the new layout below.
                        clInf = ACClientInf.Read(infDir, string.Empty);
                    }
                }
                else
                {
                    ShowError(isFloppy, owner);
                    return isMatch;
                }
            }
            else
            {
                // With no CLIENT3.INF, CLIENT2.INF and checkFile must both exist. If either is
                // missing, nothing is added and no message is shown.
                if (File.Exists(client2Name) && File.Exists(checkFile))
                {
                    clInf = ACClientInf.Read(infDir, string.Empty);
                }
            }

            if (clInf != null)
            {
                // Dictionary.Add throws ArgumentException when the code is already a key, for
                // example if the caller passed a dictionary that already holds it.
                clList.Add(clInf.KanyoCode, clInf.KanyoName);
                isMatch = true;
            }

            return isMatch;
        }

        /// <summary>
        /// BuildListByNewLayout
        /// </summary>
        private static bool BuildListByNewLayout(string client3Name, string[] productIds, string infDir,
                                                 string ordinstDir, Dictionary<string, string> clList, IWin32Window owner)
        {
            // The result tells the NewAndOld caller whether to skip the old layout. It is true
            // whenever CLIENT3.INF was handled as an order or new layout, even if nothing was
            // added.
            bool isMatch = false;
            if (!File.Exists(client3Name))
                return isMatch;

            if (ACClientInf.IsOrderLayout(client3Name))
            {
                // When ordinstDir is given, CheckOrderFile throws on a mismatch instead of
                // returning false. That exception is not caught here and reaches the caller of
                // GetKanyoCodeList.
                if (CheckOrderFile(client3Name, ordinstDir, owner))
                {
                    // GetKanyoList filters by productIds. A duplicate code among its results makes
                    // Add throw.
                    foreach (ACClientInf clInf in ACClientInf.GetKanyoList(client3Name, productIds))
                    {
                        clList.Add(clInf.KanyoCode, clInf.KanyoName);
                    }
                    isMatch = true;
                }
            }
            else if (ACClientInf.IsNewLayout(client3Name))
            {
                ACClientInf clInf = ACClientInf.Read(infDir, string.Empty);

                // Adds the client only if it holds at least one of the product ids. An empty
                // productIds array adds nothing, yet the method still returns true below.
                if (Array.Exists(productIds, productId => clInf.HasProduct(productId)))
                {
                    clList.Add(clInf.KanyoCode, clInf.KanyoName);
                }
                isMatch = true;
            }

            return isMatch;
        }

        /// <summary>
        /// 関与先情報を選択して登録します。
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="infType">関与先情報ファイルの形式</param>
        /// <param name="productIds">プロダクトID リスト</param>
        /// <param name="infDir">関与先情報インストール先のディレクトリ</param>
        /// <param name="checkFile">チェック対象ファイル</param>
        /// <param name="ordinstDir">ordinstファイルのフルパス</param>
        public void Execute(Control parent, ACClientInfType infType, string[] productIds, string infDir, string checkFile, string ordinstDir)
        {
            // Stored for the instance dialogs, for CheckOrderFile, and for the selection form.
            // Later calls on this instance overwrite it.
            _parent = parent;
            string path = GetPathStr(infDir);

            // ドライブの準備ができているかチェック
            bool isFloppy = SSDrive.IsFloppy(path[0].ToString());
            // Used only for the cancel exits below. The selection paths build their own event
            // data.
            var retEvent = new CompleteSelEntryKanyoEventArgs();
            while (!SSDrive.IsReady(path.Substring(0, 2)))
            {
                // Same retry loop as in GetKanyoCodeList, but it is owned by _parent and a Cancel
                // is reported through the event instead of a return value.
                if (this.ShowConfirm(string.Format("装置 {0}: の準備ができていません。\r\n確認してください。", path[0].ToString())) == ACMessageDialogResult.Retry)
                {
                }
                else
                {
                    // 中止の場合は自動処理一時停止
                    retEvent.IsCanceled = true;
                    OnCompleteSelEntryKanyo(retEvent);
                    return;
                }
            }

            string client2Name = Path.Combine(path, "CLIENT2.INF");
            string client3Name = Path.Combine(path, "CLIENT3.INF");

            // check
            if (isFloppy && ((infType == ACClientInfType.New && !File.Exists(client3Name)) ||
                (infType != ACClientInfType.New && !File.Exists(client2Name) && !File.Exists(client3Name))))
            {
                ShowError(isFloppy);
                retEvent.IsCanceled = true;
                OnCompleteSelEntryKanyo(retEvent);
                return;
            }

            switch (infType)
            {
                case ACClientInfType.Old:
                    this.SelEntryKanyoOld(client3Name, client2Name, infDir, checkFile, isFloppy);
                    break;
                case ACClientInfType.New:
                    // isContinue false means a missing or non-matching new layout ends with an
                    // empty event instead of falling back.
                    this.SelEntryKanyoNew(client3Name, client2Name, infDir, productIds, checkFile, ordinstDir, isFloppy, false);
                    break;
                case ACClientInfType.NewAndOld:
                    // 新配列から受入れる
                    // その結果、存在しなければ、旧配列から受入れる
                    this.SelEntryKanyoNew(client3Name, client2Name, infDir, productIds, checkFile, ordinstDir, isFloppy, true);
                    break;
                // An unrecognised type returns without raising the event.
                default:
                    break;
            }
        }

        /// <summary>
        /// 受入可能な関与先情報を選択して登録します。
        /// 新配列に関与先情報があれば、それを優先します。
        /// </summary>
        /// <param name="client3Name"></param>
        /// <param name="client2Name"></param>
        /// <param name="infDir"></param>
        /// <param name="ordinstDir">購入履歴ディレクトリ</param>
        /// <param name="isFloppy"></param>
        /// <param name="isContinue"></param>
        private void SelEntryKanyoNew(string client3Name, string client2Name, string infDir, string[] productIds, string checkFile, string ordinstDir, bool isFloppy, bool isContinue)
        {
            var ret = new CompleteSelEntryKanyoEventArgs();
            // Set when another path takes over raising the event: the old-layout reader or the
            // background worker's completion handler. It keeps the finally block from raising a
            // second event for the same call.
            bool isContinueOld = false;

            try
            {
                if (!File.Exists(client3Name))
                {
                    // A missing CLIENT3.INF returns through finally, which raises an event with no
                    // client and no error; for NewAndOld the old layout is tried instead and raises
                    // its own event.
                    if (isContinue)
                    {
                        isContinueOld = true;
                        this.SelEntryKanyoOld(client3Name, client2Name, infDir, checkFile, isFloppy);
                    }
                    return;
                }

                // 料金システムから
                if (ACClientInf.IsOrderLayout(client3Name))
                {
                    // If the check returns false, no event is raised here and control falls to the
                    // fallback test below. If ordinstDir is set and the file does not match, the
                    // check throws and the catch reports that as Error.
                    if (CheckOrderFile(client3Name, ordinstDir, this._parent))
                    {
                        isContinueOld = true;
                        // DoWork reads the client list off the UI thread. RunWorkerCompleted runs
                        // on the calling thread when it has a Windows Forms synchronization
                        // context, so the dialogs it shows keep the right owner.
                        System.ComponentModel.BackgroundWorker bgWorker = new System.ComponentModel.BackgroundWorker();
                        bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(selEntryKanyoNewBgWorker_RunWorkerCompleted);
                        bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(selEntryKanyoNewBgWorker_DoWork);

                        var args = new SelEntryKanyoNewBgWorkerArgs()
                        {
                            Client3Name = client3Name,
                            ProductIds = productIds,
                            InfDir = infDir,
                            IsContinue = isContinue
                        };

                        bgWorker.RunWorkerAsync(args);
                        // The finally block still runs, but because isContinueOld is true it
                        // raises nothing. The event comes later from the completion handler.
                        return;
                    }
                }
                // 関与先情報から
                else if (ACClientInf.IsNewLayout(client3Name))
                {
                    ACClientInf clInf = ACClientInf.Read(infDir, string.Empty);

                    // Same product filter as BuildListByNewLayout: a client holding none of
                    // productIds is left out, so ClientInf stays null.
                    if (Array.Exists(productIds, productId => clInf.HasProduct(productId)))
                    {
                        ret.ClientInf = clInf;
                    }
                }

                // Reached after an order check that returned false, an unknown layout, or a
                // new-layout client without a matching product. Only NewAndOld moves on to the old
                // layout, which raises its own event.
                if (isContinue && ret.ClientInf == null)
                {
                    isContinueOld = true;
                    this.SelEntryKanyoOld(client3Name, client2Name, infDir, checkFile, isFloppy);
                }
            }
            catch (Exception ex)
            {
                ret.Error = ex;
            }
            // 新配列がないもしくは、例外が発生し、旧配列がない場合はイベント発行する。
            finally
            {
                // An exception always produces an event here, even one thrown after isContinueOld
                // was set, for example while starting the worker.
                if (ret.Error != null || !isContinueOld)
                {
                    this.OnCompleteSelEntryKanyo(ret);
                }
            }
        }

        /// <summary>
        /// BGWorker
        /// </summary>
        internal class SelEntryKanyoNewBgWorkerArgs
        {
            public List<ACClientInf> KanyoList { get; set; }
            public string Client3Name { get; set; }
            public string[] ProductIds { get; set; }
            public string InfDir { get; set; }
            public bool IsContinue { get; set; }
        }

        /// <summary>
        /// BGWorker
        /// </summary>
        private void selEntryKanyoNewBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so it shows no dialogs. An exception from GetKanyoList
            // is captured by BackgroundWorker and shows up as e.Error in the completion handler.
            var args = (SelEntryKanyoNewBgWorkerArgs)e.Argument;

            args.KanyoList = ACClientInf.GetKanyoList(args.Client3Name, args.ProductIds);
            e.Result = args;
            return;
        }

        /// <summary>
        /// BGWorker
        /// </summary>
        private void selEntryKanyoNewBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Every branch of this handler ends by raising exactly one event with this object.
            var ret = new CompleteSelEntryKanyoEventArgs();

            // エラー処理
            if (e.Error != null)
            {
                ret.Error = e.Error;
                this.OnCompleteSelEntryKanyo(ret);
                return;
            }

            var args = (SelEntryKanyoNewBgWorkerArgs)e.Result;

            try
            {
                // With no matches, only a warning is shown and the event carries neither client
                // nor cancel. With one match the record is read directly, and with more the user
                // chooses in a form.
                switch (args.KanyoList.Count)
                {
                    case 0:
                        this.ShowWarning("この装置には登録できる関与先情報はありません。");
                        break;
                    case 1:
                        // Re-reads the full record by code from the directory passed to Execute.
                        // The list entry is used only for its code.
                        ret.ClientInf = ACClientInf.Read(args.InfDir, args.KanyoList[0].KanyoCode);
                        break;
                    default:
                        using (var frm = new ACSelEntryKanyoInputForm(args.KanyoList))
                        {
                            if (frm.Execute(this._parent) == DialogResult.OK)
                            {
                                ret.ClientInf = ACClientInf.Read(args.InfDir, frm.SelectedKanyoCode);
                            }
                            else
                            {
                                // Closing the selection form without OK counts as a user cancel,
                                // not as an empty result.
                                ret.IsCanceled = true;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ret.Error = ex;
            }
            finally
            {
                this.OnCompleteSelEntryKanyo(ret);
            }
        }

        /// <summary>
        /// 旧形式ファイルを読込み
        /// </summary>
        /// <param name="client3Name"></param>
        /// <param name="client2Name"></param>
        /// <param name="infDir"></param>
        /// <param name="checkFile"></param>
        /// <param name="isFloppy"></param>
        private void SelEntryKanyoOld(string client3Name, string client2Name, string infDir, string checkFile, bool isFloppy)
        {
            var ret = new CompleteSelEntryKanyoEventArgs();

            try
            {
                // Same file rules as BuildListByOldLayout, but the outcome is reported through the
                // event instead of a dictionary.
                if (File.Exists(client3Name))
                {
                    if (ACClientInf.IsOldLayout(client3Name))
                    {
                        if (File.Exists(checkFile))
                        {
                            ret.ClientInf = ACClientInf.Read(infDir, string.Empty);
                        }
                    }
                    else
                    {
                        this.ShowError(isFloppy);
                        // Returning still runs the finally block, so after the error dialog the
                        // event is raised with no client, no error and no cancel.
                        return;
                    }
                }
                else
                {
                    if (File.Exists(client2Name) && File.Exists(checkFile))
                    {
                        ret.ClientInf = ACClientInf.Read(infDir, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Error = ex;
            }
            finally
            {
                // Raised for every outcome of this method, including exceptions caught above.
                // Callers that hand off to it rely on that.
                this.OnCompleteSelEntryKanyo(ret);
            }
        }

        /// <summary>
        /// ordinstファイルのチェック
        /// </summary>
        /// <returns></returns>
        private static bool CheckOrderFile(string client3Name, string ordinstDir, IWin32Window owner)
        {
            //--------------------
            // tkcusr2.infファイルから登録用
            //--------------------
            string ordinstFile = string.Empty;

            // 参照が指定されている場合のみのパスを使用
            if (!string.IsNullOrEmpty(ordinstDir))
            {
                ordinstFile = Path.Combine(ordinstDir, "ordinst");
            }
            else if (!string.IsNullOrEmpty(client3Name))
            {
                ordinstFile = string.Format("{0}:\\ordinst", client3Name[0].ToString());
            }

            var selrotecUsr = new ACSelrotecUserInf();
            // tkcusr2.inf in the data folder supplies the office code that the ordinst file must
            // carry.
            selrotecUsr.Read(Path.Combine(SSCommonFolder.DataFolder, "tkcusr2.inf"));

            // 事務所コードが無いので継続できない
            if (selrotecUsr.JimusyoCode < 0)
            {
                return false;
            }

            // ordinstマッチング
            FileStream fs;

            // Without ordinstDir, each Retry re-reads the same path, for example after the user
            // has inserted another disk. With ordinstDir, a missing or non-matching file throws on
            // the first pass.
            while (true)
            {
                if (File.Exists(ordinstFile))
                {
                    // 事務所コードで比較
                    fs = new FileStream(ordinstFile, FileMode.Open, FileAccess.Read);
                    using (fs)
                    {
                        // 1から5文字限定で比較
                        byte[] buf = new byte[5];
                        // The code sits in the five bytes after the first byte of the file, and
                        // they are decoded with code page 932.
                        fs.Seek(1, SeekOrigin.Begin);
                        fs.Read(buf, 0, 5);

                        var code = Encoding.GetEncoding(932).GetString(buf);

                        // The stored code is compared against a zero-padded five-digit form, so an
                        // office code of 42 must appear as "00042".
                        if (code == string.Format("{0:00000}", selrotecUsr.JimusyoCode))
                        {
                            return true;
                        }
                    }
                }

                // フルパスがセットされていなければチェック中止
                if (string.IsNullOrEmpty(ordinstDir))
                {
                    if (ShowRetryWarning("正しい購入履歴ディスクをセットしてください。", owner) == ACMessageDialogResult.Cancel)
                    {
                        return false;
                    }
                }
                // 指定されていればリトライメッセージ無しで抜ける
                else
                {
                    throw new ACClientInfException("正しい購入履歴ディスクではありません。", ACClientInfErrorType.InvalidJimusyoCodeError);
                }
            }
        }

        /// <summary>
        /// パス文字列作成
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static string GetPathStr(string path)
        {
            string tmpDir = string.Empty;

            // Example, assuming boot drive C: "data\x" becomes "C:\data\x", "\data\" becomes
            // "C:\data", and "A:\" stays as is. Strings of two characters or fewer are not given a
            // drive.
            if (string.IsNullOrEmpty(path))
            {
                tmpDir = SSCommonFolder.DataFolder;
            }
            else
            {
                tmpDir = path;
                // フルパスでない場合にはフルパスにする
                if (tmpDir.Length > 2 && SSStringUtils.SubString(tmpDir, 1, 1) != ":")
                {
                    if (tmpDir[0] != '\\')
                    {
                        tmpDir = SSDrive.GetBootDrive() + ":\\" + tmpDir;
                    }
                    else
                    {
                        tmpDir = SSDrive.GetBootDrive() + ":" + tmpDir;
                    }
                }

                // 最後の文字が\なら取る
                if (SSStringUtils.SubString(tmpDir, tmpDir.Length - 1, 1) == "\\")
                {
                    // A three-character root such as "C:\" keeps its backslash, because "C:" alone
                    // would mean the current directory on that drive.
                    if (tmpDir.Length != 3)
                    {
                        tmpDir = SSStringUtils.SubString(tmpDir, 0, tmpDir.Length - 1);
                    }
                }
            }

            return tmpDir;
        }

        #region アラート
        /// <summary>
        /// ShowError
        /// </summary>
        /// <param name="isFloppy"></param>
        private void ShowError(bool isFloppy)
        {
            // The instance dialogs are owned by _parent, and their static twins below take an
            // explicit owner so that GetKanyoCodeList can use them without an instance.
            using (var frmMessageBox = new ACMessageDialog())
            {
                frmMessageBox.Title = "エラー";
                frmMessageBox.IconType = ACMessageDialogIcon.Error;
                frmMessageBox.Buttons = ACMessageDialogButtons.OK;
                frmMessageBox.Text = isFloppy ? "ＦＤが違います。" : "関与先情報が正しくありません。";
                frmMessageBox.ShowDialog(this._parent);
            }
        }

        /// <summary>
        /// ShowError
        /// </summary>
        /// <param name="isFloppy"></param>
        private static void ShowError(bool isFloppy, IWin32Window owner)
        {
            using (var frmMessageBox = new ACMessageDialog())
            {
                frmMessageBox.Title = "エラー";
                frmMessageBox.IconType = ACMessageDialogIcon.Error;
                frmMessageBox.Buttons = ACMessageDialogButtons.OK;
                frmMessageBox.Text = isFloppy ? "ＦＤが違います。" : "関与先情報が正しくありません。";
                frmMessageBox.ShowDialog(owner);
            }
        }

        /// <summary>
        /// ShowWarning
        /// </summary>
        /// <param name="message"></param>
        private void ShowWarning(string message)
        {
            using (ACMessageDialog frmMessageBox = new ACMessageDialog())
            {
                frmMessageBox.Title = "警告";
                frmMessageBox.IconType = ACMessageDialogIcon.Warning;
                frmMessageBox.Buttons = ACMessageDialogButtons.OK;
                frmMessageBox.Text = message;
                frmMessageBox.ShowDialog(this._parent);
            }
        }

        /// <summary>
        /// ShowConfirm
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private ACMessageDialogResult ShowConfirm(string message)
        {
            // Offers Retry and Cancel. Callers treat only Retry as "try again" and stop on any
            // other result.
            using (ACMessageDialog frmMessageBox = new ACMessageDialog())
            {
                frmMessageBox.Title = "確認";
                frmMessageBox.IconType = ACMessageDialogIcon.Question;
                frmMessageBox.Buttons = ACMessageDialogButtons.Retry | ACMessageDialogButtons.Cancel;
                frmMessageBox.Text = message;
                return frmMessageBox.ShowDialog(this._parent);
            }
        }

        /// <summary>
        /// ShowConfirm
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static ACMessageDialogResult ShowConfirm(string message, IWin32Window owner)
        {
            using (var frmMessageBox = new ACMessageDialog())
            {
                frmMessageBox.Title = "確認";
                frmMessageBox.IconType = ACMessageDialogIcon.Question;
                frmMessageBox.Buttons = ACMessageDialogButtons.Retry | ACMessageDialogButtons.Cancel;
                frmMessageBox.Text = message;
                return frmMessageBox.ShowDialog(owner);
            }
        }

        /// <summary>
        /// ShowRetryWarning
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private ACMessageDialogResult ShowRetryWarning(string message)
        {
            // Callers stop only on Cancel, so any other result counts as a retry.
            using (var frmMessageBox = new ACMessageDialog())
            {
                frmMessageBox.Title = "警告";
                frmMessageBox.IconType = ACMessageDialogIcon.Warning;
                frmMessageBox.Buttons = ACMessageDialogButtons.Retry | ACMessageDialogButtons.Cancel;
                frmMessageBox.Text = message;
                return frmMessageBox.ShowDialog(this._parent);
            }
        }

        /// <summary>
        /// ShowRetryWarning
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static ACMessageDialogResult ShowRetryWarning(string message, IWin32Window owner)
        {
            using (ACMessageDialog frmMessageBox = new ACMessageDialog())
            {
                frmMessageBox.Title = "警告";
                frmMessageBox.IconType = ACMessageDialogIcon.Warning;
                frmMessageBox.Buttons = ACMessageDialogButtons.Retry | ACMessageDialogButtons.Cancel;
                frmMessageBox.Text = message;
                return frmMessageBox.ShowDialog(owner);
            }
        }
        #endregion

        /// <summary>
        /// Null until Execute runs. Dialogs shown before that get a null owner.
        /// </summary>
        private Control _parent;


        #region Component Designer generated code

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// ACSelEntryKanyo
        /// </summary>
        public ACSelEntryKanyo()
        {
            // Used when the component is created in code without a container.
            InitializeComponent();
        }

        /// <summary>
        /// ACSelEntryKanyo
        /// </summary>
        /// <param name="container"></param>
        public ACSelEntryKanyo(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows フォーム デザイナ サポートに必要です。
            ///
            container.Add(this);
            // The container disposes this component along with its other members.
            InitializeComponent();
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only when called from Dispose(). During
            // finalization other managed objects are left alone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// 関与先情報関連の処理完了イベントのイベント データを提供します。
    /// </summary>
    public class CompleteSelEntryKanyoEventArgs : EventArgs
    {
        /// <summary>
        /// 処理した関与先情報
        /// </summary>
        public ACClientInf ClientInf
        {
            get;
            // Setters are internal, so subscribers outside this assembly can read the result but
            // not change it.
            internal set;
        }

        /// <summary>
        /// エラー情報
        /// </summary>
        public Exception Error
        {
            get;
            // Holds an exception caught on the reader, worker or selection path. When it is set,
            // ClientInf is normally left null.
            internal set;
        }

        /// <summary>
        /// 取消された場合にTrue
        /// </summary>
        [DefaultValue(false)]
        public bool IsCanceled
        {
            // DefaultValue affects only designers and serialization. The property starts false
            // because it is a bool auto-property.
            get;
            internal set;
        }
    }   
}
