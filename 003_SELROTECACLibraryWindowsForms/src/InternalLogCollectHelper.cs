/*
 * Turns Windows Forms control events into operation-log records for InternalLogCollector. Each
 * public OutputOperationLog overload first asks CanLogOutput whether collection is on and, if
 * requested, whether the control holds focus. Only then does it format its event data into a
 * remarks string through one of the Get...String helpers and pass it to the private three-argument
 * OutputOperationLog. That method resolves the owning form's name and title plus the control's
 * type name and Name, and forwards all six values. Exceptions in the check and in the output step
 * are caught and dropped, so logging does not raise errors back to the control's event handler.
 */
using System;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using System.Drawing;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// Static entry point called from the overridden event handlers of the SS controls; it holds no
    /// state of its own and reads only InternalLogCollector.IsLogCollecting and the target control.
    /// </summary>
    public static class InternalLogCollectHelper
    {
        /// <summary>
        /// Chooses which live property of the target control GetRemarkKindString writes into the
        /// remarks.
        /// </summary>
        public enum RemarkKind
        {
            /// <summary>
            /// None is not handled by the switch in GetRemarkKindString, so it yields an empty
            /// remark.
            /// </summary>
            None = -1,
            Text = 0,
            ImeMode ,
            /// <summary>
            /// The two DrawGrid values produce text only when the target is an SSDrawDataGrid; for
            /// any other control they give an empty remark.
            /// </summary>
            DrawGridTopLeft,
            DrawGridCurrentCell,
        }


        #region "外部にさらすオーバーロードメソッド"
        /// <summary>
        /// Shortest form: passes needFocusCheck false, so the event is logged whenever collection
        /// is on, with empty remarks.
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl)
        {
            OutputOperationLog(eventName, targetControl, false);
        }

        /// <summary>
        /// The literal String.Empty argument is a string, so overload resolution picks the private
        /// output method rather than another public overload.
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, String.Empty);
            }
        }

        /// <summary>
        /// Remarks take the form "Button=Left , X=10 , Y=20" for a left click at client point (10,
        /// 20).
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, MouseEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetMouseEventArgsString(args));
            }
        }

        /// <summary>
        /// Remarks record only the Cancel flag, for example "Cancel=False".
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, CancelEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetCancelEventArgsString(args));
            }
        }

        /// <summary>
        /// Remarks record only a key category or key name, never the typed character; see
        /// GetPreviewKeyDownEventArgsString.
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, PreviewKeyDownEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetPreviewKeyDownEventArgsString(args));
            }
        }

        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, CheckState state)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetCheckStateString(state));
            }
        }

        /// <summary>
        /// The remark is read from the control itself at the moment of logging, not from any event
        /// argument.
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, RemarkKind kind)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetRemarkKindString(kind, targetControl));
            }
        }

        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, NodeLabelEditEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetNodeLabelEditEventArgsString(args));
            }
        }

        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, SSFunctionClickEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetSSFunctionClickEventArgsString(args));
            }
        }

        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, ItemCheckEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetItemCheckEventArgsString(args));
            }
        }


        /// <summary>
        /// The combined overloads join the remark and the event text with " ,". Kind Text on a
        /// control whose Text is "abc", plus an uncancelled event, gives "Text=abc ,Cancel=False".
        /// When the remark is empty the result starts with " ,".
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, RemarkKind kind, CancelEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                String l_remark = GetRemarkKindString(kind, targetControl);
                String l_cancelString = GetCancelEventArgsString(args);

                OutputOperationLog(eventName, targetControl, String.Format("{0} ,{1}", l_remark, l_cancelString));
            }
        }

        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, RemarkKind kind, MouseEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                String l_remark = GetRemarkKindString(kind, targetControl);
                String l_mouseEvent = GetMouseEventArgsString(args);

                OutputOperationLog(eventName, targetControl, String.Format("{0} ,{1}", l_remark, l_mouseEvent));
            }
        }

        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, RemarkKind kind, PreviewKeyDownEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                String l_remark = GetRemarkKindString(kind, targetControl);
                String l_keyString = GetPreviewKeyDownEventArgsString(args);

                OutputOperationLog(eventName, targetControl, String.Format("{0} ,{1}", l_remark, l_keyString));
            }
        }

        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, RemarkKind kind, CheckState state)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                String l_remark = GetRemarkKindString(kind, targetControl);
                String l_checkString = GetCheckStateString(state);

                OutputOperationLog(eventName, targetControl, String.Format("{0} ,{1}", l_remark, l_checkString));
            }
        }

        /// <summary>
        /// Formats a plain Boolean as "Checked=True" or "Checked=False" after the remark.
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, RemarkKind kind, Boolean radiobuttonChecked)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                String l_remark = GetRemarkKindString(kind, targetControl);
                String l_checkedString = GetRadioCheckedString(radiobuttonChecked);

                OutputOperationLog(eventName, targetControl, String.Format("{0} ,{1}", l_remark, l_checkedString));
            }
        }

        /// <summary>
        /// Logs the cell being left (args.OldCell) before the cancel flag, for example "X=2 , Y=5
        /// ,Cancel=False".
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, SSDrawGridCancelEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                String l_cellPosString = GetCellPosString(args.OldCell);
                String l_argsString = GetSSDrawGridCancelEventArgsString(args);

                OutputOperationLog(eventName, targetControl, String.Format("{0} ,{1}", l_cellPosString, l_argsString));
            }
        }

        /// <summary>
        /// Logs the cell position carried by the event, for example "X=3 , Y=0".
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, SSDrawGridEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetCellPosString(args.CellPos));
            }
        }

        /// <summary>
        /// Formats a raw Point with the same "X= , Y=" layout used for grid cells.
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, Point pos)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetCellPosString(pos));
            }

        }

        /// <summary>
        /// Remarks give the drag start cell and destination index, for example
        /// "DragBeginCellPos.X=1 , DragBeginCellPos.Y=4 , DestCellIndex=7".
        /// </summary>
        public static void OutputOperationLog(string eventName, Control targetControl, Boolean needFocusCheck, SSDrawDataGridItemReorderCompleteEventArgs args)
        {
            if (CanLogOutput(targetControl, needFocusCheck))
            {
                OutputOperationLog(eventName, targetControl, GetSSDrawDataGridItemReorderCompleteEventArgsString(args));
            }
        }

        #endregion

        #region "基本メソッド"

        // 共通のログ出力可否確認
        private static bool CanLogOutput(Control targetControl, Boolean needFocusCheck)
        {
            // The global switch is tested first, so no control state is read at all while
            // collection is off.
            try
            {
                if (InternalLogCollector.IsLogCollecting == false) return false;


                //フォーカスチェック
                if (needFocusCheck)
                {
                    // ContainsFocus is also true when a child control holds focus, so a composite
                    // control still passes while one of its inner controls is focused.
                    return targetControl.ContainsFocus;
                }

                return true;
            }
            catch (Exception)
            {
                //基本的に、ユーザは内部の持つ概念を知らない。
                //なので、ココでエラーが発生したからといってユーザになにかを通知するのは
                //通知する側に支障をきたすので、あえてエラー通知の仕組みは設けない。
                return false;
            }
        }

        // ログ出力本体
        private static void OutputOperationLog(string eventName, Control targetControl, string Remarks)
        {
            // Every failure below, including a null target, ends in the empty catch, so the event
            // is silently not logged.
            try
            {

                //自分(targetControl)の属するFormのタイトル及びクラス名を取得する
                string formName;
                string formTitle;

                // A Form logs its own Name as formName, while a child control logs its form's type
                // name; these differ whenever a form's Name differs from its class name.
                if (targetControl is Form)
                {
                    formName = targetControl.Name;
                    formTitle = targetControl.Text;
                }
                else
                {
                    // FindForm walks up the parent chain; a control not yet placed on a form gets
                    // null, and the event is dropped without output.
                    Form targetForm = targetControl.FindForm();
                    if (targetForm != null)
                    {
                        formName = targetForm.GetType().Name;
                        formTitle = targetForm.Text;
                    }
                    else { return; } //formがnullの場合
                }


                //Windows.Forms.ControlのSystemClassName, SystemTitleとは異なるので、別途取得する
                string className = targetControl.GetType().Name;
                // className is the runtime type name (for example "SSListBox") and systemName is
                // the Name property set on the instance.
                string systemName = targetControl.Name;


                //操作ログの出力
                //内部クラスより呼び出されていなければ内部でなにもしない。
                InternalLogCollector.OutputOperationLog(
                    eventName,
                    formName,
                    formTitle,
                    className,
                    systemName,
                    Remarks
                    );


            }
            catch (Exception )
            {
                //基本的に、ユーザは内部の持つ概念を知らない。
                //なので、ココでエラーが発生したからといってユーザになにかを通知するのは
                //通知する側に支障をきたすので、あえてエラー通知の仕組みは設けない。
            }
        }

        #endregion

        #region "文字列取得"
        /// <summary>
        /// Matches only bare key values; a value that also carries modifier bits such as Shift is
        /// not equal to any entry and returns false.
        /// </summary>
        private static Boolean _isDisit(Keys key)
        {
            return (key == Keys.D0
            || key == Keys.D1
            || key == Keys.D2
            || key == Keys.D3
            || key == Keys.D4
            || key == Keys.D5
            || key == Keys.D6
            || key == Keys.D7
            || key == Keys.D8
            || key == Keys.D9
            || key == Keys.NumPad0
            || key == Keys.NumPad1
            || key == Keys.NumPad2
            || key == Keys.NumPad3
            || key == Keys.NumPad4
            || key == Keys.NumPad5
            || key == Keys.NumPad6
            || key == Keys.NumPad7
            || key == Keys.NumPad8
            || key == Keys.NumPad9);
        }

        /// <summary>
        /// Matches the 26 letter keys A to Z; the caller passes KeyCode, so modifier bits are
        /// already removed.
        /// </summary>
        private static Boolean _isLetter(Keys key)
        {
            return (key == Keys.A
            || key == Keys.B
            || key == Keys.C
            || key == Keys.D
            || key == Keys.E
            || key == Keys.F
            || key == Keys.G
            || key == Keys.H
            || key == Keys.I
            || key == Keys.J
            || key == Keys.K
            || key == Keys.L
            || key == Keys.M
            || key == Keys.N
            || key == Keys.O
            || key == Keys.P
            || key == Keys.Q
            || key == Keys.R
            || key == Keys.S
            || key == Keys.T
            || key == Keys.U
            || key == Keys.V
            || key == Keys.W
            || key == Keys.X
            || key == Keys.Y
            || key == Keys.Z);
        }

        /// <summary>
        /// Uses the enum name of the button and the client coordinates carried by the event.
        /// </summary>
        private static string GetMouseEventArgsString(MouseEventArgs args)
        {
            return "Button=" + args.Button.ToString() + " , X=" + args.X.ToString() + " , Y=" + args.Y.ToString() ;
        }

        private static string GetCancelEventArgsString(  CancelEventArgs args)
        {
            return "Cancel=" + args.Cancel.ToString();
        }

        /// <summary>
        /// The digit test gets KeyData, which keeps modifier bits, while the letter test and the
        /// fallback use KeyCode. Plain 5 logs the digit label and Shift+A logs the letter label.
        /// Shift+5 fails the digit test, fails the letter test, and logs "D5". Other keys log their
        /// KeyCode name, such as "Enter".
        /// </summary>
        private static string GetPreviewKeyDownEventArgsString(PreviewKeyDownEventArgs args)
        {
            string l_key;
            if (_isDisit(args.KeyData))
            {
                l_key = "数字";
            }
            else if (_isLetter(args.KeyCode))
            {
                l_key = "英字";
            }
            else
            {
                l_key = args.KeyCode.ToString();
            }

            return l_key;
        }

        private static string GetCheckStateString(CheckState state)
        {
            return "CheckState=" + state.ToString() ;
        }

        /// <summary>
        /// Starts empty, so RemarkKind.None and any unhandled value return "".
        /// </summary>
        private static string GetRemarkKindString(RemarkKind kind, Control targetControl)
        {
            String l_remark = String.Empty;

            switch (kind)
            {
                case RemarkKind.Text:
                    l_remark = "Text=" + targetControl.Text;
                    break ;

                case RemarkKind.ImeMode:
                    l_remark = "ImeMode=" + targetControl.ImeMode .ToString();
                    break ;

                case RemarkKind.DrawGridTopLeft:
                    // The type test keeps the cast from failing; for a non-grid control the case
                    // leaves the remark empty.
                    if (targetControl is SSDrawDataGrid)
                    {
                        l_remark = "TopLeft.X=" + (targetControl as SSDrawDataGrid).TopLeft.X.ToString() + " ,TopLeft.Y=" + (targetControl as SSDrawDataGrid).TopLeft.Y.ToString();
                    }
                    break;

                case RemarkKind.DrawGridCurrentCell:
                    if (targetControl is SSDrawDataGrid)
                    {
                        // CurrentCell is the grid's current cell, read at the time of logging, for
                        // example "CurrentCell.X=0 , CurrentCell.Y=2".
                        l_remark = "CurrentCell.X=" + (targetControl as SSDrawDataGrid).CurrentCell.X.ToString() + " , CurrentCell.Y=" + (targetControl as SSDrawDataGrid).CurrentCell.Y.ToString();
                    }
                    break;
            }

            return l_remark;
        }

        /// <summary>
        /// Only CancelEdit is recorded; the node and the edited label text are not.
        /// </summary>
        private static string GetNodeLabelEditEventArgsString( NodeLabelEditEventArgs args)
        {
            return "CancelEdit=" + args.CancelEdit.ToString();
        }

        private static string GetRadioCheckedString( Boolean radiobuttonChecked)
        {
            return "Checked=" + radiobuttonChecked.ToString();
        }

        private static string GetSSFunctionClickEventArgsString( SSFunctionClickEventArgs args)
        {
            return "ButtonNo=" + args.ButtonNo.ToString();
        }

        /// <summary>
        /// NewValue is the CheckState the item is about to take, for example "Index=2 ,
        /// NewValue=Checked".
        /// </summary>
        private static string GetItemCheckEventArgsString(ItemCheckEventArgs args)
        {
            return "Index=" + args.Index.ToString() + " , NewValue=" + args.NewValue.ToString();
        }

        private static string GetCellPosString(Point pos)
        {
            return "X=" + pos.X.ToString() + " , Y=" + pos.Y.ToString();
        }

        /// <summary>
        /// The label is "Cancel=" as in GetCancelEventArgsString, but the value comes from
        /// IsCancel.
        /// </summary>
        private static string GetSSDrawGridCancelEventArgsString(SSDrawGridCancelEventArgs args)
        {
            return "Cancel=" + args.IsCancel.ToString();
        }

        private static string GetSSDrawDataGridItemReorderCompleteEventArgsString(SSDrawDataGridItemReorderCompleteEventArgs args)
        {
            return "DragBeginCellPos.X=" + args.DragBeginCellPos.X.ToString() + " , DragBeginCellPos.Y=" + args.DragBeginCellPos.Y.ToString() + " , DestCellIndex=" + args.DestCellIndex.ToString();
        }
        #endregion


    }
}
