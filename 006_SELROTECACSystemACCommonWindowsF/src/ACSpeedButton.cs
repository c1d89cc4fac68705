/*
 * Subclass of SSSpeedButton whose only change is a default size of 89 by 25 pixels for newly
 * created instances.
 */
using System.Windows.Forms;
using System.Drawing;

using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACSpeedButton : SSSpeedButton
    {
        /// <summary>
        /// デフォルトサイズを取得します。
        /// </summary>
        protected override Size DefaultSize
        {
        	get
        	{
                return new Size(89, 25);
        	}
        }

        public ACSpeedButton()
            : base()
        {
        }
    }
}
