/*
 * Lets the user choose what an icon will launch and returns the chosen path in FilePath. On
 * construction, CheckApplications asks the shell which program opens .xls, .doc and .jtd files. It
 * enables each of those radio buttons only when a program is found, and keeps that program's path
 * in the button's Tag. OK then either opens a file or folder picker or takes the stored program
 * path, and sets DialogResult to OK only once it has a path. Cancel closes the dialog through the
 * form's CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// アイコンメニューの種類選択ダイアログ
    /// </summary>
    internal  class ACIconMenuSelectTypeDialog : SSFormBaseDialog
    {
        private System.ComponentModel.IContainer components;

        private ACGroupBox acGroupBox1;
        private ACRadioButton taroRadioButton;
        private ACRadioButton wordRadioButton;
        private ACRadioButton excelRadioButton;
        private ACRadioButton fileRadioButton;
        private ACRadioButton folderRadioButton;
        private ACRadioButton programRadioButton;
        private ACLabel acLabel1;
        private ACMessageBar acMessageBar1;
        private ACButton okButton;
        private ACButton cancelButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

        public ACIconMenuSelectTypeDialog()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it reads and changes the radio buttons
            // created there.
            CheckApplications();
        }

        /// <summary>
        /// ファイルパス
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// アプリケーションの存在チェック
        /// </summary>
        private void CheckApplications()
        {
            // Excel、Word、一太郎の存在チェック
            var dummyFiles = new[]
            {
                new {RadioButton = excelRadioButton, FileName = "dummy.xls"},
                new {RadioButton = wordRadioButton, FileName = "dummy.doc"},
                new {RadioButton = taroRadioButton, FileName = "dummy.jtd"}
            };

            // Each entry pairs a radio button with a throwaway file name whose extension is the
            // one looked up.
            Array.ForEach(dummyFiles, dummyFile =>
            {
                string tempFilePath = System.IO.Path.Combine(
                    System.IO.Path.GetTempPath(), dummyFile.FileName);

                // FindExecutable looks up the association of an existing file, so an empty file is
                // created first. It is closed at once so that the handle is not held and the later
                // delete can succeed.
                System.IO.File.Create(tempFilePath).Close();

                try
                {
                    System.Text.StringBuilder appsPath = new System.Text.StringBuilder(255);

                    // A return value above 32 means success, and appsPath then holds the
                    // associated program's path, read back with a capacity of 255 characters.
                    if (UnsafeNativeMethods.FindExecutable(tempFilePath, null, appsPath) > 32)
                    {
                        dummyFile.RadioButton.Enabled = true;
                        dummyFile.RadioButton.Tag = appsPath.ToString();
                    }
                    else
                    {
                        // A disabled button cannot be checked, which keeps OK from reading an
                        // unset Tag for that application.
                        dummyFile.RadioButton.Enabled = false;
                    }
                }
                finally
                {
                    // The temp file is removed even if the lookup throws.
                    System.IO.File.Delete(tempFilePath);
                }
            });
        }

        /// <summary>
        /// 「OK」ボタンクリック
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Program and File share openFileDialog, and resetting FileName keeps an earlier
            // choice from being preselected.
            if (programRadioButton.Checked) // プログラム
            {
                openFileDialog.FileName = string.Empty;

                // If the picker is cancelled, DialogResult stays unset, so this dialog stays open
                // for another choice.
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // 選択されたファイルを保持する
                    this.FilePath = openFileDialog.FileName;

                    this.DialogResult = DialogResult.OK;
                }
            }
            else if (folderRadioButton.Checked) // フォルダー
            {
                // Clearing SelectedPath starts the browser at its root, My Computer, instead of
                // the last folder chosen.
                folderBrowserDialog.SelectedPath = string.Empty;

                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // 選択されたフォルダーを保持する
                    this.FilePath = folderBrowserDialog.SelectedPath;

                    this.DialogResult = DialogResult.OK;
                }
            }
            else if (fileRadioButton.Checked) // ファイル
            {
                openFileDialog.FileName = string.Empty;

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // 選択されたファイルを保持する
                    this.FilePath = openFileDialog.FileName;

                    this.DialogResult = DialogResult.OK;
                }
            }
            else if (excelRadioButton.Checked) // エクセル
            {
                // エクセルがインストールされている場合

                // 選択されたファイルを保持する
                this.FilePath = excelRadioButton.Tag.ToString();

                this.DialogResult = DialogResult.OK;
            }
            else if (wordRadioButton.Checked) // ワード
            {
                // ワードがインストールされている場合

                // 選択されたファイルを保持する
                this.FilePath = wordRadioButton.Tag.ToString();

                this.DialogResult = DialogResult.OK;                
            }
            else // 一太郎
            {
                // 一太郎がインストールされている場合

                // 選択されたファイルを保持する
                this.FilePath = taroRadioButton.Tag.ToString();

                // The final branch covers the remaining choice by elimination. Setting
                // DialogResult closes the modal dialog, and for the three application choices
                // FilePath is the program path found by CheckApplications, not a document.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 使用されているリソースに対するクリーンアップを実行します。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
               components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.acGroupBox1 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACGroupBox();
            this.taroRadioButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACRadioButton();
            this.wordRadioButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACRadioButton();
            this.excelRadioButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACRadioButton();
            this.fileRadioButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACRadioButton();
            this.folderRadioButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACRadioButton();
            this.programRadioButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACRadioButton();
            this.acLabel1 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.acMessageBar1 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACMessageBar();
            this.okButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.cancelButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.acGroupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // acGroupBox1
            //
            this.acGroupBox1.Controls.Add(this.taroRadioButton);
            this.acGroupBox1.Controls.Add(this.wordRadioButton);
            this.acGroupBox1.Controls.Add(this.excelRadioButton);
            this.acGroupBox1.Controls.Add(this.fileRadioButton);
            this.acGroupBox1.Controls.Add(this.folderRadioButton);
            this.acGroupBox1.Controls.Add(this.programRadioButton);
            this.acGroupBox1.Controls.Add(this.acLabel1);
            this.acGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.acGroupBox1.Name = "acGroupBox1";
            this.acGroupBox1.Size = new System.Drawing.Size(380, 191);
            this.acGroupBox1.TabIndex = 0;
            this.acGroupBox1.TabStop = false;
            //
            // taroRadioButton
            //
            this.taroRadioButton.AutoSize = true;
            this.taroRadioButton.Location = new System.Drawing.Point(18, 156);
            this.taroRadioButton.Name = "taroRadioButton";
            this.taroRadioButton.Size = new System.Drawing.Size(74, 20);
            this.taroRadioButton.TabIndex = 6;
            this.taroRadioButton.Text = "一太郎";
            this.taroRadioButton.UseVisualStyleBackColor = true;
            //
            // wordRadioButton
            //
            this.wordRadioButton.AutoSize = true;
            this.wordRadioButton.Location = new System.Drawing.Point(18, 130);
            this.wordRadioButton.Name = "wordRadioButton";
            this.wordRadioButton.Size = new System.Drawing.Size(74, 20);
            this.wordRadioButton.TabIndex = 5;
            this.wordRadioButton.Text = "ワード";
            this.wordRadioButton.UseVisualStyleBackColor = true;
            //
            // excelRadioButton
            //
            this.excelRadioButton.AutoSize = true;
            this.excelRadioButton.Location = new System.Drawing.Point(18, 104);
            this.excelRadioButton.Name = "excelRadioButton";
            this.excelRadioButton.Size = new System.Drawing.Size(90, 20);
            this.excelRadioButton.TabIndex = 4;
            this.excelRadioButton.Text = "エクセル";
            this.excelRadioButton.UseVisualStyleBackColor = true;
            //
            // fileRadioButton
            //
            this.fileRadioButton.AutoSize = true;
            this.fileRadioButton.Location = new System.Drawing.Point(18, 78);
            this.fileRadioButton.Name = "fileRadioButton";
            this.fileRadioButton.Size = new System.Drawing.Size(298, 20);
            this.fileRadioButton.TabIndex = 3;
            this.fileRadioButton.Text = "ファイル（一太郎の文書ファイル等）";
            this.fileRadioButton.UseVisualStyleBackColor = true;
            //
            // folderRadioButton
            //
            this.folderRadioButton.AutoSize = true;
            this.folderRadioButton.Location = new System.Drawing.Point(18, 52);
            this.folderRadioButton.Name = "folderRadioButton";
            this.folderRadioButton.Size = new System.Drawing.Size(346, 20);
            this.folderRadioButton.TabIndex = 2;
            this.folderRadioButton.Text = "フォルダー（特定のフォルダーへジャンプ）";
            this.folderRadioButton.UseVisualStyleBackColor = true;
            //
            // programRadioButton
            //
            this.programRadioButton.AutoSize = true;
            this.programRadioButton.Checked = true;
            this.programRadioButton.Location = new System.Drawing.Point(18, 26);
            this.programRadioButton.Name = "programRadioButton";
            this.programRadioButton.Size = new System.Drawing.Size(106, 20);
            this.programRadioButton.TabIndex = 1;
            this.programRadioButton.TabStop = true;
            this.programRadioButton.Text = "プログラム";
            this.programRadioButton.UseVisualStyleBackColor = true;
            //
            // acLabel1
            //
            this.acLabel1.AutoSize = true;
            this.acLabel1.Location = new System.Drawing.Point(6, 0);
            this.acLabel1.Name = "acLabel1";
            this.acLabel1.Size = new System.Drawing.Size(187, 19);
            this.acLabel1.TabIndex = 0;
            this.acLabel1.Text = "登録するアイコンの種類";
            //
            // acMessageBar1
            //
            this.acMessageBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.acMessageBar1.ImageType = SELROTEC.ACLibrary.Windows.Forms.SSMessageBarImageType.Information;
            this.acMessageBar1.Location = new System.Drawing.Point(0, 240);
            this.acMessageBar1.Name = "acMessageBar1";
            this.acMessageBar1.Size = new System.Drawing.Size(404, 25);
            this.acMessageBar1.TabIndex = 1;
            this.acMessageBar1.Text = "登録するアイコンの種類を選択してください。";
            //
            // okButton
            //
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.okButton.Location = new System.Drawing.Point(208, 209);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(89, 25);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "ＯＫ";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cancelButton.Location = new System.Drawing.Point(303, 209);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(89, 25);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "ｷｬﾝｾﾙ";
            this.cancelButton.UseVisualStyleBackColor = true;
            //
            // openFileDialog
            //
            this.openFileDialog.AddExtension = false;
            this.openFileDialog.DereferenceLinks = false;
            this.openFileDialog.Filter = "すべてのファイル(*.*)|*.*";
            this.openFileDialog.Title = "ファイルを開く";
            //
            // folderBrowserDialog
            //
            this.folderBrowserDialog.Description = "フォルダの選択";
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog.ShowNewFolderButton = false;
            //
            // ACIconMenuSelectTypeDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(404, 265);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.acMessageBar1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ACIconMenuSelectTypeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "処理の選択";
            this.acGroupBox1.ResumeLayout(false);
            this.acGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
