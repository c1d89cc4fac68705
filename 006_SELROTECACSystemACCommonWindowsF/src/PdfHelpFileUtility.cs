/*
 * Opens a PDF with the program the system associates with its file type. If the shell reports
 * failure, it shows the user a warning dialog instead.
 */
using System;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// PDF形式のヘルプファイルを表示します。
    /// </summary>
    public static class PdfHelpFileUtility
    {
        /// <summary>
        /// ShellExecute が成功したときに返す値の下限です。これ以下はエラーです。
        /// </summary>
        private const int SHELLEXECUTE_ERROR_MAX = 32;

        /// <summary>
        /// 通常の大きさでウィンドウを表示します。
        /// </summary>
        private const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// PDFファイルを、コンピュータに関連付けられたPDFビューアで開きます。
        /// </summary>
        /// <param name="owner">表示するメッセージのオーナー</param>
        /// <param name="path">PDFファイルのパス</param>
        public static void ExecutePdfViewer(IWin32Window owner, string path)
        {
            // A null owner becomes a zero window handle, so ShellExecute runs without a parent
            // window.
            IntPtr result = UnsafeNativeMethods.ShellExecute(owner == null ? IntPtr.Zero : owner.Handle, "open", path, null, null, SW_SHOWNORMAL);
            // ShellExecute returns an integer inside a handle, and only values above 32 count as
            // success, so results from 0 through 32 fall through to the dialog. ToInt64 reads the
            // full value in 64-bit processes.
            if (result.ToInt64() > SHELLEXECUTE_ERROR_MAX)
            {
                return;
            }

            using (ACMessageDialog dialog = new ACMessageDialog())
            {
                dialog.Text = "ヘルプファイルを開けませんでした。PDFファイルを表示するソフトウェアがインストールされているかご確認ください。";
                dialog.IconType = ACMessageDialogIcon.Warning;
                dialog.Buttons = ACMessageDialogButtons.OK;
                dialog.ShowDialog(owner);
            }
        }
    }
}
