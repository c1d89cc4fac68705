/*
 * Collects the purpose, operator and remarks before log collection and exposes them as read-only
 * properties, with Purpose joining the two purpose boxes. On load it fills in today's date in the
 * Japanese era calendar and the system name from InternalLogCollector, and marks the dialog as
 * shown there. A user close, including the OK button, is cancelled: the form is only hidden and a
 * tray balloon appears, so the properties stay readable afterwards. EraseTrayIcon hides the tray
 * icon, which the designer makes visible from construction.
 */
using System;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using System.Globalization;

namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    /// <summary>
    /// ログ収集 初期ダイアログ
    /// </summary>
    internal partial class SSLogCollectConfirmDialog : SSFormBaseDialog
    {
        #region プロパティ

        /// <summary>
        /// 処理目的の取得
        /// </summary>
        public string Purpose { get {return purposeTextBox1.Text + purposeTextBox2.Text; } }

        /// <summary>
        /// 担当者の取得
        /// </summary>
        public string Operator { get { return operatorTextBox.Text; } }

        /// <summary>
        /// 備考の取得
        /// </summary>
        public string Remarks { get { return remarksTextBox.Text; } }
        #endregion

        #region メソッド

        /// <summary>
        /// トレイアイコンを消去
        /// </summary>
        public void EraseTrayIcon()
        {
            notifyIcon.Visible = false;
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SSLogCollectConfirmDialog()
        {
            InitializeComponent();
            // KeyPreview lets the form's KeyDown handler see Enter before the focused control
            // does.
            this.KeyPreview = true;
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// フォームが表示されたとき
        /// </summary>
        private void SSLogCollectConfirmDialog_Load(object sender, EventArgs e)
        {
            CultureInfo culture = new CultureInfo("ja-JP", true);

            culture.DateTimeFormat.Calendar = new JapaneseCalendar(); //カレンダーを、和暦にする

            // "gg" gives the era name and "yy" the year within that era, because the culture's
            // calendar was switched to JapaneseCalendar on the line above.
            todayTextBox.Text = DateTime.Today.ToString("ggyy年M月d日", culture);
            systemNameTextBox.Text = InternalLogCollector.SystemName;

            //確認ダイアログは、表示されたことにする
            InternalLogCollector.IsConfirmDialogShown = true;

            this.Icon = Properties.Resources.SELROTECIcon;

        }

        /// <summary>
        /// フォームが閉じられる時は、Hideだけする。
        /// 閉じられた時は、トレイアイコンでバルーンを表示する。
        /// </summary>
        private void SSLogCollectConfirmDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only these two reasons let the close go ahead. Every other reason, including Close()
            // from the OK button, falls through and is cancelled.
            if (e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown)
            {
                return; //アプリ終了・シャットダウン時は閉じる
            }
            e.Cancel = true; //閉じられたくない

            //隠すだけ
            this.Hide();

            //アイコンの設定
            notifyIcon.Text = string.Format("ログ管理プログラム（{0}）", systemNameTextBox.Text);
            notifyIcon.BalloonTipTitle = "ログ管理プログラム";
            notifyIcon.BalloonTipText = string.Format("ログ管理プログラム（{0}）を開始しました。", systemNameTextBox.Text);
            notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
            // The designer sets no icon on notifyIcon, so it is assigned here before the balloon
            // is shown.
            notifyIcon.Icon = Properties.Resources.SELROTECIcon;

            //バルーンを表示
            notifyIcon.ShowBalloonTip(2000);

        }

        /// <summary>
        /// エンターキーが押された時は、次のコントロールへ移動する。
        /// </summary>
        private void SSLogCollectConfirmDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // リターンキーが押された状態で、備考欄に到達していない場合
            if (e.KeyCode == Keys.Return && ActiveControl != this.remarksTextBox)
            {
                // Moves focus forward in tab order and wraps at the end. The remarks box is
                // excluded, so Enter is not intercepted there.
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// 「解説」ボタン
        /// </summary>
        private void explanationButton_Click(object sender, EventArgs e)
        {
            // The using block disposes the explanation dialog once its modal ShowDialog returns.
            using (var dialog = new SSLogCollectExplanationDialog())
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// 「ＯＫ」ボタン
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which cancels it and hides the form instead.
            this.Close();
        }
        #endregion
    }
}
