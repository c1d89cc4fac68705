/*
 * FlowLayoutPanel subclass that shows the standard toolbox icon. It creates a component container
 * in InitializeComponent and releases that container in Dispose.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [System.Drawing.ToolboxBitmap(typeof(FlowLayoutPanel))]
    public class SSFlowLayoutPanel : FlowLayoutPanel
    {
        private System.ComponentModel.IContainer components;

        public SSFlowLayoutPanel()
        {
            InitializeComponent();
        }

        public SSFlowLayoutPanel(IContainer container)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not when the object is
            // finalized.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Visual Studio 作成のコード

        /// <summary>
        /// Creates the container that Dispose later releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }

}
