/*
 * Lets the user edit a list of merged-cell rectangles as text, one "X,Y,Width,Height" per line.
 * Execute writes the given list into the box and shows the dialog modally. The OK handler parses
 * every line and stores the new list and closes only when all lines parse. Return then hands back
 * that list, which stays empty unless OK succeeded.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// SSDrawGrid の結合セル範囲（矩形の一覧）を1行に1矩形「X,Y,Width,Height」で編集するフォームです。
	/// </summary>
	internal class SSDrawGridConcatListEditForm : Form
	{
		private TextBox textBoxList = new TextBox();
		private Button buttonOK = new Button();
		private Button buttonCancel = new Button();
		private ArrayList _result = new ArrayList();

		/// <summary>SSDrawGridConcatListEditForm クラスの新しいインスタンスを初期化します。</summary>
		public SSDrawGridConcatListEditForm()
		{
			this.Text = "結合セルの編集";
			this.ClientSize = new Size(300, 240);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;

			textBoxList.Multiline = true;
			textBoxList.ScrollBars = ScrollBars.Vertical;
			textBoxList.SetBounds(8, 8, 284, 190);

			buttonOK.Text = "OK";
			buttonOK.SetBounds(136, 206, 75, 25);
			buttonOK.Click += new EventHandler(this.buttonOK_Click);

			buttonCancel.Text = "キャンセル";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(217, 206, 75, 25);

			this.Controls.AddRange(new Control[] { textBoxList, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
		}

		/// <summary>一覧を表示して編集させます。</summary>
		/// <param name="list">編集する結合セル範囲</param>
		/// <returns>ダイアログの結果</returns>
		public DialogResult Execute(SSDrawGrid.SSDrawGridConcatList list)
		{
			// A null list opens an empty editor; every item must be a Rectangle or the cast below
			// throws.
			string[] lines = new string[list == null ? 0 : list.Count];
			for (int i = 0; i < lines.Length; i++)
			{
				Rectangle r = (Rectangle)list[i];
				lines[i] = string.Format("{0},{1},{2},{3}", r.X, r.Y, r.Width, r.Height);
			}
			textBoxList.Lines = lines;
			return this.ShowDialog();
		}

		/// <summary>編集後の矩形の一覧を返します。</summary>
		public ICollection Return()
		{
			return _result;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			ArrayList result = new ArrayList();
			foreach (string line in textBoxList.Lines)
			{
				// Blank lines are skipped, so an empty box yields an empty list; int.TryParse's
				// default style allows spaces around each number, so "1, 2, 3, 4" parses.
				if (line.Trim().Length == 0)
				{
					continue;
				}
				string[] v = line.Split(',');
				int x, y, w, h;
				if (v.Length != 4 || !int.TryParse(v[0], out x) || !int.TryParse(v[1], out y) || !int.TryParse(v[2], out w) || !int.TryParse(v[3], out h))
				{
					// One bad line rejects the whole edit and keeps the dialog open with _result
					// unchanged.
					MessageBox.Show(this, "「X,Y,Width,Height」の形式で入力してください。\n" + line, this.Text);
					return;
				}
				result.Add(new Rectangle(x, y, w, h));
			}
			_result = result;
			this.DialogResult = DialogResult.OK;
		}
	}
}
