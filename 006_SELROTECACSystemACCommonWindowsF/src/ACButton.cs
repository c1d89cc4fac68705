/*
 * Button that reports a default size of 89 by 25 pixels; this is the size used when no Size is
 * assigned.
 */
namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    using System.Drawing;

    using SELROTEC.ACLibrary.Windows.Forms;
    /// <summary>
	/// Acコントロール ボタン
	/// </summary>
	public class ACButton : SSButton
	{
        /// <summary>
        /// デフォルトの大きさを取得します。
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(89, 25);
            }
        }
    }
}
