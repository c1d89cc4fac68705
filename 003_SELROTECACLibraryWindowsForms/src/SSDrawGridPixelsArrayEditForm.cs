/*
 * Edits an int array as text, one value per line, in a modal dialog. EditValue is the entry point:
 * it builds the form around the current values and replaces the caller's array only after the OK
 * handler has parsed every line. Cancel leaves the reference as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// SSDrawGrid の行の高さ・列の幅（ピクセル数の配列）を1行に1値で編集するフォームです。
	/// </summary>
	internal class SSDrawGridPixelsArrayEditForm : Form
	{
		private TextBox textBoxValues = new TextBox();
		private Button buttonOK = new Button();
		private Button buttonCancel = new Button();
		private int[] _values;

		private SSDrawGridPixelsArrayEditForm(int[] values)
		{
			this.Text = "ピクセル数の編集";
			this.ClientSize = new Size(200, 240);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;

			textBoxValues.Multiline = true;
			textBoxValues.ScrollBars = ScrollBars.Vertical;
			textBoxValues.SetBounds(8, 8, 184, 190);
			string[] lines = new string[values == null ? 0 : values.Length];
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = values[i].ToString();
			}
			textBoxValues.Lines = lines;

			buttonOK.Text = "OK";
			buttonOK.SetBounds(36, 206, 75, 25);
			buttonOK.Click += new EventHandler(this.buttonOK_Click);

			buttonCancel.Text = "キャンセル";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(117, 206, 75, 25);

			this.Controls.AddRange(new Control[] { textBoxValues, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
		}

		/// <summary>配列を編集させます。</summary>
		/// <param name="values">編集する配列。OKの場合は編集後の配列が返ります。</param>
		/// <returns>true:OKで閉じた</returns>
		public static bool EditValue(ref int[] values)
		{
			// The form is disposed when the using block ends, after _values has been copied into
			// the ref parameter.
			using (SSDrawGridPixelsArrayEditForm f = new SSDrawGridPixelsArrayEditForm(values))
			{
				if (f.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				values = f._values;
				return true;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			foreach (string line in textBoxValues.Lines)
			{
				// Lines are trimmed and blank ones skipped, so "20", "", " 30 " gives {20, 30},
				// and an empty box gives an empty array, not null.
				if (line.Trim().Length == 0)
				{
					continue;
				}
				int v;
				if (!int.TryParse(line.Trim(), out v))
				{
					// Any line that is not an int keeps the dialog open and discards the whole
					// edit.
					MessageBox.Show(this, "数値を入力してください。\n" + line, this.Text);
					return;
				}
				list.Add(v);
			}
			_values = list.ToArray();
			this.DialogResult = DialogResult.OK;
		}
	}
}
