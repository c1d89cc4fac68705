using System.ComponentModel;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// ツールバーを表すコントロールです。
    /// </summary>
    public class ACToolStrip : ACLibrary.Windows.Forms.SSToolStrip {

        #region 全般

        /// <summary>
        /// デザイナによって生成された変数
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// ACToolStrip クラスのインスタンスを初期化します。
        /// </summary>
        public ACToolStrip()
            : base(){
            // The components container is created on every construction path, so Dispose can
            // release it.
            InitializeComponent();
        }

        /// <summary>
        /// 指定した System.Windows.Forms.ToolStrip を使用して、ACToolStrip クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="items">新しい示したコードを System.Windows.Forms.ToolStrip.Items コレクション。 NULL する可能性があります。</param>
        public ACToolStrip(ToolStripItem[] items)
            : base(items) {
            // Same setup as the parameterless constructor, after the base has taken the items.
            InitializeComponent();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing){
            // The components container is disposed only on an explicit Dispose, not during
            // finalization.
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
