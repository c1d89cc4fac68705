/*
 * User control that keeps a display-only flag for itself and a separate flag about its parent,
 * neither shown in the property grid nor written into designer code. Assigning DisplayOnly,
 * directly or through SetChildDisplayOnly, records the value, hands it to
 * SSDisplayOnlyParentControlUtils.SetDisplayOnly and then adjusts ParentDisplayOnly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>お客様に最適化するための拡張を施したUserControlコントロールです。</summary>
    [ToolboxBitmap(typeof(UserControl))]
    public class SSUserControl : UserControl, SSIDisplayOnlyParentControl
    {
        /// <summary>表示専用設定かを保持しています。</summary>
        private bool _displayOnly;

        /// <summary>親が表示専用設定かを保持しています。</summary>
        private bool _parentDisplayOnly = true;

        /// <summary>子コントロールの表示専用設定を設定します。</summary>
        /// <param name="displayOnly">true -> 表示専用として取扱いを行う</param>
        public void SetChildDisplayOnly(bool displayOnly)
        {
            // Routed through the property so that propagation and the parent-flag update happen
            // here too.
            this.DisplayOnly = displayOnly;
        }

        /// <summary>表示専用設定を取得/設定します。</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisplayOnly
        {
            get { return this._displayOnly; }
            set
            {
                this._displayOnly = value;

                SSDisplayOnlyParentControlUtils.SetDisplayOnly(this, this._displayOnly);

                // Switching on sets ParentDisplayOnly to false only while
                // NowChangeParentDisplayOnly is false, and otherwise leaves it alone; switching
                // off sets it back to true, its starting value.
                if (value == true && SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly == false)
                {
                    this.ParentDisplayOnly = false;
                }
                else if (value == false)
                {
                    this.ParentDisplayOnly = true;
                }
            }
        }

        /// <summary>親コントロール=パネルの表示専用設定を取得/設定します。</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ParentDisplayOnly
        {
            get { return this._parentDisplayOnly; }
            set { this._parentDisplayOnly = value; }
        }
    }
}
