/*
 * A 50 ms WinForms timer ticks on the UI thread while a modal loop pumps messages, and each tick
 * scans the open forms for a visible match. The IDisposable handed back is the timer itself.
 * Disposing it stops the wait, and the tick also disposes it once it acts or gives up.
 */
using System;
using System.Windows.Forms;

namespace SELROTEC.Tests.BaseClass
{
    /// <summary>モーダル表示された画面をタイマーで探して操作する</summary>
    internal static class FormDriver
    {
        /// <summary>
        /// 条件に合う可視の画面が現れたら action を実行する。5秒で見つからなければ条件に合うモーダル画面だけを閉じる。
        /// 待つのは破棄されるまで:操作する処理を using で囲む。
        /// </summary>
        public static IDisposable WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += delegate
            {
                ticks++;
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && match(f))
                    {
                        // Disposed before the action, so a modal loop that the action starts
                        // cannot fire this tick again and act twice.
                        timer.Dispose();
                        action(f);
                        return;
                    }
                }
                // 100 ticks at 50 ms is about five seconds.
                if (ticks > 100)
                {
                    timer.Dispose();
                    // Copies OpenForms first because closing a form removes it from that
                    // collection during enumeration.
                    foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                        if (f.Modal && match(f)) f.Close();
                }
            };
            timer.Start();
            return timer;
        }

        public static IDisposable WhenShown(string name, Action<Form> action)
        {
            // Matches Form.Name, not the type name.
            return WhenShown(f => f.Name == name, action);
        }

        /// <summary>画面上のコントロールを名前で探す</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Uses the first match found at any depth; indexing throws if no control has that
            // name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void Pump()
        {
            // Five DoEvents passes handle whatever messages are already queued, such as those from
            // Show.
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }
    }
}
