using System.Windows.Forms;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// <see cref="System.Windows.Forms.Control"/> 用 ユーティリティー クラスです。<p></p>
    /// （このクラスのメソッドは、 <see cref="System.Windows.Forms.Control"/>
    /// をすべて継承しているコントロール用のメソッドですが、 <see cref="System.Windows.Forms.Control"/>
    /// だけに割り当てはしないことにしました。）
    /// </summary>
    public class SSControlUtils
    {
        private SSControlUtils() { }

        /// <summary>
        /// 指定コントロールにキーを送信する
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="key">キー</param>
        public static void SendKey(Control control, Keys key)
        {
            // WM_KEYDOWN
            UnsafeNativeMethods.SendMessage(control.Handle, 256, (int)key, 0);
            // WM_KEYUP
            UnsafeNativeMethods.SendMessage(control.Handle, 257, (int)key, 0);
        }
    }
}
