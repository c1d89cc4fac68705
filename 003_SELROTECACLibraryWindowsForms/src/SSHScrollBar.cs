/*
 * Horizontal scroll bar that writes an operation log entry through InternalLogCollectHelper for
 * each overridden event. Most handlers log before calling the base handler, so the entry comes
 * before any subscriber runs. Click, MouseDown, PreviewKeyDown and Scroll pass true as the third
 * argument, while Enter, Leave, Validated and Validating pass false. MouseDown, PreviewKeyDown and
 * Validating also hand their event arguments to the log.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SELROTEC.ACLibrary.Utility;
using SELROTEC.ACLibrary.Utility.Log;
using System.ComponentModel;
using System.Drawing.Design;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// HScrollBarクラスにイベント外部出力機能とツールボックスイメージを追加するクラス
    /// </summary>
    [ToolboxBitmap(typeof(HScrollBar))]
    public class SSHScrollBar : HScrollBar
    {
        /// <summary>
        /// クリックされたとき発生する
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Click", this, true);
            base.OnClick(e);
        }

        /// <summary>
        /// フォーカスを得た直後
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        /// <summary>
        /// フォーカスを失った直前
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        /// <summary>
        /// マウスボタンが押えられたとき
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The MouseEventArgs go to the log with the entry, so button and position data are
            // available to it.
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// PreviewXXイベント
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// フォーカスを失った後、検証が完了したとき発生する
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);
        }

        /// <summary>
        /// 検証を行うとき発生する
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
             // Unlike the other handlers, the base runs first, so Validating subscribers have
             // already run and any Cancel they set is in the arguments that are logged.
             base.OnValidating(e);

            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

        /// <summary>
        /// スクロール動作で発生
        /// </summary>
        protected override void OnScroll(ScrollEventArgs e)
        {
            // Scroll is raised for each step of a thumb drag or arrow press, so one gesture can
            // produce many entries.
            InternalLogCollectHelper.OutputOperationLog("Scroll", this, true);
            base.OnScroll(e);
        }
    }
}
