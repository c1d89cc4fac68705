/*
 * Shows a modal dialog where the user picks a folder, a file name and a format, then writes the
 * rows held in an ACExportFile as an Excel workbook, CSV or tab-separated text, and can open the
 * result in Excel. Execute shows the form, and the Shown handler fills the controls from the
 * ACExportFile. Only when saveButton_Click sets DialogResult to OK does Execute copy the chosen
 * values back. Before any export runs, the Validating handlers, AddExtension's extension rewriting
 * and CheckDirectory's write test all check the target path. Excel output uses late-bound COM
 * calls: the rows are written to a temporary CSV, opened in a hidden Excel instance and saved as a
 * workbook.
 */
using System.Windows.Forms;
using System;
using System.IO;
using System.Text;
using System.Reflection;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACSystem.ACCommon.Util;
using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Windows.Forms;


namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{/// <summary>
 /// 切り出し先を指定するためのＷｉｎｄｏｗｓフォームです。
 /// </summary>
    internal partial class ACExportFileForm : SSFormBaseDialog
    {
        /// <summary>
        /// Window passed to ShowDialog in Execute, so the dialog is modal to it.
        /// </summary>
        private IWin32Window _owner;
        /// <summary>
        /// Source of the initial settings and of the row data (CsvData). It also receives the
        /// user's choices, but only after an OK result.
        /// </summary>
        private ACExportFile _exportFile;
        /// <summary>
        /// Tracks the IME mode of the file-name box. It is re-applied to the box when the form is
        /// shown and copied into _exportFile.ImeMode on OK.
        /// </summary>
        private ImeMode _imeMode = ImeMode.On;

        /// <summary>
        /// Excel の ProgID
        /// </summary>
        private static readonly string _excelProgramID = "Excel.Application";

        /// <summary>
        /// Excel が見つからなかった場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgExcelNotFound = "Excelが見つかりません。";

        /// <summary>
        /// ディレクトリが見つからなかった場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgDirectoryNotFound = "フォルダ名が正しくありません。\r\n確認して、再入力してください。";

        /// <summary>
        /// ディレクトリとファイル名の長さが長すぎる場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgPathLengthTooLong = "「切り出し先」と「ファイル名」は半角218文字までです。\r\n「切り出し先」と「ファイル名」を再度設定してください。";

        /// <summary>
        /// 切り出し先が未定義の場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgSetTargetDir = "切り出し先を指定してください。";

        /// <summary>
        /// 切り出し名が未定義の場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgSetFileName = "ファイル名を指定してください。";

        /// <summary>
        /// Excelを起動する場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgExecuteExcel = "Ｅｘｃｅｌを起動しています...";

        /// <summary>
        /// ファイル切り出し中に表示するメッセージ
        /// </summary>
        private static readonly string _msgProceedingCutout = "処理中です...";

        /// <summary>
        /// 指定されたファイル名が使用できない場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgSaveErr = "指定された切り出し先にファイルを保存できませんでした。\r\n切り出し先を指定しなおしてください。";

        /// <summary>
        /// ファイルが使用中の場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgFileAlreadyOpened = "指定されたファイルは既に開かれています。\r\n別のファイル名を指定してください。";

        /// <summary>
        /// 書き込み権限がない場合に表示するメッセージ
        /// </summary>
        private static readonly string _msgAccessDenied = "指定されたフォルダまたはファイルへの書き込み権限がありません。\r\n出力先フォルダまたはファイルを変更してください。";

        /// <summary>
        /// Passed as the access-mode argument of the workbook SaveAs call in CreateExcelFile.
        /// </summary>
        private enum XlSaveAsAccessMode
        {
            xlNoChange = 1,
            xlShared = 2,
            xlExclusive = 3
        }

        /// <summary>
        /// Passed as the format argument of Workbooks.Open. ExcelOpen picks Comma, Tab or None from
        /// the export type, and CreateExcelFile always uses Comma for its temporary CSV.
        /// </summary>
        private enum XlDelimiterFormat
        {
            Tab = 1,
            Comma = 2,
            Space = 3,
            SemiColon = 4,
            None = 5,
            Other = 6,
        }

        /// <summary>
        /// Passed as the file-format argument of SaveAs in CreateExcelFile.
        /// </summary>
        private enum XlFileFormat
        {
            xlWorkbookNormal = -4143,
            xlOpenXMLWorkbook = 51,
            xlCSV = 6
        }

        /// <summary>
        /// Fills each optional parameter of the late-bound Open and SaveAs calls, so that Excel
        /// uses its own default for that position.
        /// </summary>
        private static readonly object missing = System.Reflection.Missing.Value;

        /// <summary>
        /// Only stores its arguments. The controls are not filled until the Shown event, so values
        /// set on exportFile before Execute is called are the ones that appear.
        /// </summary>
        public ACExportFileForm( IWin32Window owner, ACExportFile exportFile )
        {
            InitializeComponent();
            _owner = owner;
            _exportFile = exportFile;
        }

        /// <summary>
        /// Returns OK only when saveButton_Click has exported successfully and set DialogResult.
        /// The cancel button and closing the window both lead to the Cancel branch, which leaves
        /// _exportFile untouched.
        /// </summary>
        public DialogResult Execute()
        {
            if( ShowDialog( _owner ) == DialogResult.OK ) {
                _exportFile.FileName = fileNameTextBox.Text;
                _exportFile.OutputDir = outputDirTextBox.Text;
                // The combo index is cast straight to ACExportFileType, so the order of the combo
                // items must match the order of the enum values.
                _exportFile.FileType = (ACExportFileType)fileTypeComboBox.SelectedIndex;
                _exportFile.RunExcel = runExcelCheckBox.Checked;
                _exportFile.ImeMode = _imeMode;
                return DialogResult.OK;
            } else {
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Tests whether the Excel ProgID resolves to a type. It is checked before any COM object
        /// is created, so that a missing Excel gives a message instead of an exception.
        /// </summary>
        private bool IsExcelInstalled
        {
            get
            {
                // Mono throws NotImplementedException where a Windows without Excel returns null.
                try {
                    return System.Type.GetTypeFromProgID( _excelProgramID ) != null;
                } catch( NotImplementedException ) {
                    return false;
                }
            }
        }

        /// <summary>
        /// ownerで使用するエラー表示用のメッセージダイアログを表示する
        /// </summary>
        /// <param name="message">表示するエラーメッセージ</param>
        private void ShowError( string message )
        {
            // The error dialog is owned by this form and disposed as soon as the user closes it.
            using( ACMessageDialog value = new ACMessageDialog() ) {
                value.IconType = ACMessageDialogIcon.Error;
                value.Title = "エラー";
                value.Buttons = ACMessageDialogButtons.OK;
                value.Text = message;
                value.ShowDialog( this );
            }
        }

        /// <summary>
        /// Runs whenever focus leaves the folder box and during ValidateChildren. A cancelled
        /// result keeps focus in the box until a valid folder is entered.
        /// </summary>
        private void outputDirTextBox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            string directoryName = outputDirTextBox.Text;
            // Directory.Exists also accepts relative paths against the current directory, so the
            // rooted check below is needed to reject input such as "data".
            if( Directory.Exists( directoryName ) == false ) {
                e.Cancel = true;
                ShowError( _msgDirectoryNotFound );
                return;
            }
            if( Path.IsPathRooted( directoryName ) == false ) {
                e.Cancel = true;
                ShowError( _msgDirectoryNotFound );
                return;
            }
            // Limits the combined folder and file name by the byte count that
            // SSStringUtils.GetStringBytes reports, rejecting anything above 218. The file name
            // box is included because both together form the final path.
            if( SSStringUtils.GetStringBytes( Path.Combine( directoryName, fileNameTextBox.Text ) ) > 218 ) {
                e.Cancel = true;
                ShowError( _msgPathLengthTooLong );
            }
        }

        /// <summary>
        /// Opens the save dialog pre-filled from the three controls, and copies the chosen path
        /// back into them when the user confirms.
        /// </summary>
        private void selectFileNameButton_Click( object sender, System.EventArgs e )
        {
            saveFileDialog.InitialDirectory = outputDirTextBox.Text;
            saveFileDialog.FileName = fileNameTextBox.Text;
            // FilterIndex is one-based while the combo index is zero-based, so combo index 0
            // (Excel) selects the first filter entry, 1 selects the second, and so on.
            saveFileDialog.FilterIndex = fileTypeComboBox.SelectedIndex + 1;

            switch( (ACExportFileType)fileTypeComboBox.SelectedIndex ) {
            case ACExportFileType.Excel:
                saveFileDialog.DefaultExt = "XLS";
                break;
            case ACExportFileType.TabText:
                saveFileDialog.DefaultExt = "TXT";
                break;
            case ACExportFileType.Csv:
                saveFileDialog.DefaultExt = "CSV";
                break;
            }
            // OverwritePrompt is off in the designer, so overwrite confirmation happens only in
            // saveButton_Click.
            if( saveFileDialog.ShowDialog( this ) == DialogResult.OK ) {
                outputDirTextBox.Text = Path.GetDirectoryName( saveFileDialog.FileName );
                fileNameTextBox.Text = Path.GetFileName( saveFileDialog.FileName );
                // Filter index 4 is the all-files entry, which has no matching export type, so it
                // falls back to combo index 0. For example, picking the second filter gives index
                // 1.
                fileTypeComboBox.SelectedIndex = saveFileDialog.FilterIndex == 4 ? 0 : saveFileDialog.FilterIndex - 1;
            }
        }

        /// <summary>
        /// Keeps _imeMode in step with whatever IME mode the user or the Shown handler leaves on
        /// the file-name box.
        /// </summary>
        private void fileNameTextBox_ImeModeChanged( object sender, EventArgs e )
        {
            _imeMode = fileNameTextBox.ImeMode;
        }

        /// <summary>
        /// An empty name passes here because saveButton_Click reports it separately. A name that
        /// starts with a dot, or contains an invalid file-name character or a square bracket,
        /// cancels validation without showing a message.
        /// </summary>
        private void fileNameTextBox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            string value = fileNameTextBox.Text;
            if( string.IsNullOrEmpty( value ) ) {
                return;
            } else {
                var invalidChars = new System.Collections.Generic.List<char>();
                invalidChars.AddRange( Path.GetInvalidFileNameChars() );
                // Square brackets are rejected on top of the system's invalid characters, which
                // keeps them out of the file name.
                invalidChars.AddRange( new char[] { '[', ']' } );
                if( value.StartsWith( ".", StringComparison.OrdinalIgnoreCase ) || value.IndexOfAny( invalidChars.ToArray() ) >= 0 ) {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs only after validation passes, so the extension is rewritten only on names that are
        /// already acceptable.
        /// </summary>
        private void fileNameTextBox_Validated( object sender, System.EventArgs e )
        {
            AddExtension();
        }

        /// <summary>
        /// Replaces any existing extension with the one for the selected type. For example,
        /// "report.txt" with Excel selected becomes "report.XLS", and "data" with CSV selected
        /// becomes "data.CSV". When no item is selected (index -1), no case matches and the name is
        /// left alone.
        /// </summary>
        private void AddExtension()
        {
            if( string.IsNullOrEmpty( fileNameTextBox.Text ) ) {
                return;
            }
            switch( (ACExportFileType)fileTypeComboBox.SelectedIndex ) {
            case ACExportFileType.Excel:
                fileNameTextBox.Text = Path.ChangeExtension( fileNameTextBox.Text, ".XLS" );
                break;
            case ACExportFileType.TabText:
                fileNameTextBox.Text = Path.ChangeExtension( fileNameTextBox.Text, ".TXT" );
                break;
            case ACExportFileType.Csv:
                fileNameTextBox.Text = Path.ChangeExtension( fileNameTextBox.Text, ".CSV" );
                break;
            }
        }

        /// <summary>
        /// Changing the format immediately rewrites the extension of the current file name to
        /// match.
        /// </summary>
        private void fileTypeComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            AddExtension();
        }

        /// <summary>
        /// フォームの KeyDown イベントです。Return キーが押された場合にタブを移動させる動作に変更します。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void ACExportFileForm_KeyDown( object sender, KeyEventArgs e )
        {
            // Return acts like a focus move instead of pressing a button.
            if( e.KeyCode == Keys.Return ) {
                // In tab order the folder box (15) is followed by the browse button (16), so the
                // name box is focused directly to skip it.
                if( this.ActiveControl == outputDirTextBox ) {
                    fileNameTextBox.Focus();
                } else {
                    this.SelectNextControl( this.ActiveControl, true, true, true, true );
                }
            }
        }

        /// <summary>
        /// Fills the controls from _exportFile once the window is visible. If the saved folder is
        /// missing or unwritable, it falls back to the user's personal folder.
        /// </summary>
        private void ACExportFileForm_Shown( object sender, EventArgs e )
        {
            string output = _exportFile.OutputDir;
            // CheckDirectory returns "" for a folder that is too short, not writable or not found.
            // Any of these triggers the fallback below.
            output = CheckDirectory( output );
            if( string.IsNullOrEmpty( output ) ) {
                output = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
            }
            fileNameTextBox.Text = _exportFile.FileName;
            // Setting the box's IME mode raises ImeModeChanged, which stores the same value back
            // into _imeMode.
            fileNameTextBox.ImeMode = _imeMode;
            outputDirTextBox.Text = output;
            fileTypeComboBox.SelectedIndex = (int)( _exportFile.FileType );
            runExcelCheckBox.Checked = _exportFile.RunExcel;
            // The start position and location are applied here, after the form is already shown,
            // from values supplied by the ACExportFile.
            StartPosition = _exportFile.StartPosition;
            if( StartPosition == FormStartPosition.Manual ) {
                Location = _exportFile.Location;
            }
        }

        /// <summary>
        /// Returns the folder unchanged when it looks writable and exists, otherwise "". Strings
        /// shorter than 3 characters, for example "C:", are rejected at once.
        /// </summary>
        private string CheckDirectory( string output )
        {
            if( output.Length < 3 ) {
                return "";
            }
            // UNC paths are checked by actually writing a temporary file. Other paths are checked
            // with SSDrive.IsWriteOK on their first two characters, for example "C:" from
            // "C:\Out".
            if( output.StartsWith( @"\\", System.StringComparison.OrdinalIgnoreCase ) ) {
                // UNCパス
                AsyncCallback AwCallbackMethod = (localAr) =>
                {
                    // Completion callback for the one-byte write. It ends the write, ignores the
                    // two listed failures, and always closes the stream, which deletes the file
                    // because of DeleteOnClose.
                    FileStream localFs = (FileStream)localAr.AsyncState;
                    try {
                        localFs.EndWrite( localAr );
                    } catch( System.InvalidOperationException )  {
                    } catch( System.IO.IOException )  {
                    } finally {
                        localFs.Close();
                    }
                };
                // Tries up to 100 random names so that an already existing file does not block the
                // test. If all 100 exist, the loop ends without a write test and only the
                // Directory.Exists check below decides.
                for( int i = 0; i < 100; i++ ) {
                    string tempPath = Path.Combine( output, Path.GetRandomFileName() );
                    if( File.Exists( tempPath ) == false ) {
                        try {
                            FileStream fs = null;
                            IAsyncResult ar = null;
                            try {
                                // CreateNew fails if the name is already taken. DeleteOnClose
                                // makes sure the probe file does not stay in the folder, and the
                                // asynchronous mode lets the wait below use a timeout.
                                fs = new FileStream( tempPath, FileMode.CreateNew,
                                    FileAccess.ReadWrite, FileShare.None, 64,
                                    FileOptions.DeleteOnClose | FileOptions.Asynchronous );
                                ar = fs.BeginWrite( new Byte[] { 0 }, 0, 1, AwCallbackMethod, fs );
                            } catch {
                                if( fs != null ) {
                                    fs.Close();
                                }
                                throw;
                            }
                            // Waits up to 7.5 seconds for the write to finish. A null result or an
                            // expired wait counts as not writable.
                            if( ar == null || ar.AsyncWaitHandle.WaitOne( new TimeSpan( 0, 0, 0, 7, 500 ), false ) == false )  {
                                // タイムアウト発生時は書き込み不可と判断
                                return "";
                            }
                            // One successful write is enough, so the remaining attempts are
                            // skipped.
                            break;
                        } catch( UnauthorizedAccessException ) {
                            return "";
                        } catch( ArgumentNullException ) {
                            return "";
                        } catch( ArgumentException ) {
                            return "";
                        } catch( PathTooLongException ) {
                            return "";
                        } catch( DirectoryNotFoundException ) {
                            return "";
                        } catch( System.IO.IOException ) {
                            return "";
                        } catch( NotSupportedException ) {
                            return "";
                        } catch( ObjectDisposedException ) {
                            return "";
                        }
                    }
                }
            } else {
                // ドライブレターのある普通のパス
                if( SSDrive.IsWriteOK( output.Substring( 0, 2 ) ) == false ) {
                    return "";
                }
            }
            // Reached after a successful write test or a writable drive. The folder must still
            // exist for the path to be returned.
            if( Directory.Exists( output ) == false ) {
                return "";
            }
            return output;
        }

        /// <summary>
        /// Validates all inputs, confirms any overwrite, checks that the target is not locked, runs
        /// the selected export, and sets DialogResult to OK only when every step succeeds, which
        /// closes the dialog.
        /// </summary>
        private void saveButton_Click( object sender, System.EventArgs e )
        {
            // Any failed validation, including the silent file-name check, shows the same message
            // and puts focus on the folder box.
            if( this.ValidateChildren() == false ) {
                ShowError( _msgSetTargetDir );
                outputDirTextBox.Focus();
                return;
            }
            if( string.IsNullOrEmpty( fileNameTextBox.Text ) ) {
                ShowError( _msgSetFileName );
                fileNameTextBox.Focus();
                return;
            }
            string output = outputDirTextBox.Text;
            // The write test is run again at save time, because the folder accepted during
            // validation may have become unreachable since.
            if( string.IsNullOrEmpty( CheckDirectory( output ) ) ) {
                ShowError( _msgDirectoryNotFound );
                return;
            }
            string outputFilePath = Path.Combine( output, fileNameTextBox.Text );
            if( File.Exists( outputFilePath ) ) {
                using( ACMessageDialog dialog = new ACMessageDialog() ) {
                    dialog.IconType = ACMessageDialogIcon.Question;
                    dialog.Title = "ファイルの上書き確認";
                    dialog.Buttons = ACMessageDialogButtons.Yes | ACMessageDialogButtons.No;
                    // No is the default button, so pressing Enter does not overwrite.
                    dialog.DefaultButton = ACMessageDialogButtons.No;
                    dialog.Text = string.Format( "ファイル {0} は、既にディスク上に存在します。\r\n上書きしますか?", fileNameTextBox.Text );
                    if( dialog.ShowDialog( this ) != ACMessageDialogResult.Yes ) {
                        return;
                    }
                }
                // ファイルが開かれているかチェック
                try {
                    // Opening the existing file for writing without truncating it shows whether
                    // another process holds it. The stream is closed at once and the content stays
                    // as it was.
                    using( FileStream fs = new FileStream( outputFilePath, FileMode.Open, FileAccess.Write ) ) {
                        // このまま終了する
                    }
                } catch( UnauthorizedAccessException ) {
                    ShowError( _msgAccessDenied );
                    return;
                } catch( System.IO.IOException ) {
                    ShowError( _msgFileAlreadyOpened );
                    return;
                }
            }
            // Stays false unless an export, and the optional Excel launch after it, succeed.
            bool isOK = false;
            messageBar.ImageType = SSMessageBarImageType.None;
            messageBar.Text = _msgProceedingCutout;
            // The panel is put into display-only mode so the inputs cannot be changed while the
            // export runs. The finally block always restores it.
            allAreaPanel.DisplayOnly = true;
            Cursor = Cursors.WaitCursor;
            try {
                // Each export method shows its own error message and returns false on failure.
                switch( (ACExportFileType)fileTypeComboBox.SelectedIndex ) {
                case ACExportFileType.Excel:
                        isOK = ExportToExcel( outputFilePath );
                    break;
                case ACExportFileType.Csv:
                        isOK = ExportToCsv( outputFilePath, _exportFile.AllQuote );
                    break;
                case ACExportFileType.TabText:
                        isOK = ExportToTabText( outputFilePath, _exportFile.AllQuote );
                        break;
                }
                // Excel is launched only after a successful export, and a failure to open it also
                // keeps the dialog open.
                if( isOK && runExcelCheckBox.Checked ) {
                    messageBar.Text = _msgExecuteExcel;
                    isOK = ExcelOpen( outputFilePath, (ACExportFileType)fileTypeComboBox.SelectedIndex );
                }
                if( isOK ) {
                    DialogResult = DialogResult.OK;
                }
            } finally {
                // Puts the message bar, cursor and panel back to their idle state, whether the
                // export succeeded, failed or threw.
                messageBar.ImageType = SSMessageBarImageType.Information;
                messageBar.Text = _msgSetTargetDir;
                Cursor = Cursors.Default;
                allAreaPanel.DisplayOnly = false;
            }        
        }

        /// <summary>
        /// 指定された Excel ファイルを開きます。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="fileType">ファイルの形式</param>
        /// <returns>成功した場合は true</returns>
        private bool ExcelOpen( string fileName, ACExportFileType fileType )
        {
            // Opens the exported file in a visible Excel instance for the user. Any COM failure
            // shows the save-error message and returns false.
            try {
                if( IsExcelInstalled == false ) {
                    ShowError( _msgExcelNotFound );
                    return false;
                } else {
                    // An Excel file keeps the value None, while text exports tell Excel which
                    // separator to use when it parses the file.
                    XlDelimiterFormat delimitedFormat = XlDelimiterFormat.None;
                    switch( fileType ) {
                    case ACExportFileType.Csv:
                        delimitedFormat = XlDelimiterFormat.Comma;
                        break;
                    case ACExportFileType.TabText:
                        delimitedFormat = XlDelimiterFormat.Tab;
                        break;
                    }
                    // Here ComRef is given no cleanup delegate, unlike in CreateExcelFile, where
                    // Quit is passed.
                    using( ComRef<object> xlApp = new ComRef<object>( Activator.CreateInstance( Type.GetTypeFromProgID( "Excel.Application" ) ) ) ) {
                        using( ComRef<object> xlWrks = new ComRef<object>( xlApp.Instance.GetType().InvokeMember(
                            "Workbooks", BindingFlags.GetProperty, null, xlApp.Instance, null ) ) ) {
                            using( ComRef<object> xlOpen = new ComRef<object>( xlWrks.Instance.GetType().InvokeMember(
                                "Open", BindingFlags.InvokeMethod, null, xlWrks.Instance, new object[] { fileName, missing, missing, delimitedFormat,
                                missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing } ) ) ) {
                                // Excel is made visible with alerts enabled only after the
                                // workbook has opened.
                                xlApp.Instance.GetType().InvokeMember( "Visible", BindingFlags.SetProperty, null, xlApp.Instance, new object[] { true } );
                                xlApp.Instance.GetType().InvokeMember( "DisplayAlerts", BindingFlags.SetProperty, null, xlApp.Instance, new object[] { true } );
                            }
                        }
                    }
                }
            } catch { 
                ShowError( _msgSaveErr );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Excel 形式のファイルを指定されたファイル名で出力します。
        /// </summary>
        /// <param name="filePath">保存先のファイルのパス</param>
        /// <returns>成功した場合は true</returns>
        public bool ExportToExcel( string filePath ) 
        {
            // Checking for Excel first avoids the COM creation failure that would otherwise be
            // caught below.
            if( IsExcelInstalled == false ) {
                ShowError( _msgExcelNotFound );
                return false;
            }
            try {
                // UnicodeEncoding(false, true, true) writes UTF-16 little-endian with a byte-order
                // mark and throws on invalid characters.
                var utf8 = new System.Text.UnicodeEncoding( false, true, true );
                if( CreateExcelFile( _exportFile.CsvData, _exportFile.AutoFit, filePath, utf8 ) == false ) {
                    // A false result from the UTF-16 attempt, either a cell mismatch or 30
                    // temporary-file failures, leads to a second attempt with the system default
                    // encoding.
                    if( CreateExcelFile( _exportFile.CsvData, _exportFile.AutoFit, filePath, System.Text.Encoding.Default ) == false ) {
                        return false;
                    }
                }
                return true;
            } catch {
                ShowError( _msgSaveErr );
                return false;
            }
        }

        /// <summary>
        /// 指定された Excel ファイルを作成します。
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="autoFit">列幅自動調整のオン／オフ</param>
        /// <param name="filePathToSave">ファイルのパス</param>
        /// <param name="tempCsvEncoding">テンポラリファイルの文字コード</param>
        /// <returns>成功した場合は true</returns>
        private static bool CreateExcelFile( System.Collections.Generic.List<string[]> data, bool autoFit, string filePathToSave, 
            Encoding tempCsvEncoding ) 
        {
            // Stays false unless SaveAs completes. It is returned as false when all 30 attempts
            // hit an IOException.
            bool isOK = false;
            // The delegate given to ComRef calls Quit on the hidden Excel. Every exit from this
            // block, including the early return false, therefore goes through that cleanup.
            using( ComRef<object> xlApp = new ComRef<object>( Activator.CreateInstance( Type.GetTypeFromProgID( "Excel.Application" ) ), ( o) =>
            {
                o.GetType().InvokeMember( "Quit", BindingFlags.InvokeMethod, null, o, null );
            } ) ) {
                // Excel stays hidden with alerts off, so the conversion needs no user input.
                xlApp.Instance.GetType().InvokeMember( "Visible", BindingFlags.SetProperty, null, xlApp.Instance, new object[] { false } );
                xlApp.Instance.GetType().InvokeMember( "DisplayAlerts", BindingFlags.SetProperty, null, xlApp.Instance, new object[] { false } );
                // Each pass uses a new random temporary name. An IOException, such as a name
                // collision in the temp folder, goes to the next pass instead of failing.
                for( int loop = 0; loop < 30; loop++ ) {
                    try {
                        string tempFile = Path.Combine( Path.GetTempPath(), Path.ChangeExtension( Path.GetRandomFileName(), ".csv" ) );
                        try {
                            // CreateNew throws an IOException if the random name already exists,
                            // which the outer catch turns into a retry.
                            using( FileStream fs = new FileStream( tempFile, FileMode.CreateNew, FileAccess.Write, FileShare.None, 4096, FileOptions.SequentialScan ) ) {
                                using( StreamWriter sw = new StreamWriter( fs, tempCsvEncoding ) ) {
                                    foreach( string[] line in data ) {
                                        // Every field is written without forced quoting, since
                                        // this CSV is only read back by Excel through the Open
                                        // call below.
                                        sw.WriteLine( MyCSV.Join( SSCSVSeparateChar.Comma, line, false ) );
                                    }
                                    sw.Flush();
                                    fs.Flush();
                                    sw.Close();
                                    fs.Close();
                                }
                            }
                            using( ComRef<object> xlWrks = new ComRef<object>( xlApp.Instance.GetType().InvokeMember(
                                "Workbooks", BindingFlags.GetProperty, null, xlApp.Instance, null ) ) ) {
                                // The temporary CSV is opened with a comma delimiter, so Excel
                                // fills the first worksheet from it.
                                using( ComRef<object> xlBook = new ComRef<object>( xlWrks.Instance.GetType().InvokeMember(
                                    "Open", BindingFlags.InvokeMethod, null, xlWrks.Instance, new object[] { tempFile, missing, missing, XlDelimiterFormat.Comma,
                                    missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing } ) ) ) {
                                    using( ComRef<object> xlSheets = new ComRef<object>( xlBook.Instance.GetType().InvokeMember(
                                        "Worksheets", BindingFlags.GetProperty, null, xlBook.Instance, null ) ) ) {
                                        using( ComRef<object> xlSheet1 = new ComRef<object>( xlSheets.Instance.GetType().InvokeMember(
                                            "Item", BindingFlags.GetProperty, null, xlSheets.Instance, new object[] { 1 } ) ) ) {
                                            using( ComRef<object> xlCells = new ComRef<object>( xlSheet1.Instance.GetType().InvokeMember(
                                                "Cells", BindingFlags.GetProperty, null, xlSheet1.Instance, null ) ) ) {
                                                // Only the UTF-16 attempt checks whether Excel read
                                                // the text as written. The default-encoding attempt
                                                // saves without this check.
                                                if( tempCsvEncoding.CodePage == Encoding.Unicode.CodePage ) {
                                                    // 半角のみの場合、テンポラリＣＳＶを ASCII で作成することで、所定の結果になるようにする。
                                                    bool allPatternNarrow = false;
                                                    // An ASCII encoding that throws on any character it
                                                    // cannot encode. Catching that exception finds the
                                                    // first value that is not plain ASCII.
                                                    Encoding asciiEncoding = Encoding.GetEncoding( Encoding.ASCII.CodePage, new EncoderExceptionFallback(), Encoding.ASCII.DecoderFallback );
                                                    // Both loops stop as soon as allPatternNarrow
                                                    // becomes true, so only the first non-ASCII value
                                                    // found is compared with Excel.
                                                    for( int rowLoop = 0; rowLoop < data.Count && allPatternNarrow == false; rowLoop++ ) {
                                                        string[] lineData = data[rowLoop];
                                                        for( int colLoop = 0; colLoop < lineData.Length && allPatternNarrow == false; colLoop++ ) {
                                                            string value = lineData[colLoop];
                                                            // Column 0 is never checked. Only values from the
                                                            // second column onward are tested.
                                                            if( allPatternNarrow == false && colLoop > 0 ) {
                                                                try {
                                                                    // Plain ASCII values throw nothing and are skipped.
                                                                    asciiEncoding.GetBytes( value );
                                                                } catch( EncoderFallbackException ) {
                                                                    // Excelのセル値と比較して変換できなかった文字が一致するかチェック
                                                                    using( ComRef<object> xlCell = new ComRef<object>( xlCells.Instance.GetType().InvokeMember(
                                                                        "Item", BindingFlags.GetProperty, null, xlCells.Instance, new object[] { rowLoop + 1, colLoop + 1 } ) ) ) {
                                                                        // Excel cells are one-based, so data[0][1] is
                                                                        // compared with cell (1, 2).
                                                                        string cellValue = xlCell.Instance.GetType().InvokeMember(
                                                                            "Value2", BindingFlags.GetProperty, null, xlCell.Instance, null ) as string;
                                                                        // A match ends the scan. A mismatch returns false,
                                                                        // which makes ExportToExcel retry with the default
                                                                        // encoding.
                                                                        if( cellValue == value ) {
                                                                            allPatternNarrow = true;
                                                                        } else {
                                                                            // 半角のみではなく、予測できない文字化けがあるので、処理を中止する。場合によっては表示できない文字がファイルに含まれている場合がある。
                                                                            return false;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // シート名を変更
                                                string filenameWithoutExtension = Path.GetFileNameWithoutExtension( filePathToSave );
                                                // Removes the half-width and full-width forms of the
                                                // listed characters from the file name before it is
                                                // used as the sheet name. For example, "Sales:Q1[a]"
                                                // becomes "SalesQ1a".
                                                filenameWithoutExtension = filenameWithoutExtension.Replace( ":", "" ).Replace( "：", "" ).Replace( "\\", "" )
                                                    .Replace( "￥", "" ).Replace( "[", "" ).Replace( "［", "" ).Replace( "]", "" ).Replace( "］", "" )
                                                    .Replace( "/", "" ).Replace( "／", "" ).Replace( "*", "" ).Replace( "＊", "" );
                                                // Names longer than 31 characters are cut to their
                                                // first 31.
                                                if( filenameWithoutExtension.Length > 31 ) {
                                                    filenameWithoutExtension = filenameWithoutExtension.Substring( 0, 31 );
                                                }
                                                // If nothing is left after the cleanup, the sheet
                                                // keeps the name Excel gave it.
                                                if( filenameWithoutExtension.Length > 0 ) {    
                                                    xlSheet1.Instance.GetType().InvokeMember( "Name", BindingFlags.SetProperty, null, xlSheet1.Instance, new object[] { filenameWithoutExtension } );
                                                }

                                                // AutoFit is applied to the columns of every cell on
                                                // the sheet.
                                                if( autoFit ) {
                                                    using( ComRef<object> xlColumns = new ComRef<object>( xlCells.Instance.GetType().InvokeMember(
                                                        "EntireColumn", BindingFlags.GetProperty, null, xlCells.Instance, null ) ) ) {
                                                        xlColumns.Instance.GetType().InvokeMember( "AutoFit", BindingFlags.InvokeMethod, null, xlColumns.Instance, null );
                                                    }
                                                }
                                                // Saves to the real target path with the workbook
                                                // format, replacing the temporary CSV as the source
                                                // of the output.
                                                xlBook.Instance.GetType().InvokeMember( "SaveAs", BindingFlags.InvokeMethod, null, xlBook.Instance, new object[] { filePathToSave, XlFileFormat.xlWorkbookNormal,
                                                    missing, missing, missing, missing, XlSaveAsAccessMode.xlNoChange, missing, missing, missing, missing, missing } );
                                                isOK = true;
                                                // Leaves the retry loop after the first successful
                                                // save. The finally block still deletes the
                                                // temporary CSV.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        } finally {
                            // Runs whether the pass succeeded, failed or threw, so no temporary
                            // CSV is left behind.
                            if( File.Exists( tempFile ) ) {
                                File.Delete( tempFile );
                            }
                        }
                    } catch( IOException) {
                        // System.IO.IOExceptionは、ファイルのオープンに失敗した場合に発生する可能性あり。
                        // ファイル名が同じ場合はEXCELのSaveAsで落ちるので、回避のため、同名で動作不可になっているファイルを参照するための処理。
                        // ループを継続する。
                    }
                }
            }
            // Exceptions other than IOException are not caught here. They reach ExportToExcel,
            // which shows the save-error message.
            return isOK;
        }

        /// <summary>
        /// 指定されたパスに CSV を書き込みます。
        /// </summary>
        /// <param name="filePath">保存先のファイルのパス</param>
        /// <returns>成功した場合は true</returns>
        public bool ExportToCsv( string filePath ) 
        {
            // Same as the two-argument overload, without forcing quotes on every field.
            return ExportToCsv( filePath, false );
        }

        /// <summary>
        /// 指定されたコードページで、指定されたパスに CSV を書き込みます。
        /// </summary>
        /// <param name="filePath">保存先のファイルのパス</param>
        /// <param name="allQuote">全ての項目を引用符を付けて囲むか</param>
        /// <returns>成功した場合は true</returns>
        public bool ExportToCsv( string filePath, bool allQuote ) 
        {
            // Builds the whole file in memory, one joined row per CsvData entry, each followed by
            // Environment.NewLine.
            try {
                StringBuilder data = new StringBuilder();
                foreach( string[] values in _exportFile.CsvData ) {
                    data.Append( MyCSV.Join( SSCSVSeparateChar.Comma, values, allQuote ) );
                    data.Append( Environment.NewLine );
                }
                // WriteAllText replaces any existing file and writes with the encoding chosen by
                // the ACExportFile.
                File.WriteAllText( filePath, data.ToString(), _exportFile.Encoding );
                return true;
            } catch {
                ShowError( _msgSaveErr );
                return false;
            }
        }

        /// <summary>
        /// 指定されたコードページで、指定されたパスにタブ区切りのテキストを書き込みます。
        /// </summary>
        /// <param name="filePath">保存先のファイルのパス</param>
        /// <param name="allQuote">全ての項目を引用符を付けて囲むか</param>
        /// <returns>成功した場合は true</returns>
        public bool ExportToTabText( string filePath, bool allQuote ) 
        {
            // Same as ExportToCsv except for the tab separator. Any exception shows the save-error
            // message and returns false.
            try {
                StringBuilder data = new StringBuilder();
                foreach( string[] values in _exportFile.CsvData ) {
                    // The allQuote flag from _exportFile controls quoting here too, for
                    // tab-separated fields.
                    data.Append( MyCSV.Join( SSCSVSeparateChar.Tab, values, allQuote ) );
                    data.Append( Environment.NewLine );
                }
                File.WriteAllText( filePath, data.ToString(), _exportFile.Encoding );
                return true;
            } catch {
                ShowError( _msgSaveErr );
                return false;
            }
        }        
    }
}
