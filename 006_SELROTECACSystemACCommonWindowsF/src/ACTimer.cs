/*
 * Component wrapper over SSTimer that owns a Container for designer-created components and
 * disposes it along with itself. Both constructors create that container.
 */
using System.Windows.Forms;
using System.ComponentModel;

using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACTimer : SSTimer
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// コンテナが指定されるコンストラクタ
        /// </summary>
        public ACTimer(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows フォーム コンストラクタ サポートに必要です。
            ///
            container.Add(this);
            // The container overload first registers this timer with the given container, so that
            // container disposes it along with its other components.
            InitializeComponent();
        }

        public ACTimer() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion        
        
    }
}
