/*
 * Shows an information dialog with an OK button through ACMessageDialog, blocking until it closes;
 * one overload takes a caption and the other uses a fixed one.
 */
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;

namespace RecoveryMTData
{
  /// <summary>
  /// カスタムメッセージボックス
  /// </summary>
  public class CustomMessageBox
  {
    /// <summary>
    /// カスタムメッセージ出力
    /// </summary>
    /// <param name="message">メッセージ</param>
    public static void ShowMessage(System.Windows.Forms.IWin32Window owner, string message, string caption)
    {
      // The using block disposes the dialog once ShowDialog returns, so each call builds and frees
      // its own instance.
      using (ACMessageDialog dialog = new ACMessageDialog())
      {
        dialog.Text = message;
        dialog.IconType = ACMessageDialogIcon.Information;
        dialog.Title = caption;
        dialog.Buttons = ACMessageDialogButtons.OK;
        dialog.DefaultButton = ACMessageDialogButtons.OK;
        dialog.ControlBox = false;
        // ShowDialog with the owner makes the dialog modal to that window, so the caller resumes
        // only after OK is pressed.
        dialog.ShowDialog(owner);
      }
    }

    /// <summary>
    /// カスタムメッセージ出力
    /// </summary>
    /// <param name="message">メッセージ</param>
    public static void ShowMessage(System.Windows.Forms.IWin32Window owner, string message)
    {
      using (ACMessageDialog dialog = new ACMessageDialog())
      {
        dialog.Text = message;
        dialog.IconType = ACMessageDialogIcon.Information;
        // Without a caption argument the title is always the fixed string "情報"; the remaining
        // settings match the other overload.
        dialog.Title = "情報";
        dialog.Buttons = ACMessageDialogButtons.OK;
        dialog.DefaultButton = ACMessageDialogButtons.OK;
        dialog.ControlBox = false;
        dialog.ShowDialog(owner);
      }
    }
  }
}
