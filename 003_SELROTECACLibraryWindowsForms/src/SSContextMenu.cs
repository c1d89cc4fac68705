using System.Windows.Forms;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// <see cref="System.Windows.Forms.ContextMenu"/> の継承元
    /// </summary>
    [ToolboxBitmap(typeof(ContextMenu))]
    public class SSContextMenu : ContextMenu
    {
        #region 追加ここから
        /// <summary>
        /// Needed alongside the array constructor so that a parameterless instance can still be
        /// created.
        /// </summary>
        public SSContextMenu() { }

        /// <summary>
        /// コンストラクタです。
        /// 標準のコンストラクタでは ContextMenu(Item ...) を呼び出せないので呼び出せるようにします。
        /// </summary>
        /// <param name="item"></param>
        public SSContextMenu(MenuItem[] item) : base(item) { }
        #endregion 追加ここまで
    }
}
