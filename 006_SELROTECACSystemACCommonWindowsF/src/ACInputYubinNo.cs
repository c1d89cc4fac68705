/*
 * Overrides the three confirmation prompts of the postal-code input box so that each appears as an
 * ACMessageDialog question titled 確認. Each override then maps the ACMessageDialogResult back to a
 * WinForms DialogResult for the caller.
 */
using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// TextBoxに郵便番号用入力制限を設定したコントロール
	/// </summary>
	public class ACInputYubinNo : SSInputYubinNo
	{
        /// <summary>
        /// Offers Yes and No; Yes maps to Yes, and any other result, including closing the box,
        /// maps to No.
        /// </summary>
        protected override DialogResult ShowWarningDialog(string message)
        {
            ACMessageDialogResult dialogResult = new ACMessageDialog()
            {
                Title = "確認",
                Text = message, 
                IconType = ACMessageDialogIcon.Question,
                Buttons = ACMessageDialogButtons.Yes | ACMessageDialogButtons.No
            }.ShowDialog();

            return dialogResult == ACMessageDialogResult.Yes ?
                DialogResult.Yes : DialogResult.No;
        }

        /// <summary>
        /// Offers Yes, No and ReInput; Yes and No map directly, and ReInput or any other result
        /// maps to Retry.
        /// </summary>
        protected override DialogResult ShowChangeConfirmaDialog(string message)
        {
            ACMessageDialogResult dialogResult = new ACMessageDialog()
            {
                Title = "確認",
                Text = message,
                IconType = ACMessageDialogIcon.Question,
                Buttons = ACMessageDialogButtons.Yes |
                    ACMessageDialogButtons.No | ACMessageDialogButtons.ReInput
            }.ShowDialog();

            if (dialogResult == ACMessageDialogResult.Yes)
            {
                return DialogResult.Yes;
            }

            if (dialogResult == ACMessageDialogResult.No)
            {
                return DialogResult.No;
            }

            return DialogResult.Retry;
        }

        /// <summary>
        /// There is no No button here, so anything other than Yes maps to Retry.
        /// </summary>
        protected override DialogResult ShowReverseChangeConfirmaDialog(string message)
        {
            ACMessageDialogResult dialogResult = new ACMessageDialog()
            {
                Title = "確認",
                Text = message,
                IconType = ACMessageDialogIcon.Question,
                Buttons = ACMessageDialogButtons.Yes | ACMessageDialogButtons.ReInput
            }.ShowDialog();

            return dialogResult == ACMessageDialogResult.Yes ?
                DialogResult.Yes : DialogResult.Retry;
        }
	}
}
