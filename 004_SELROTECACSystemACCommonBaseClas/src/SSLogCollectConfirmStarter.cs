using System;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    /// <summary>
    /// ログ収集開始時の確認ダイアログ(<see cref="SSLogCollectConfirmDialog"/>)を表示する
    /// </summary>
    /// <remarks>
    /// 操作ログの収集中で確認ダイアログが未表示の場合、最初に読み込まれる画面の前に一度だけ表示し、
    /// 入力された処理目的・担当者・備考を操作ログへ出力する。
    /// ダイアログはトレイアイコンのために終了まで保持し、アプリケーション終了時に破棄する。
    /// </remarks>
    internal static class SSLogCollectConfirmStarter
    {
        /// <summary>
        /// 操作ログのイベント名
        /// </summary>
        internal const string EventName = "LogCollectStart";

        /// <summary>
        /// 表示した確認ダイアログ
        /// </summary>
        private static SSLogCollectConfirmDialog _dialog;

        /// <summary>
        /// 必要であれば確認ダイアログを表示する
        /// </summary>
        internal static void ShowIfNeeded()
        {
            if (!InternalLogCollector.IsLogCollecting
                || InternalLogCollector.IsConfirmDialogShown
                || _dialog != null)
            {
                return;
            }

            _dialog = new SSLogCollectConfirmDialog();

            // ダイアログは閉じても隠れるだけのため、アプリケーションの終了(Application.Exit等)は妨げない
            _dialog.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                if (e.CloseReason != CloseReason.UserClosing)
                {
                    e.Cancel = false;
                }
            };
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            _dialog.ShowDialog();

            string remarks = string.Format("処理目的:{0} 担当者:{1} 備考:{2}", _dialog.Purpose, _dialog.Operator, _dialog.Remarks);
            InternalLogCollector.OutputOperationLog(EventName, _dialog.Name, _dialog.Text, _dialog.GetType().Name, _dialog.Name, remarks);
        }

        /// <summary>
        /// アプリケーション終了時に、トレイアイコンを消去し確認ダイアログを破棄する
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            Application.ApplicationExit -= new EventHandler(Application_ApplicationExit);

            if (_dialog != null)
            {
                _dialog.EraseTrayIcon();
                _dialog.Dispose();
            }
        }
    }
}
