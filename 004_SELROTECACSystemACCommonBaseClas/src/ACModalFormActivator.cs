using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    /// <summary>
    /// モーダル表示中のフォームを前面に保つ
    /// </summary>
    /// <remarks>
    /// 登録されたフォームのいずれかがアクティブになった時、それより後に登録されたフォームで
    /// モーダル表示中のものがあれば、そのフォーム(最も新しく登録されたもの)をアクティブにする。
    /// モーダル表示中に開かれたモードレスのフォームは、そのまま操作できる。
    /// タスクバー等から背後のフォームを選択しても、モーダルフォームが隠れないようにするため。
    /// </remarks>
    internal static class ACModalFormActivator
    {
        /// <summary>
        /// 登録されたフォーム(登録順)
        /// </summary>
        private static readonly List<Form> _forms = new List<Form>();

        /// <summary>
        /// 排他用オブジェクト
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// フォームを監視対象に登録する
        /// </summary>
        /// <param name="form">対象フォーム</param>
        internal static void AddFormActivatorInner(Form form)
        {
            if (form == null)
                return;

            lock (_syncRoot)
            {
                if (_forms.Contains(form))
                    return;

                _forms.Add(form);
            }

            form.Activated += new EventHandler(Form_Activated);
            form.Disposed += new EventHandler(Form_Disposed);
        }

        /// <summary>
        /// 登録フォームがアクティブになった時、モーダル表示中の別フォームをアクティブにする
        /// </summary>
        private static void Form_Activated(object sender, EventArgs e)
        {
            Form activated = sender as Form;
            if (activated == null)
                return;

            Form modalForm = GetModalForm(activated);
            if (modalForm != null && modalForm != activated)
            {
                modalForm.Activate();
            }
        }

        /// <summary>
        /// 破棄されたフォームを監視対象から外す
        /// </summary>
        private static void Form_Disposed(object sender, EventArgs e)
        {
            Form form = sender as Form;
            if (form == null)
                return;

            form.Activated -= new EventHandler(Form_Activated);
            form.Disposed -= new EventHandler(Form_Disposed);

            lock (_syncRoot)
            {
                _forms.Remove(form);
            }
        }

        /// <summary>
        /// 指定フォームより後に登録されたフォームのうち、同じスレッドでモーダル表示中の最も新しいものを取得する
        /// </summary>
        private static Form GetModalForm(Form activated)
        {
            Form[] forms;
            int activatedIndex;
            lock (_syncRoot)
            {
                forms = _forms.ToArray();
                activatedIndex = _forms.IndexOf(activated);
            }

            for (int i = forms.Length - 1; i > activatedIndex; i--)
            {
                Form form = forms[i];
                if (form.IsDisposed || form.Disposing || !form.IsHandleCreated)
                    continue;

                if (form.InvokeRequired)
                    continue;

                if (form.Modal && form.Visible)
                    return form;
            }

            return null;
        }
    }
}
