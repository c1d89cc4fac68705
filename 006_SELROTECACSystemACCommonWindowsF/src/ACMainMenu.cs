using System.ComponentModel;
using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// システム共通のメインメニューを表示するコントロールです。
	/// </summary>
	public class ACMainMenu : SSMainMenu
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components;

        /// <summary>
        /// コンテナを指定してエイリアスクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="container">メンバコレクションに対して格納と削除を行う
        /// <see cref="IContainer"/>。</param>
        public ACMainMenu(IContainer container) : base()
		{
			// Registering with the container means the container's disposal also disposes this
			// menu.
			container.Add(this);
			InitializeComponent();
		}

        /// <summary>
        /// メニュー項目を指定してエイリアスクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="items"><see cref="MenuItem"/> の配列。</param>
        public ACMainMenu(MenuItem[] items)
            : base(items)
        {
        }

        /// <summary>
        /// 既定のエイリアスクラスの新しいインスタンスを初期化します。
        /// </summary>
        public ACMainMenu()
            : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに対するクリーンアップを実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{	
				if(components != null)
				{		
					components.Dispose();
				}				
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ACMainMenu
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
