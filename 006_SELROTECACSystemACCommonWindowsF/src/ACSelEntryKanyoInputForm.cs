/*
 * Shows a modal dialog in which the user picks a client (関与先) code, either by typing it or by
 * choosing it from a list form, and sees the matching trade name. The list passed to the
 * constructor backs every lookup, all done through GetSelectedClientInf by exact string match.
 * Validating rejects typed codes not in that list, and Validated then fills in the name. Execute
 * shows the dialog and, on OK, turns the typed number into SelectedKanyoCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACSystem.ACCommon.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// 入力手続起動画面, 関与先チェックシートにて使用する関与先（会社）選択用のフォームです。
	/// </summary>
	internal partial class ACSelEntryKanyoInputForm : SSFormBaseDialog
	{
		#region プロパティ
		/// <summary>
		/// 選択した会社情報の「関与先コード」
		/// </summary>
		public string SelectedKanyoCode { get; private set; }
		#endregion


		#region メンバ変数
		/// <summary>
		/// 関与先情報
		/// </summary>
		List<ACClientInf> _kanyoList;

		/// <summary>
		/// オーナーウィンドウ情報
		/// </summary>
		IWin32Window _owner;
		#endregion


		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ACSelEntryKanyoInputForm(List<ACClientInf> kanyoList)
		{
			InitializeComponent();
			_kanyoList = kanyoList;
			return;
		}
		#endregion


		#region フォームイベント
		/// <summary>
		/// フォームのロードイベント
		/// </summary>
		private void ACClientInfSelForm_Load(object sender, EventArgs e)
		{
			// 商号表示用のテキストボックスを、使用不可に
			kanyoNameTextBox.DisplayOnly = true;
			return;
		}
		#endregion


		#region publicメソッド
		/// <summary>
		/// このフォームを実行します。フォームからは、DialogResult.OKもしくはDialogResult.Cancelが返却されます。
		/// </summary>
		public DialogResult Execute(IWin32Window owner)
		{
			_owner = owner;
			if (this.ShowDialog(_owner) != DialogResult.OK)
			{
				return DialogResult.Cancel;
			}

			// The code is rebuilt from the box's integer using the format string from ACCmnCD.
			this.SelectedKanyoCode = kanyoCodeTextBox.IntValue().ToString(ACCmnCD.GetSeisuuFormat());
			return DialogResult.OK;
		}
		#endregion


		#region ボタンクリックイベント
		/// <summary>
		/// 「関与先選択」ボタンイベント
		/// </summary>
		private void showListButton_Click(object sender, EventArgs e)
		{
			using (ACSelEntryKanyoSelForm kanyoForm = new ACSelEntryKanyoSelForm(_kanyoList))
			{
				// A null or empty result means nothing was chosen, so the current input is left as
				// it is.
				string selectedKanyoCode = kanyoForm.Execute(_owner);
				if (string.IsNullOrEmpty(selectedKanyoCode))
				{
					return;
				}

				ACClientInf kanyoInf = this.GetSelectedClientInf(selectedKanyoCode);
				// int.Parse drops leading zeros, so a chosen code of "007" puts 7 in the box.
				kanyoCodeTextBox.DataInt = int.Parse(kanyoInf.KanyoCode);
				kanyoNameTextBox.Text = kanyoInf.KanyoName;
			}
			return;
		}

		/// <summary>
		/// 決定ボタンクリックイベント
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Validating has already rejected codes that are not in the list, so only an empty box
			// is left to catch here.
			if (string.IsNullOrEmpty(kanyoCodeTextBox.Text))
			{
				// 指定した関与先コードが無効な場合、警告を表示し、入力へフォーカスを設定
				using (ACMessageDialog messageForm = new ACMessageDialog())
				{
					messageForm.IconType = ACMessageDialogIcon.Warning;
					messageForm.Text = "指定した関与先情報は存在しません。";
					messageForm.ShowDialog(this);
					kanyoCodeTextBox.Focus();
				}
			}
			else
			{
				// 入力チェックOKの場合、ダイアログを閉じる
				this.DialogResult = DialogResult.OK;
			}

			return;
		}
		#endregion


		#region コントロールイベント
		/// <summary>
		/// 関与先コードテキストボックスのイベント
		/// </summary>
		private void kanyoCodeTextBox_Validating(object sender, CancelEventArgs e)
		{
			if (string.IsNullOrEmpty(kanyoCodeTextBox.Text))
			{
				return;
			}

			// The number is padded to three digits so that it can equal a stored code string; a
			// typed 7 becomes "007".
			string selectedKanyoCode = kanyoCodeTextBox.IntValue().ToString("000");
			ACClientInf kanyoInf = this.GetSelectedClientInf(selectedKanyoCode);

			if (kanyoInf != null)
			{
				return;
			}

			// Clearing the box means the next attempt to leave it sees empty text and passes,
			// while e.Cancel keeps focus here for now.
			kanyoCodeTextBox.Clear();
			kanyoNameTextBox.Clear();
			e.Cancel = true;
			return;
		}

		/// <summary>
		/// 関与先コードテキストボックスのイベント
		/// </summary>
		private void kanyoCodeTextBox_Validated(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(kanyoCodeTextBox.Text))
			{
				kanyoNameTextBox.Text = string.Empty;
				return;
			}

			ACClientInf kanyoInf = this.GetSelectedClientInf(kanyoCodeTextBox.IntValue().ToString("000"));
			kanyoNameTextBox.Text = kanyoInf.KanyoName;
		}

		/// <summary>
		/// 関与先コードテキストボックスのイベント
		/// </summary>
		private void kanyoCodeTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Moving focus to OK makes the code box validate before the user confirms.
				this.okButton.Focus();
			}
			return;
		}
		#endregion


		#region privateメソッド
		/// <summary>
		/// 指定した会社情報を取得して返します。
		/// </summary>
		/// <param name="kanyoCode">関与先コード</param>
		/// <returns>会社情報（該当データが無い場合は、nullを返します）</returns>
		private ACClientInf GetSelectedClientInf(string kanyoCode)
		{
			// Returns the first entry whose code string matches exactly, or null when none does.
			return _kanyoList.Find(clientInf => (clientInf.KanyoCode == kanyoCode));
		}
		#endregion
	}
}
