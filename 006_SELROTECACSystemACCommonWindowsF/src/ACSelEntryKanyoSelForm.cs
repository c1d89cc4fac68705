/*
 * Modal dialog that lists code and name from a prepared list of ACClientInf records. Execute shows
 * it and returns the code of the chosen row; OK, Enter or a double-click on a row close it with
 * OK, while Cancel or Esc close it with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACSystem.ACCommon.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// 関与先情報の一覧から関与先（会社）を選択するフォームです。
	/// </summary>
	internal class ACSelEntryKanyoSelForm : SSFormBaseDialog
	{
		#region コントロール
		private ACListView kanyoListView;
		private ACButton okButton;
		private ACButton cancelButton;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="kanyoList">一覧に表示する関与先情報</param>
		public ACSelEntryKanyoSelForm(List<ACClientInf> kanyoList)
		{
			InitializeComponent();
			foreach (ACClientInf clInf in kanyoList)
			{
				kanyoListView.Items.Add(new ListViewItem(new string[] { clInf.KanyoCode, clInf.KanyoName }));
			}
			// The first row is preselected and focused so that pressing OK at once returns it; an
			// empty list leaves nothing selected.
			if (kanyoListView.Items.Count > 0)
			{
				kanyoListView.Items[0].Selected = true;
				kanyoListView.Items[0].Focused = true;
			}
		}
		#endregion

		#region publicメソッド
		/// <summary>
		/// このフォームを実行します。
		/// </summary>
		/// <param name="owner">オーナーウィンドウ</param>
		/// <returns>選択した関与先コード。取消した場合は空文字列。</returns>
		public string Execute(IWin32Window owner)
		{
			// Every close other than OK returns an empty string, and so does OK with no row
			// selected.
			if (this.ShowDialog(owner) != DialogResult.OK || kanyoListView.SelectedItems.Count == 0)
			{
				return string.Empty;
			}
			// The Text of a ListViewItem is its first column, the customer code.
			return kanyoListView.SelectedItems[0].Text;
		}
		#endregion

		#region イベント
		/// <summary>
		/// 一覧のダブルクリックで選択を決定します。
		/// </summary>
		private void kanyoListView_DoubleClick(object sender, EventArgs e)
		{
			// A double-click with no row selected does nothing; setting DialogResult is what
			// closes the modal form.
			if (kanyoListView.SelectedItems.Count > 0)
			{
				this.DialogResult = DialogResult.OK;
			}
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// MultiSelect is off, so SelectedItems[0] in Execute is the only possible selection.
		/// </summary>
		private void InitializeComponent()
		{
			this.kanyoListView = new ACListView();
			this.okButton = new ACButton();
			this.cancelButton = new ACButton();
			this.SuspendLayout();
			// 
			// kanyoListView
			// 
			this.kanyoListView.Columns.Add("関与先コード", 110);
			this.kanyoListView.Columns.Add("商号", 370);
			this.kanyoListView.FullRowSelect = true;
			this.kanyoListView.HideSelection = false;
			this.kanyoListView.Location = new System.Drawing.Point(12, 12);
			this.kanyoListView.MultiSelect = false;
			this.kanyoListView.Name = "kanyoListView";
			this.kanyoListView.Size = new System.Drawing.Size(500, 260);
			this.kanyoListView.TabIndex = 0;
			this.kanyoListView.View = System.Windows.Forms.View.Details;
			this.kanyoListView.DoubleClick += new System.EventHandler(this.kanyoListView_DoubleClick);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(356, 284);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 25);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(437, 284);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 25);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "ｷｬﾝｾﾙ";
			// 
			// ACSelEntryKanyoSelForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(524, 321);
			this.Controls.Add(this.kanyoListView);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Name = "ACSelEntryKanyoSelForm";
			this.Text = "関与先選択";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
