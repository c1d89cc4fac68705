/*
 * Wraps SSContextMenuStrip as this system's context menu and gives it a private component
 * container. Both constructors create that container through InitializeComponent. The constructor
 * that takes a container first registers the menu with it, so the menu is disposed along with its
 * owner. Dispose releases the private container and then defers to the base class.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// コンテキストメニューコントロールクラス
    /// </summary>
    public class ACContextMenuStrip : ACLibrary.Windows.Forms.SSContextMenuStrip {

        #region 全般

        /// <summary>
        /// デザイナによって生成された変数
        /// </summary>
        private Container components = null;

        /// <summary>
        /// 指定したコンテナーを使用して、ACContextMenuStrip クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="container">このコンポーネントを表す IContainer。</param>
        public ACContextMenuStrip(System.ComponentModel.IContainer container) {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// ACContextMenuStrip クラスのインスタンスを初期化します。
        /// </summary>
        public ACContextMenuStrip() {
            InitializeComponent();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing) {

            // When disposing is false, as on a finalizer call, managed members such as the
            // container are left alone.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer用

        #region InitializeComponent

        /// <summary>
        /// デザイナ サポート用メソッド。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion

    }

}
