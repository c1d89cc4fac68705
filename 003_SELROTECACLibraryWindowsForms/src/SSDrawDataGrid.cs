/*
 * Binds a list data source to the owner-drawn base grid, putting each record on a row (vertical)
 * or a column (horizontal) and each SSDrawDataGridItem on the other axis. SetDataBinding clears
 * the old state, takes a CurrencyManager from the BindingContext, reads item properties, generates
 * missing grid items and sizes the grid. After that, the ListChanged and PositionChanged handlers
 * and DoGridChanged keep the counts and the current record in step in both directions. Drawing
 * hooks fill panels and labels through PropertyDescriptors. Validation overrides add a template
 * new record through AddNewRecord and remove it when it is abandoned, and later regions handle
 * read-only sorting, checkboxes, fixed-number scrolling, header drag reordering and logging.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Util;
using System.Drawing.Design;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// カスタムデータグリッドコントロールクラス
	/// </summary>
	/// <remarks>
	/// データソースの編集、グリッドイベント処理は、プログラム側で記述する事を基本とします
	/// </remarks>
	[Serializable(), DesignTimeVisible(true), ToolboxItem(true)]
	[ComplexBindingProperties("DataSource", "DataMember")]
	public class SSDrawDataGrid : SSDrawGrid, ISupportInitialize
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// ISupportInitialize.EndInit() が実行されたかどうかの値
		/// </summary>
		private bool _IsEndInit = false;

		/// <summary>
		/// コントロールを初期化中かどうかの値
		/// </summary>
		private static bool _gridInitializing = false;

		/// <summary>
		/// 列情報コレクション
		/// </summary>
		private SSDrawDataGridItems _GridItems;

		/// <summary>
		/// グリッド表示方向
		/// </summary>
		private SSDrawDataGridBindDirection _BindDirection;

		/// <summary>
		/// データのソース
		/// </summary>
		private object _DataSource;

		/// <summary>
		/// データソース取得時のメンバー
		/// </summary>
		private string _DataMember = string.Empty;

		/// <summary>
		/// データリストアイテム型
		/// </summary>
		private Type _ListItemType;

		/// <summary>
		/// バインド管理オブジェクト
		/// </summary>
		private CurrencyManager FCurrencyManager;

		/// <summary>
		/// データリストアイテムのプロパティ一覧
		/// </summary>
		private PropertyDescriptorCollection FProperties;

		/// <summary>
		/// バインドリスト
		/// </summary>
		private IBindingList FBindingList;

		/// <summary>
		/// 入力中の新規追加レコード
		/// </summary>
		private object FNewRecord;

		/// <summary>
		/// SetDraw イベントの発生方法
		/// </summary>
		private SSDrawDataGridSetDrawEventMode _SetDrawEventMode;

		/// <summary>
		/// グリッド検証開始イベント処理中かどうか
		/// </summary>
		private bool NowGridValidating;

		/// <summary>
		/// グリッド検証完了イベント処理中かどうか
		/// </summary>
		private bool NowGridValidated;

		/// <summary>
		/// ヘッダクリック時にソートするかどうか
		/// </summary>
		private bool _AllowSort = true;

		/// <summary>
		/// チェックボックス操作方法
		/// </summary>
		private SSDrawDataGridCheckBoxMode _CheckBoxMode = SSDrawDataGridCheckBoxMode.FollwReadOnly;

		/// <summary>
		/// 列／行（GridItem）の移動を可能にするかどうか
		/// </summary>
		private bool _allowGridItemReorder;

		/// <summary>
		/// 列／行（GridItem）移動中の半透明イメージの背景色
		/// </summary>
		private Color _gridItemReorderColor = SystemColors.ControlDarkDark;

		/// <summary>
		/// 列／行（GridItem）移動中の半透明イメージの文字色
		/// </summary>
		private Color _gridItemReorderForeColor = SystemColors.HighlightText;

		/// <summary>
		/// ドラッグを開始した見出しセルの座標
		/// </summary>
		private Point _dragItemStartCellPos = Point.Empty;

		/// <summary>
		/// 見出し列／行をドラッグ中かどうか
		/// </summary>
		private bool _isNowDragItem;

		/// <summary>
		/// ドラッグ中の見出し列／行の画像
		/// </summary>
		private Bitmap _dragItemImage;

		/// <summary>
		/// 描画用の空のパネル
		/// </summary>
		private SSDrawPanel _dummyPanel;


		/// <summary>
		/// コントロール初期化時処理
		/// </summary>
		public SSDrawDataGrid(IContainer container)
		{
			InitializeComponent();
			// InitGrid builds the GridItems collection through the overridable CreateGridItems and
			// raises the static initializing flag, which OnHandleCreated or host_LoadComplete
			// clears later.
			InitGrid();
		}

		/// <summary>
		/// コントロール初期化時処理
		/// </summary>
		public SSDrawDataGrid()
			: base()
		{
			InitializeComponent();
			// Same setup as the container constructor, so both creation paths start with an empty
			// item collection and the initializing flag raised.
			InitGrid();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Each grid item is disposed together with the grid, so items handed to this grid
				// must not be used by a grid that outlives it.
				for (int i = 0; i < this.GridItems.Count; i++)
				{
					SSDrawDataGridItem item = this.GridItems[i];
					item.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// グリッド初期化
		/// </summary>
		private void InitGrid()
		{
            // _gridInitializing is static, so every SSDrawDataGrid instance reads and writes the
            // same flag through GridInitializing. It stays true until a handle is created outside
            // a loading designer, or until the designer's LoadComplete fires.
            _gridInitializing = true;
			_GridItems = this.CreateGridItems();
		}

		/// <summary>
		/// SSDrawDataGridItemsインスタンス生成
		/// </summary>
		protected virtual SSDrawDataGridItems CreateGridItems()
		{
			// Subclasses can override this to supply a derived collection type. It is called once
			// per instance from InitGrid, before any binding exists.
			return new SSDrawDataGridItems(this);
		}

		#region ISupportInitialize メンバ

		/// <summary>
		/// 初期化開始
		/// </summary>
		public void BeginInit()
		{
			// BeginInit only clears the flag. While the flag is false, the DataSource, DataMember
			// and BindDirection setters store values without binding, so designer-generated code
			// can assign them in any order.
			_IsEndInit = false;
		}

		/// <summary>
		/// 初期化終了
		/// </summary>
		public void EndInit()
		{
			// Binding is deferred until here. At run time with a non-null source, the stored
			// source, member, item type and direction are applied in a single SetDataBinding call;
			// in design mode, items are built by ChangeDataBindProperty instead.
			if (this.IsDesignMode() == false && _DataSource != null)
			{
				SetDataBinding(_DataSource, _DataMember, _ListItemType, _BindDirection);
			}

			// Column widths (or row heights) are applied even when nothing was bound, so No,
			// FixedNo and State items declared in the designer still get their fixed sizes.
			SetGridColRowSize();

			// The flag is set last, so later property changes rebind immediately and a newly
			// assigned DataSource clears DataMember.
			_IsEndInit = true;
		}

		#endregion

		#region 設計中の情報取得
		
		/// <summary>
		/// Caches the IsDesignMode result for the life of the instance; null means the question has
		/// not been decided yet.
		/// </summary>
		private Boolean? saveDesingMode = null;

		/// <summary>
		/// デザインモードかどうかを取得する
		/// </summary>
		/// <returns>デザインモードのときtrue/実行時はfalse</returns>
        /// <remarks>
        /// 《注意》web.config にセキュリティポリシーの記載がない場合、Diagnostics.Process.GetCurrentPrecess が失敗するのでその場合は無視する
        /// </remarks>
		internal Boolean IsDesignMode()
		{
			// The first call decides the answer; later calls return the cached value without
			// checking DesignMode or the process again.
			if (saveDesingMode.HasValue)
			{
				// 結果が保存されていれば、保存された結果を返す
				return saveDesingMode.Value;
			}

            // DesignModeで判定
            if (this.DesignMode)
            {
                saveDesingMode = true;
                return true;
            }

            // Exceptions from reading the process are swallowed, so such a failure ends with false
            // being cached and the grid running in run-time mode.
            try
            {
                // 現在実行中のVSの判定
                string myProcessName = Process.GetCurrentProcess().ProcessName;
                // This is reached only when DesignMode is false. A host process named devenv,
                // compared without regard to case, is still treated as design time.
                if (string.Compare(myProcessName, "devenv", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    saveDesingMode = true;
                    return true;
                }
            }
            catch
            {
                // NOP
            }

			// 最後にここまで来たら、プロセスもVSではないため、実行モードと判定し結果を保存する
			saveDesingMode = false;
			return false;
		}

		/// <summary>
		/// ロード中かどうかを取得する
		/// </summary>
		/// <returns>ロード中のときtrue/実行時はfalse</returns>
		internal Boolean IsLoading()
		{
			// At run time GetService finds no designer host and this returns false, so only a
			// designer that is still deserializing the form reports loading.
			IDesignerHost host = GetDesignerHost();
			if (host == null)
			{
				return false;
			}
			return host.Loading;
		}

		/// <summary>
		/// IDesignerHostを取得する
		/// </summary>
		/// <returns>失敗したときはnullを返す</returns>
		private IDesignerHost GetDesignerHost()
		{
			// GetService goes through the control's Site, so an unsited control gets null, and
			// callers treat that as run time.
			return this.GetService(typeof(IDesignerHost)) as IDesignerHost;
		}

		/// <summary>
		/// ハンドル作成時イベント
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			// Base handling runs first so the handle exists before the designer host is queried.
			base.OnHandleCreated(e);

			IDesignerHost host = GetDesignerHost();
			// With no designer host, the control is being created at run time, so the shared flag
			// is cleared right away.
			if (null == host)
			{
                // 実行中のコントロール初期化なのでロード処理なし
				_gridInitializing = false;
				return;
			}

			// If the designer has already finished loading, nothing more will be deserialized, so
			// the flag can be cleared now.
			if (false == IsLoading())
			{
                // デザイナ初期化完了なのでロード処理なし
                _gridInitializing = false;
				return;
			}

            // デザイナ・コントロールの初期化終了割り込み
			host.LoadComplete += new EventHandler(host_LoadComplete);
		}

		/// <summary>
        /// フォームの初期化処理完了時に発生するイベント
		/// </summary>
		void host_LoadComplete(object sender, EventArgs e)
		{
            // フォーム初期化処理完了時はロード中とコントロールは判定しない
            _gridInitializing = false;
            // コントローラ初期化処理割り込み終了
			IDesignerHost host = GetDesignerHost();
			if (host != null)
			{
				// Detaching stops the host from calling back into this grid on later loads and
				// from keeping a reference to it.
				host.LoadComplete -= host_LoadComplete;
			}
		}

        /// <summary>
        /// コントロールを初期化中の場合はtrue
        /// </summary>
		internal static bool GridInitializing { get { return _gridInitializing; } }
		#endregion

		#region パブリックプロパティ
		/// <summary>
		/// 列情報コレクション
		/// </summary>
		[Description("列情報コレクション")]
		[Category("列表示")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SSDrawDataGridItems GridItems
		{
			get
			{
				// Read-only reference. The collection is created once in InitGrid, and its
				// contents are serialized by the designer because of the Content visibility
				// attribute.
				return _GridItems;
			}
		}

		/// <summary>
		/// グリッド表示方向
		/// </summary>
		[DefaultValue(SSDrawDataGridBindDirection.Vertical)]
		public SSDrawDataGridBindDirection BindDirection
		{
			get
			{
				return _BindDirection;
			}
			set
			{
				// An equal value returns early, so re-assigning the current direction does not
				// trigger a rebind.
				if (_BindDirection == value)
				{
					return;
				}
				
				_BindDirection = value;

				// Changing direction swaps which axis holds records, so a rebind through
				// ChangeDataBindProperty recounts rows and columns and remaps indexes.
				ChangeDataBindProperty();
			}
		}

		/// <summary>
		/// データのソース
		/// </summary>
		[AttributeProvider(typeof(IListSource))]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public object DataSource
		{
			get
			{
				return _DataSource;
			}
			set
			{
				// This is a reference comparison. After initialization, assigning a new source clears
				// DataMember, because a member path only makes sense for the source it was chosen for.
				// During initialization DataMember is kept, since it may be assigned first.
				if (_DataSource == value)
				{
					return;
				}
				_DataSource = value;
			
				if (_IsEndInit)
				{
					_DataMember = string.Empty;
				}

				// At run time a rebind happens only after EndInit; in design mode, grid items are
				// generated from the new source instead.
				ChangeDataBindProperty();
			}
		}

		/// <summary>
		/// データソース取得時のメンバー
		/// </summary>
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		public string DataMember
		{
			get
			{
				return _DataMember;
			}
			set
			{
				// Null is turned into an empty string, so the comparison below and the path
				// building in SetInputControlBinding never see null.
				if (value == null)
				{
					value = string.Empty;
				}
				if (_DataMember == value)
				{
					return;
				}

				_DataMember = value;

				ChangeDataBindProperty();
			}
		}
		#endregion

		#region グリッド情報初期化処理
		/// <summary>
		/// データソース・データメンバー設定変更時処理
		/// </summary>
		private void ChangeDataBindProperty()
		{
			// In design mode no CurrencyManager or event wiring is kept. Only grid items are
			// created, so the designer can serialize them.
			if (this.IsDesignMode())
			{
				MakeGridItemsInDesign();
				return;
			}

			// Before EndInit nothing is bound; EndInit later performs a single binding with
			// whatever values have been set by then.
			if (_IsEndInit)
			{
				SetDataBinding(_DataSource, _DataMember, _ListItemType, _BindDirection);
			}
		}

		/// <summary>
		/// データソース設定処理
		/// </summary>
		/// <param name="dataSource">データ格納元</param>
		/// <param name="dataMember">データの取得方法</param>
		/// <param name="listItemType">データリストアイテム型名(ItemType)</param>
		/// <param name="direction">表示方法</param>
		public void SetDataBinding(object dataSource, string dataMember, Type listItemType, SSDrawDataGridBindDirection direction)
		{
			try
			{
				// ResetBinding also clears _DataSource and _DataMember. Callers that pass those
				// fields (EndInit, ChangeDataBindProperty, BindingList_ListChanged) therefore
				// depend on the arguments having been read before this call.
				ResetBinding();

				// The direction is stored before SetBinding and SetGridCount, because the counts
				// and every index mapping depend on it.
				_BindDirection = direction;

				SetBinding(dataSource, dataMember, listItemType);

				// Counts are set even when no manager was obtained, leaving one blank record row
				// or column so the grid is never empty.
				SetGridCount();

				// With a null source or no BindingContext, the method stops here, and the finally
				// block still repaints.
				if (FCurrencyManager == null)
				{
					return;
				}

				SetGridColRowSize();

				// バインドコントロール設定処理
				if (this.ReadOnly == false)
				{
					// Input controls get bindings only in editable mode; the ReadOnly setter adds
					// or removes them when the mode changes later.
					SetInputControlBinding();
				}
				
				// The scroll origin moves to the first non-fixed cell and the current cell to the
				// first data cell after the headers. For example, HeaderCols 1 and HeaderRows 1
				// put the current cell at (1,1).
				this.TopLeft = new Point(this.FixedCols, this.FixedRows);
				this.CurrentCell = new Point(this.HeaderCols, this.HeaderRows);

				// Writes the current cell's record index into the CurrencyManager, so the manager
				// and the grid agree after rebinding.
				AdjustCurrentPosition();
			}
			finally
			{
				// In finally so the grid repaints even after an early return or an exception.
				this.Invalidate();
			}
		}

		/// <summary>
		/// 列幅・行高さ変更処理
		/// </summary>
		private void SetGridColRowSize()
		{
			// Vertical binding sizes columns from the grid item types; horizontal binding leaves
			// row heights as they are.
			if (_BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				SetGridColWidths();
			}
			else
			{
				Debug.Assert(_BindDirection == SSDrawDataGridBindDirection.Horizonal);
				SetGridRowHeights();
			}
		}

		/// <summary>
		/// カレントポジション調整処理
		/// </summary>
		private void AdjustCurrentPosition()
		{
			// Data flows from the grid to the manager here: the manager position is overwritten
			// from CurrentCell whenever they disagree. For example, horizontal with HeaderCols 1,
			// Position 2 and CurrentCell.X 1: currentX is 3, so Position becomes 0.
			if (_BindDirection == SSDrawDataGridBindDirection.Horizonal
				&&FCurrencyManager != null)
			{
				int currentX = FCurrencyManager.Position + this.HeaderCols;
				// A position of -1, as on an empty list, is compared as if it were the first data
				// column.
				if (FCurrencyManager.Position < 0)
				{
					currentX = this.HeaderCols;
				}
				if(currentX != this.CurrentCell.X)
				{
					this.FCurrencyManager.Position = this.CurrentCell.X - HeaderCols;
				}
			}
			if (_BindDirection == SSDrawDataGridBindDirection.Vertical
				&& FCurrencyManager != null)
			{
				// The same rule applies to vertical binding on the Y axis. With HeaderRows 1 and
				// CurrentCell.Y 4, a differing Position becomes 3.
				int currentY = FCurrencyManager.Position + this.HeaderRows;
				if (FCurrencyManager.Position < 0)
				{
					currentY = this.HeaderRows;
				}
				if(currentY != this.CurrentCell.Y)
				{
					this.FCurrencyManager.Position = this.CurrentCell.Y - HeaderRows;
				}
			}
		}

		/// <summary>
		/// プロパティ格納領域リセット処理
		/// (バインド番号、データソース、グリッド情報、バインドオブジェクト)
		/// </summary>
		private void ResetBinding()
		{
			// Handlers are removed before the references are dropped, so the previous list or
			// manager no longer calls back into this grid.
			if (FBindingList != null)
			{
				FBindingList.ListChanged -= BindingList_ListChanged;
			}
			if (FCurrencyManager != null)
			{
				FCurrencyManager.PositionChanged -= FCurrencyManager_PositionChanged;
			}
			_DataSource = null;
			_DataMember = string.Empty;
			_ListItemType = null;
			FCurrencyManager = null;
			FProperties = null;
			FBindingList = null;
			FNewRecord = null;

			// Input-control bindings refer to the old source, so they are cleared along with it.
			ResetInputControlBinding();
		}

		/// <summary>
		/// バインド情報作成処理
		/// </summary>
		private void SetBinding(object dataSource, string dataMember, Type listItemType)
		{
			// The fields are stored before the null checks, so a null source or a missing
			// BindingContext still records the requested values while the manager stays null.
			_DataSource = dataSource;
			_DataMember = dataMember;
			_ListItemType = listItemType;

			if (dataSource == null)
			{
				return;
			}

			if (this.BindingContext == null)
			{
				return;
			}

			// BindingContext returns the same manager for the same source and member pair. The
			// grid therefore shares its position with other controls bound to that pair in the
			// same BindingContext.
			FCurrencyManager = (CurrencyManager)this.BindingContext[dataSource, dataMember];

			if (FCurrencyManager == null)
			{
				return;
			}
			// Resets a manager whose position lies outside the list before any position-based call
			// is made on it.
			CurrencyManagerResume();
			// Removing the handler and then adding it keeps exactly one subscription, even when
			// the same manager is bound again.
			FCurrencyManager.PositionChanged -= FCurrencyManager_PositionChanged;
			FCurrencyManager.PositionChanged += FCurrencyManager_PositionChanged;
			
			// The manager supplies item properties for typed lists. When it yields none, the
			// caller-supplied listItemType provides them instead, if one was given.
			FProperties = FCurrencyManager.GetItemProperties();
			if (FProperties == null || FProperties.Count == 0)
			{
				if (listItemType != null)
				{
					FProperties = TypeDescriptor.GetProperties(listItemType);
				}
			}

			// Only IBindingList sources raise ListChanged and support sorting; with a plain IList,
			// the grid neither refreshes automatically nor sorts.
			FBindingList = FCurrencyManager.List as IBindingList;
			if (FBindingList != null)
			{
				FBindingList.ListChanged -= BindingList_ListChanged;
				FBindingList.ListChanged += BindingList_ListChanged;
			}

			// Grid items are generated only after FProperties is known, because each item's
			// MappingName comes from a property name.
			MakeGridItems();
		}

		/// <summary>
		/// グリッドアイテム作成処理
		/// </summary>
		private void MakeGridItems()
		{
			// Without properties there are no mapping names, so no items are made.
			if (FProperties == null)
			{
				return;
			}

			if (CanBindDataSource() == false)
			{
				return;
			}

			// Existing items, such as those declared in the designer, are kept; one item per
			// property is added only when the collection is empty. For example, records with Id
			// and Name and no declared items yield two items headed "Id" and "Name".
			if (_GridItems.Count == 0)
			{
				for (int i = 0; i < FProperties.Count; i++)
				{
					SSDrawDataGridItem item = new SSDrawDataGridItem();
					item.MappingName = FProperties[i].Name;
					item.HeaderText = item.MappingName;

					_GridItems.Add(item);
				}
			}
		}

		/// <summary>
		/// グリッドアイテム作成処理
		/// </summary>
		private void MakeGridItemsInDesign()
		{
			if (CanBindDataSource() == false)
			{
				return;
			}

			IDesignerHost host = GetDesignerHost();
			if (host == null)
			{
				return;
			}
			// While the designer is deserializing, items from the saved form are still being
			// added, so generating items now would duplicate them.
			if (host.Loading)
			{
				return;
			}

			if (_GridItems.Count == 0)
			{
				// Uses a fresh lookup because FCurrencyManager is not set in design mode.
				// CanBindDataSource above has already confirmed that this lookup yields a
				// CurrencyManager.
				CurrencyManager currencyManager = this.BindingContext[_DataSource, _DataMember] as CurrencyManager;
				PropertyDescriptorCollection props = currencyManager.GetItemProperties();

				for (int i = 0; i < props.Count; i++)
				{
					// Items are created through the designer host so they become sited components
					// that the designer writes into the form's code.
					SSDrawDataGridItem item = (SSDrawDataGridItem)host.CreateComponent(typeof(SSDrawDataGridItem));
					item.MappingName = props[i].Name;
					item.HeaderText = item.MappingName;

					_GridItems.Add(item);
				}
			}
		}

        /// <summary>
        /// データソースを指定可能かどうかを示す値
        /// </summary>
        private bool CanBindDataSource()
        {
            // Returns false whenever no usable list manager exists: a null source, no
            // BindingContext, a result that is not a CurrencyManager, or a list that is a
            // DataViewManager, either directly or behind a BindingSource.
            if (_DataSource == null)
            {
                return false;
            }

            if (this.BindingContext == null)
            {
                return false;
            }

            CurrencyManager currencyManager = (this.BindingContext[_DataSource, _DataMember] as CurrencyManager);
            if(currencyManager == null)
            {
                return false;
            }

            // A DataViewManager list appears when a whole DataSet is bound without a table member.
            // Its entries are table views rather than records, so the grid refuses to build
            // columns from it.
            if (currencyManager.List is DataViewManager)
            {
                return false;
            }

            BindingSource bs = currencyManager.List as BindingSource;
            if(bs != null
                && bs.List is DataViewManager)
            {
                return false;
            }
			
            return true;
        }

		/// <summary>
		/// バインド管理オブジェクトのバインドを再開(エラー状態を解除)する処理
		/// </summary>
		private void CurrencyManagerResume()
		{
			//グリッド外のデータにアクセスする場合はIndexOutOfRange Exceptionが発生するのでIndexは保護しておく
			if (FCurrencyManager.Position < 0 || FCurrencyManager.Position >= FCurrencyManager.Count)
			{
				// Suspending and then resuming resets a manager whose position has moved outside
				// 0..Count-1, for example -1 after the list was emptied, or Count after the last
				// record was removed.
				this.FCurrencyManager.SuspendBinding();
				this.FCurrencyManager.ResumeBinding();
			}
		}

		#endregion

		#region データ変更時処理

		/// <summary>
		/// 参照データリスト変更時処理
		/// </summary>
		void BindingList_ListChanged(object sender, ListChangedEventArgs e)
		{
			// A schema change invalidates FProperties and the generated items, so the grid fully
			// rebinds at run time after EndInit; design mode and initialization skip this.
			if (e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
			{
				if (IsDesignMode() == false && _IsEndInit)
				{
					SetDataBinding(_DataSource, _DataMember, _ListItemType, _BindDirection);
				}
				return;
			}
			else if (e.ListChangedType == ListChangedType.ItemAdded
				||e.ListChangedType == ListChangedType.ItemDeleted
				||e.ListChangedType == ListChangedType.ItemMoved
				||e.ListChangedType == ListChangedType.Reset )
			{
				// Only changes that alter the number of records need new row or column counts;
				// other change types just repaint below.
				SetGridCount();
			}

			this.Invalidate();
		}

		/// <summary>
		/// カレントレコード位置変更時処理
		/// </summary>
		void FCurrencyManager_PositionChanged(object sender, EventArgs e)
		{
			// Data flows from the manager to the grid here, the reverse of AdjustCurrentPosition,
			// so moving the record in another bound control moves the current cell. For example,
			// horizontal with HeaderCols 2 and Position 3 sets CurrentCell.X to 5.
			if (_BindDirection == SSDrawDataGridBindDirection.Horizonal
				&& FCurrencyManager != null)
			{
				int currentX = FCurrencyManager.Position + this.HeaderCols;
				if (FCurrencyManager.Position < 0)
				{
					currentX = this.HeaderCols;
				}

				if (currentX != this.CurrentCell.X)
				{
					this.CurrentCell = new Point(currentX, this.CurrentCell.Y);
				}
			}

			if (_BindDirection == SSDrawDataGridBindDirection.Vertical
				&& FCurrencyManager != null)
			{
				int currentY = FCurrencyManager.Position + this.HeaderRows;
				// Position -1 maps to the first data row, so on an empty list the current cell
				// stays on the blank record row.
				if (FCurrencyManager.Position < 0)
				{
					currentY = this.HeaderRows;
				}

				if (currentY != this.CurrentCell.Y)
				{
					this.CurrentCell = new Point(this.CurrentCell.X, currentY);
				}
			}
		}

		/// <summary>
		/// グリッド列数・行数指定処理
		/// </summary>
		private void SetGridCount()
		{
			// The record count comes from the list, with a minimum of one. For example, vertical
			// with 5 records, 3 items, HeaderRows 1 and HeaderCols 1 gives RowCount 6 and ColCount
			// 4; with no records, RowCount is 2.
			int cnt = 0;
			if (FCurrencyManager != null)
			{
				cnt = FCurrencyManager.List.Count;
			}
			if (cnt == 0)
			{
				cnt = 1;
			}

			int itemCnt = 1;
			if (this.GridItems.Count > 0)
			{
				itemCnt = this.GridItems.Count;
			}

			if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				RowCount = cnt + HeaderRows;
				// The item axis is resized only when items exist; with none, the existing count on
				// that axis is left unchanged.
				if (this.GridItems.Count > 0)
				{
					ColCount = itemCnt + HeaderCols;
				}
			}
			else
			{
				ColCount = cnt + HeaderCols;
				if (this.GridItems.Count > 0)
				{
					RowCount = itemCnt + HeaderRows;
				}
			}
		}

		/// <summary>
		/// 列幅調整処理
		/// </summary>
		private void SetGridColWidths()
		{
			for (int i = 0; i < _GridItems.Count; i++)
			{
				// Stops when the grid has fewer columns than items, so ColWidths is never indexed
				// past ColCount.
				if (i + HeaderCols >= ColCount)
				{
					break;
				}

				SSDrawDataGridItem item = _GridItems[i];

				if (item.ItemType == SSDrawDataGridItemType.No)
				{
					// Only numbering and state items get fixed widths, scaled by ScaleFactor. At a
					// width factor of 1.5, a No column is 54 pixels and a FixedNo or State column
					// is 42; other items keep their current width.
					ColWidths[i + HeaderCols] = Convert.ToInt32(36 * ScaleFactor.Width);
				}
				else if (item.ItemType == SSDrawDataGridItemType.FixedNo)
				{
					ColWidths[i + HeaderCols] = Convert.ToInt32(28 * ScaleFactor.Width);
				}
				else if (item.ItemType == SSDrawDataGridItemType.State)
				{
					ColWidths[i + HeaderCols] = Convert.ToInt32(28 * ScaleFactor.Width);
				}
			}
		}

		/// <summary>
		/// 行高調整処理
		/// </summary>
		private void SetGridRowHeights()
		{
			//大きさ調整なし
		}
		#endregion

		#region データバインド制御処理

		/// <summary>
		/// 入力コントロールデータバインド設定処理
		/// </summary>
		private void SetInputControlBinding()
		{
			// Old bindings are cleared first, so repeated calls never add a second binding to the
			// same control property.
			ResetInputControlBinding();

			if (this._DataSource == null)
			{
				return;
			}

			if (CanBindDataSource() == false)
			{
				return;
			}

			foreach (SSDrawDataGridItem item in _GridItems)
			{
				if (item.InputControl != null)
				{
					string path;

					// The binding path joins the member and the mapping name with a dot, so the
					// bindings resolve to the grid's CurrencyManager. For example, member "Orders"
					// and mapping "Qty" give "Orders.Qty".
					if (_DataMember == "")
					{
						path = item.MappingName;
					}
					else
					{
						path = _DataMember + "." + item.MappingName;
					}

					// Numeric text boxes are bound through DataInt or DataDecimal so the value is
					// exchanged as a number; every other item type binds the Text property.
					if(item.ItemType == SSDrawDataGridItemType.IntTextBox)
					{
						item.InputControl.DataBindings.Add("DataInt", _DataSource, path);
					}
					else if(item.ItemType == SSDrawDataGridItemType.DecimalTextBox)
					{
						item.InputControl.DataBindings.Add("DataDecimal", _DataSource, path);
					}
					else
					{
						item.InputControl.DataBindings.Add("Text", _DataSource, path);
					}
				}
			}
		}

		/// <summary>
		/// 入力コントロールデータバインド解除処理
		/// </summary>
		private void ResetInputControlBinding()
		{
			// Walks every item and clears only those that have an input control, so it can run
			// whether or not anything is bound.
			foreach (SSDrawDataGridItem item in _GridItems)
			{
				if (item.InputControl != null)
				{
					item.InputControl.DataBindings.Clear();
				}
			}
		}
		#endregion

		#region データ情報取得処理

		/// <summary>
		/// データ取得処理(string変換)
		/// </summary>
		/// <param name="itemIndex">グリッドアイテムインデックス番号</param>
		/// <param name="item">アイテムオブジェクト</param>
		/// <param name="format">フォーマット</param>
		/// <returns>データ</returns>
		private string GetItemValue(int itemIndex, object item, string format)
		{
			// itemIndex is a position in GridItems, not a cell coordinate; the item's MappingName
			// selects the property.
			SSDrawDataGridItem gridItem = GridItems[itemIndex];
			if (gridItem == null)
			{
				return string.Empty;
			}

			return GetItemValue(gridItem.MappingName, item, format);
		}

		/// <summary>
		/// データ取得処理(string変換)
		/// </summary>
		/// <param name="itemName">プロパティー名</param>
		/// <param name="item">アイテムオブジェクト</param>
		/// <param name="format">フォーマット</param>
		/// <returns>データ</returns>
		private string GetItemValue(string itemName, object item, string format)
		{
			object val = GetItemValue(itemName, item);
			if (val == null)
			{
				return string.Empty;
			}
			// IFormattable values such as numbers and dates use the item's format string with the
			// application culture; other values use plain ToString. For example, 1234.5 with "N1"
			// becomes "1,234.5" under a culture that groups with commas.
			if (val is IFormattable)
			{
				return ((IFormattable)val).ToString(format, Application.CurrentCulture);
			}
			else
			{
				return val.ToString();
			}
		}

		/// <summary>
		/// データ取得処理
		/// </summary>
		/// <param name="itemIndex">グリッドアイテムインデックス番号</param>
		/// <param name="item">アイテムオブジェクト</param>
		/// <returns>データ</returns>
		private object GetItemValue(int itemIndex, object item)
		{
			SSDrawDataGridItem gridItem = GridItems[itemIndex];
			if (gridItem == null)
			{
				return null;
			}

			return GetItemValue(gridItem.MappingName, item);
		}
		
		/// <summary>
		/// データ取得処理
		/// </summary>
		/// <param name="itemName">プロパティー名</param>
		/// <param name="item">アイテムオブジェクト</param>
		/// <returns>データ</returns>
		private object GetItemValue(string itemName, object item)
		{
			// A null record (a cell with no record behind it) or an unknown property name yields
			// null, which the string overload turns into an empty cell.
			if (item == null)
			{
				return null;
			}
			PropertyDescriptor pd = GetProperty(itemName);
			if (pd == null)
			{
				return null;
			}

			return pd.GetValue(item);
		}

		/// <summary>
		/// プロパティディスクリプタ取得処理
		/// </summary>
		/// <param name="itemName">プロパティー名</param>
		/// <returns>プロパティ一覧</returns>
		private PropertyDescriptor GetProperty(string itemName)
		{
			// Case-insensitive linear search over FProperties, so a MappingName of "qty" matches a
			// property named "Qty". It expects FProperties to have been set by SetBinding.
			for (int i = 0; i < FProperties.Count; i++)
			{
				if (string.Compare(FProperties[i].Name, itemName, true) == 0)
				{
					return FProperties[i];
				}
			}
			return null;
		}

		/// <summary>
		/// データ変更処理
		/// </summary>
		/// <param name="itemName">プロパティー名</param>
		/// <param name="item">リストアイテムオブジェクト</param>
		/// <param name="newValue">新データ</param>
		private void SetItemValue(string itemName, object item, object newValue)
		{
			// Writes to cells without a record, or with a name that matches no property, are
			// ignored without error.
			if (item == null)
			{
				return;
			}
			PropertyDescriptor pd = GetProperty(itemName);
			if (pd != null)
			{
				pd.SetValue(item, newValue);
			}
		}

		/// <summary>
		/// リスト取得処理(カレントセル)
		/// </summary>
		/// <param name="cellPos">セル座標</param>
		/// <returns>データ情報リスト</returns>
		private object GetListItem(Point cellPos)
		{
			if (FCurrencyManager == null)
			{
				return null;
			}
			int itemIndex = PointToListIndex(cellPos);
			// An index outside 0..Count-1, such as a header cell or the template position after
			// the last record, returns null instead of throwing.
			if (0 <= itemIndex && itemIndex <= FCurrencyManager.List.Count - 1)
			{
				return FCurrencyManager.List[itemIndex];
			}
			return null;
		}

		/// <summary>
		/// アイテム索引変換
		/// </summary>
		/// <param name="cellPos">セル座標</param>
		/// <returns>アイテムの配列番号</returns>
		private int PointToListIndex(Point cellPos)
		{
			// In vertical binding records run down the rows, so the record index is the row minus
			// the header rows; horizontal binding uses columns. For example, HeaderRows 2 and row
			// 5 give record 3.
			if (_BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				return cellPos.Y - HeaderRows;
			}
			else
			{
				return cellPos.X - HeaderCols;
			}
		}

		/// <summary>
		/// アイテム配列番号を索引番号変換
		/// </summary>
		/// <param name="index">アイテムの配列番号</param>
		/// <returns>間接索引番号</returns>
		private int ListIndexToPoint(int index)
		{
			// The inverse of PointToListIndex: record 0 maps to the first cell after the headers.
			if (_BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				return index + HeaderRows;
			}
			else
			{
				return index + HeaderCols;
			}
		}

		/// <summary>
		/// グリッドアイテム取得処理
		/// </summary>
		/// <param name="cellPos">セル座標</param>
		private SSDrawDataGridItem GetGridItem(Point cellPos)
		{
			// At design time no item is returned, so drawing, tooltips and cell data fall back to
			// the base grid's behaviour.
			if (IsDesignMode())
			{
				return null;
			}
			return _GridItems[GetGridItemIndex(cellPos)];
		}

		/// <summary>
		/// グリッドアイテムインデックス番号取得処理
		/// </summary>
		/// <param name="cellPos">セル座標</param>
		private int GetGridItemIndex(Point cellPos)
		{
			// The item index runs along the axis opposite to the records: columns when vertical,
			// rows when horizontal.
			if (_BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				return cellPos.X - HeaderCols;
			}
			else
			{
				return cellPos.Y - HeaderRows;
			}
		}
		#endregion

		#region SetDrawイベント処理
		/// <summary>
		/// SetDrawパネルイベント発生元処理
		/// </summary>
		protected override void OnSetDrawPanel(SSDrawGridSetPanelEventArgs e)
		{
			// Even when the SetDraw event is not raised for this cell, numbering items still get
			// their panel, because their text comes from the cell's position rather than from the
			// data.
			if (IsRaiseSetDrawEvent(e.CellPos) == false)
			{
				SSDrawDataGridItem item = GetGridItem(e.CellPos);
				//グリッド設定時専用アイテム表示依頼
				if (item != null
					&& (item.ItemType == SSDrawDataGridItemType.No || item.ItemType == SSDrawDataGridItemType.FixedNo))
				{
					e.UsePanel = GetDefaultDrawPanel(item, e.CellPos);
				}
			}
			else
			{
				// Default panels are assigned before the base call, so a handler reached through
				// the base call can still replace e.UsePanel.
				SSDrawDataGridItem item = GetGridItem(e.CellPos);
				if (item != null)
				{
					e.UsePanel = GetDefaultDrawPanel(item, e.CellPos);
				}
			}
			base.OnSetDrawPanel(e);
		}

		/// <summary>
		/// セル座標表示情報代入イベント発生判定処理
		/// </summary>
		/// <param name="cellPos">セル座標</param>
		/// <remarks>
		/// オーバーライド元メソッド動作を含めた判定処理
		/// </remarks>
		internal override bool IsRaiseSetDrawEvent(Point cellPos)
		{
			// Always mode raises the event for every cell, including cells without records. The
			// other mode limits it to header cells and to cells that have both a record and an
			// item before deferring to the base rule.
			if (this._SetDrawEventMode == SSDrawDataGridSetDrawEventMode.Always)
			{
				return true;
			}

			if (IsHeaderCell(cellPos))
			{
				return true;
			}
			
			if (GetListItem(cellPos) == null)
			{
				//リスト情報が存在しないときはイベント発生なし
				return false;
			}

			if (GetGridItem(cellPos) == null)
			{
				//グリッドアイテム情報がないときはイベント発生なし
				return false;
			}

			return base.IsRaiseSetDrawEvent(cellPos);
		}

		/// <summary>
		///  グリッドの SetDraw イベントを発生させるモードを取得または設定します
		/// </summary>
		[DefaultValue(SSDrawDataGridSetDrawEventMode.DataOnly)]
		[Description("SetDraw イベントの発生方法を取得または設定します。")]
		public SSDrawDataGridSetDrawEventMode SetDrawEventMode
		{
			get { return _SetDrawEventMode; }
			set { _SetDrawEventMode = value; }
		}

		/// <summary>
		/// 標準パネル取得処理
		/// </summary>
		/// <param name="item">グリッドアイテム情報</param>
		/// <param name="cellPos">セル座標</param>
		private SSDrawPanel GetDefaultDrawPanel(SSDrawDataGridItem item, Point cellPos)
		{
			if (IsHeaderCell(cellPos))
			{
				// A custom panel is used only for Custom and CustomReadOnly items; for any other
				// type, a CustomHeaderPanel or CustomDrawPanel that has been set is ignored.
				if (item.CustomHeaderPanel != null
					&& IsCustomType(item.ItemType))
				{
					return item.CustomHeaderPanel;
				}
				return item.HeaderPanel;
			}
			else
			{
				if (item.CustomDrawPanel != null
					&& IsCustomType(item.ItemType))
				{
					return item.CustomDrawPanel;
				}
				return item.DrawPanel;
			}
		}

		/// <summary>
		/// カスタムアイテムかどうかを取得する
		/// </summary>
		private bool IsCustomType(SSDrawDataGridItemType itemType)
		{
			if (itemType == SSDrawDataGridItemType.Custom
				|| itemType == SSDrawDataGridItemType.CustomReadOnly)
			{
				return true;
			}
			return false;
		}
		#endregion

		#region SetDrawTextイベント発生処理
		/// <summary>
		/// SetDraw表示イベント発生元処理
		/// </summary>
		protected override void OnSetDrawText(SSDrawGridEventArgs e)
		{
			// Text is filled in the same cases in which OnSetDrawPanel chooses panels, so each
			// label written here belongs to the panel drawn for the cell.
			if (IsRaiseSetDrawEvent(e.CellPos) == false )
			{
				SSDrawDataGridItem item = GetGridItem(e.CellPos);

				//グリッド設定時専用アイテム表示依頼
				if (item != null
					&& (item.ItemType == SSDrawDataGridItemType.No || item.ItemType == SSDrawDataGridItemType.FixedNo))
				{
					item.DrawLabel.Text = GetCellValue(e.CellPos);
				}
			}
			else
			{
				SSDrawDataGridItem item = GetGridItem(e.CellPos);
				if (item != null && item.DrawLabel != null)
				{
					if (IsHeaderCell(e.CellPos))
					{
						item.HeaderLabel.Text = GetHeaderValue(e.CellPos);
					}
					else
					{
						if (item.ItemType == SSDrawDataGridItemType.CheckBox)
						{
							item.DrawLabel.Text = string.Empty;	//ユーザー定義入力コントロールのクリア(クリアしないとラベルに文字が描かれる状態となるため)
							// The check state is worked out on every draw by comparing the record
							// value with the item's CheckTrueValue.
							item.CheckBox.Checked = IsCheckBoxChecked(e.CellPos);
						}
						else
						{
							item.DrawLabel.Text = GetCellValue(e.CellPos);
						}
					}
				}
			}

			// AdjustGridItemControl runs for every cell that has an item, whichever branch above
			// was taken.
			SSDrawDataGridItem innerItem = GetGridItem(e.CellPos);
			if (innerItem != null)
			{
				innerItem.AdjustGridItemControl();
			}

			base.OnSetDrawText(e);
		}
		#endregion

		#region SetToolTipText処理

		/// <summary>
		/// ToolTipText代入イベント発生元処理
		/// </summary>
		protected override void OnSetToolTipText(SSDrawGridSetToolTipTextEventArgs e)
		{
			// Tooltips are computed only where SetDraw events would be raised, so cells without
			// records show none.
			if (IsRaiseSetDrawEvent(e.CellPos))
			{
				e.ToolTipText = GetToolTipText(e.CellPos);
			}
			base.OnSetToolTipText(e);
		}

		/// <summary>
		/// ToolTipText取得処理
		/// </summary>
		private string GetToolTipText(Point cellPos)
		{
			SSDrawDataGridItem item = GetGridItem(cellPos);
			if (item == null
				|| item.DrawLabel == null)
			{
				// ラベル情報は存在しない場合はカラの返却データ情報とする
				return string.Empty;
			}
			// 描画するパネルを持っておく
			SSDrawGridSetPanelEventArgs usePanelEventArgs = new SSDrawGridSetPanelEventArgs(
				cellPos,
				null);
			// Asks the normal panel logic, including any handlers, which panel the cell will use.
			// The label is measured only when that panel is the item's own default panel.
			this.OnSetDrawPanel(usePanelEventArgs);

			SSLabel itemLabel = null;
			if (IsHeaderCell(cellPos))
			{
				// ヘッダラベルと、描画対象のパネル情報が同じ場合は、ヘッダラベルを使う
				if (object.ReferenceEquals(usePanelEventArgs.UsePanel, item.HeaderPanel))
				{
					itemLabel = item.HeaderLabel;
				}
			}
			else
			{
				// 描画コントロールと、描画対象のパネル情報が同じ場合は、描画ラベルを使う
				if (object.ReferenceEquals(usePanelEventArgs.UsePanel, item.DrawPanel))
				{
					itemLabel = item.DrawLabel;
				}
			}

			// 描画処理を行わないと文言が作成されない場合があるので
			// 作成に失敗してしまったら、ToolTip表示はしないものとする
			try
			{
				// Filling the label runs the full text logic, including user SetDraw handlers; if
				// that throws, no tooltip is shown.
				this.OnSetDrawText(new SSDrawGridEventArgs(cellPos));
			}
			catch
			{
				return string.Empty;
			}

			string toolTipText = string.Empty;
			if (itemLabel != null)
			{
				// A tooltip is shown only when the text does not fit, with a 2-pixel margin. For
				// example, in a column 80 wide, a label preferring 90 pixels shows its full text
				// as a tooltip; one preferring 70 shows nothing if its height also fits.
				if (itemLabel.PreferredWidth > this.ColWidths[cellPos.X] - 2
					|| itemLabel.PreferredHeight > this.RowHeights[cellPos.Y] - 2)
				{
					// 文字列が見切れている場合は、ToolTipとして表示させる
					toolTipText = itemLabel.Text;
				}
			}
			return toolTipText;
		}
		#endregion

		#region データセット取得処理
		/// <summary>
		/// グリッド内のデータソースの値を取得する(プロパティ名取得式)
		/// </summary>
		/// <param name="cellPos">セル位置</param> 
		/// <returns>セルデータ</returns>
		public object GetCellData(Point cellPos)
		{
			// Resolves the property from the item under the cell; cells outside the item range or
			// in design mode return null.
			SSDrawDataGridItem item = GetGridItem(cellPos);
			if(item == null)
			{
				return null;
			}

			return GetCellData(cellPos, item.MappingName);
		}
		
		/// <summary>
		/// グリッド内のデータソースの値を取得する(プロパティ名指定式)
		/// </summary>
		/// <param name="cellPos">セル位置</param>
		/// <param name="name">データソースのプロパティ名</param>
		/// <returns>セルデータ</returns>
		public object GetCellData(Point cellPos, string name)
		{
			// Returns null when the cell has no record or the name matches no property.
			return GetItemValue(name, GetListItem(cellPos));
		}

		/// <summary>
		/// グリッド内のデータソースの値を設定する(プロパティ名取得式)
		/// </summary>
		/// <param name="cellPos">セル位置</param> 
		/// <param name="newValue">新データ</param>
		public void SetCellData(Point cellPos, object newValue)
		{
			SSDrawDataGridItem item = GetGridItem(cellPos);
			if(item == null)
			{
				return;
			}
			
			SetCellData(cellPos, item.MappingName, newValue);
		}

		/// <summary>
		/// グリッド内のデータソースの値を設定する(プロパティ名指定式)
		/// </summary>
		/// <param name="cellPos">セル位置</param>
		/// <param name="name">データソースのプロパティ名</param>
		/// <param name="newValue">新データ</param>
		public void SetCellData(Point cellPos, string name, object newValue)
		{
			// The value is written directly through the PropertyDescriptor; no edit is begun or
			// ended on the CurrencyManager here.
			SetItemValue(name, GetListItem(cellPos), newValue);
		}
		#endregion

		#region データ情報取得処理(セル取得)
		
		/// <summary>
		/// ヘッダテキスト取得処理
		/// </summary>
		private string GetHeaderValue(Point cellPos)
		{
			SSDrawDataGridItem item = GetGridItem(cellPos);
			if (item == null)
			{
				return string.Empty;
			}

			// With several header rows or columns, only the one nearest the data shows HeaderText;
			// the others stay blank.
			if (IsDisplayHeader(cellPos))
			{
				return item.HeaderText;
			}
			else
			{
				return string.Empty;
			}

		}

		/// <summary>
		/// ヘッダ行表示を行うかどうかを示す
		/// </summary>
		private bool IsDisplayHeader(Point cellPos)
		{
			if (IsHeaderCell(cellPos) == false)
			{
				return false;
			}

			if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				// In vertical binding the header text sits in the last header row; for example,
				// with HeaderRows 2 only row 1 shows it.
				if (cellPos.Y == this.HeaderRows - 1)
				{
					return true;
				}
			}
			else
			{
				if (cellPos.X == this.HeaderCols - 1)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// セルデータ取得処理
		/// </summary>
		/// <param name="cellPos">カレントセル情報</param>
		private string GetCellValue(Point cellPos)
		{
			try
			{
				SSDrawDataGridItem item = GetGridItem(cellPos);
				if (item == null)
				{
					return string.Empty;
				}
				// Numbering and State items get their text from position or row state; all other
				// items read the mapped property with the item's format.
				switch (item.ItemType)
				{
					case SSDrawDataGridItemType.No:
						if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
						{
							// No items number records from 1 by absolute position: with HeaderRows
							// 1, row 1 shows "1" and row 10 shows "10", regardless of scrolling.
							return (cellPos.Y - this.HeaderRows + 1).ToString();
						}
						else
						{
							return (cellPos.X - this.HeaderCols + 1).ToString();
						}
					case SSDrawDataGridItemType.FixedNo:
						if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
						{
							if (cellPos.Y < this.FixedRows)
							{
								return (cellPos.Y - this.HeaderRows + 1).ToString();
							}
							else
							{
								// FixedNo numbers scrolled rows by their visible position, so the
								// numbers stay put while the data scrolls. For example, with
								// HeaderRows 1, FixedRows 1 and TopLeft.Y 5, row 5 shows "1" and
								// row 7 shows "3".
								return (cellPos.Y - this.TopLeft.Y + this.FixedRows + 1 - this.HeaderRows).ToString();
							}
						}
						else
						{
							if (cellPos.X < this.FixedCols)
							{
								return (cellPos.X - this.HeaderCols + 1).ToString();
							}
							else
							{
								return (cellPos.X - this.TopLeft.X + this.FixedCols + 1 - this.HeaderCols).ToString();
							}
						}
					case SSDrawDataGridItemType.State:
						object val = GetListItem(cellPos);
						// Row state is available only for DataRowView records; any other record
						// type gives an empty cell.
						if (val == null || val is DataRowView == false)
						{
							return string.Empty;
						}

						DataRow row = (val as DataRowView).Row;
						// Errors take priority over row state, so a modified row that has an error
						// shows "E".
						if (row.HasErrors)
						{
							return "E";
						}
						else if (row.RowState == DataRowState.Added)
						{
							return "A";
						}
						else if (row.RowState == DataRowState.Modified)
						{
							return "M";
						}
						else if (row.RowState == DataRowState.Deleted)
						{
							return "D";
						}
						else
						{
							return string.Empty;
						}
					default:
						return GetItemValue(item.MappingName, GetListItem(cellPos), item.Format);
				}
			}
			catch (Exception ex)
			{
                MessageBox.Show(ex.ToString());
                return ex.ToString();
			}
		}

		#endregion

		#region グリッド入出力用コントロール表示設定用メソッド

		/// <summary>
		/// 入出力コントロール表示イベント発生元処理
		/// </summary>
		protected override void OnSetInputPanel(SSDrawGridSetPanelEventArgs e)
		{
			SSDrawDataGridItem item = GetGridItem(e.CellPos);
			// Input panels are supplied only while bound. A custom input panel replaces the
			// default only for Custom and CustomReadOnly items.
			if(item != null && FCurrencyManager != null)
			{
				//グリッド専用アイテム表示依頼
				//カスタム指定されているがカスタム入出力用コントロールが指定されていない場合は
				//デフォルトの入出力コントロールを表示する
				if (item.CustomInputPanel != null
					&& IsCustomType(item.ItemType))
				{
					e.UsePanel = item.CustomInputPanel;
				}
				else
				{
					e.UsePanel = item.InputPanel;
				}
			}

			base.OnSetInputPanel(e);
		}
		#endregion

		#region カレントセル処理
		/// <summary>
		/// グリッド カレントセル変更イベント発生元処理
		/// </summary>
		protected override void DoGridChanged(Point oldCell, Point newCell)
		{
			// Cell movement is pushed into the CurrencyManager before the base change logic runs.
			// Only indexes inside the list are applied, so header cells and the template position
			// leave the position unchanged.
			if (_BindDirection == SSDrawDataGridBindDirection.Horizonal
				&& FCurrencyManager != null)
			{
				int PosX = this.PointToListIndex(this.CurrentCell);
				if (PosX != this.FCurrencyManager.Position
					&& 0 <= PosX
					&& PosX < this.FCurrencyManager.Count)
				{
					// An out-of-range manager position is reset before the new position is
					// assigned.
					CurrencyManagerResume();
					this.FCurrencyManager.Position = PosX;
				}
			}

			if (_BindDirection == SSDrawDataGridBindDirection.Vertical
				&& FCurrencyManager != null)
			{
				int PosY = this.PointToListIndex(this.CurrentCell);
				if (PosY != this.FCurrencyManager.Position
					&& 0 <= PosY
					&& PosY < this.FCurrencyManager.Count)
				{
					CurrencyManagerResume();
					this.FCurrencyManager.Position = PosY;
				}
			}
			
			base.DoGridChanged(oldCell, newCell);
		}

		#endregion

		#region グリッド入力用コントロール処理
		/// <summary>
		/// グリッド検証開始イベント発生処理(グリッド外移動入力対策)
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			// Marks that the whole control is losing focus. Row, column and cell validating that
			// happen while this flag is set treat the move as leaving the grid.
			NowGridValidating = true;
			try
			{
				base.OnValidating(e);
                InternalLogCollectHelper.OutputOperationLog("Validating", this, true, e);
			}
			finally
			{
				NowGridValidating = false;
			}
		}

		/// <summary>
		/// グリッド検証完了イベント発生処理(グリッド外移動入力対策)
		/// </summary>
		protected override void OnValidated(EventArgs e)
		{
			// The same marker for the validated phase; it is read by DoRowValidated,
			// DoColValidated and DoCellValidated.
			NowGridValidated = true;
			try
			{
				InternalLogCollectHelper.OutputOperationLog("Validated", this, true);
				base.OnValidated(e);
			}
			finally
			{
				NowGridValidated = false;
			}
		}

		/// <summary>
		/// コントロールの Enter イベントを発生させます。
		/// </summary>
		protected override void OnRowEnter(Point newCell)
		{
			// New-record creation happens before the base row-enter logic, so anything it raises
			// already sees the added record.
			DoRowEnter(newCell);

			base.OnRowEnter(newCell);
		}

		/// <summary>
		/// コントロールの Enter イベントを発生させます。
		/// </summary>
		protected override void OnColEnter(Point newCell)
		{
			DoColEnter(newCell);

			base.OnColEnter(newCell);
		}

		/// <summary>
		/// コントロール移動発生時処理
		/// </summary>
		private void DoRowEnter(Point newCell)
		{
			if (this.ReadOnly)
			{
				return;
			}

			if (this.BindDirection != SSDrawDataGridBindDirection.Vertical)
			{
				return;
			}

			if (this.FCurrencyManager == null)
			{
				return;
			}

			// Entering a row past the last record while AddNewRow is set asks the application to
			// add a record through AddNewRecord; the grid never adds records itself.
			if (IsRecordExist(newCell) == false
				&& this.AddNewRow)
			{
				int oldCount = this.FCurrencyManager.List.Count;

				SSDrawGridAddRecordEventArgs e
						= new SSDrawGridAddRecordEventArgs(newCell, true, false);
				OnAddNewRecord(e);

				// Success is judged by the list count growing, not by e.IsDone.
				if (this.FCurrencyManager.List.Count > oldCount)
				{
					// A manager left at -1 by an empty list is reset, and its item properties are
					// read again now that a record exists.
					if (this.FCurrencyManager.Position == -1)
					{
						CurrencyManagerResume();

						this.FProperties = this.FCurrencyManager.GetItemProperties();
					}

					// The manager moves to the added record, and FNewRecord remembers it so
					// CheckIsNewRecord can recognise it later.
					this.FCurrencyManager.Position = PointToListIndex(newCell);
					this.FNewRecord = this.FCurrencyManager.Current;
				}
				else
				{
					// When no record was added, a warning names the events the developer must
					// handle.
					MessageBox.Show(this,
									this.GetType().Name + "：AddNewRowをTrueに設定する場合は\n　"
									+ "①AddNewRecordイベント　　　　レコードの追加処理\n　"
									+ "②RowValidatingイベント　　　　入力内容の検証処理\n"
									+ "を実装してください"
									, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// コントロール移動発生時処理
		/// </summary>
		private void DoColEnter(Point newCell)
		{
			if (this.ReadOnly)
			{
				return;
			}

			if (this.BindDirection != SSDrawDataGridBindDirection.Horizonal)
			{
				return;
			}

			if (this.FCurrencyManager == null)
			{
				return;
			}

			// Column counterpart of DoRowEnter for horizontal binding, controlled by AddNewCol.
			if (IsRecordExist(newCell) == false
				&& this.AddNewCol)
			{
				int oldCount = this.FCurrencyManager.List.Count;

				SSDrawGridAddRecordEventArgs e
						= new SSDrawGridAddRecordEventArgs(newCell, false, false);
				OnAddNewRecord(e);
				if (this.FCurrencyManager.List.Count > oldCount)
				{
					if (this.FCurrencyManager.Position == -1)
					{
						CurrencyManagerResume();

						this.FProperties = this.FCurrencyManager.GetItemProperties();
					}
					this.FCurrencyManager.Position = PointToListIndex(newCell);
					this.FNewRecord = this.FCurrencyManager.Current;
				}
				else
				{
					// 注意！(プログラム使用者へのガイドメッセージです)
					MessageBox.Show(this,
									this.GetType().Name + "：AddNewColをTrueに設定する場合は\n　"
									+ "①AddNewRecordイベント　　　　レコードの追加処理\n　"
									+ "②CowValidatingイベント　　　　入力内容の検証処理\n"
									+ "を実装してください"
									, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// レコードの存在チェック処理
		/// </summary>
		protected bool IsRecordExist(Point cellPos)
		{
			// True when the cell's record index is at most the last index, so the template
			// position just after the last record returns false.
			if (this.FCurrencyManager != null
				&& PointToListIndex(cellPos) <= FCurrencyManager.List.Count - 1)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		///新しいレコードがグリッド内で指定したセルに追加されるたびに発生します。
		/// <para>新しいレコードを追加するときはこのイベント内でレコードの追加処理をすること</para>
		/// </summary>
		public event SSDrawGridAddRecordHandler AddNewRecord;

		/// <summary>
		/// 新しいレコードがグリッド内で指定したセルが追加たびに発生
		/// 追加処理に失敗したときは、 e.IsDone に false で返却してください
		/// </summary>
		protected virtual void OnAddNewRecord(SSDrawGridAddRecordEventArgs e)
		{
			// Exceptions from handlers are shown and reported as e.IsDone false, but the callers
			// in this class decide success from the list count.
			try
			{
				if (AddNewRecord != null)
				{
					AddNewRecord(this, e);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				e.IsDone = false;
			}
		}

		/// <summary>
		/// 確定行が検証を受けるときに発生します。
		/// </summary>
		protected override void OnRowValidating(SSDrawGridCancelEventArgs e)
		{
			// When validation does not apply, the cancel request is reset and the base logic is
			// skipped, so RowValidating handlers do not run for cells without records or for new
			// records being abandoned.
			if (!DoRowValidating(e))
			{
				// キャンセル属性を解除して、処理を終了させる
				e.IsCancel = false;
				return;
			}

			base.OnRowValidating(e);

			InternalLogCollectHelper.OutputOperationLog("RowValidating", this, true, e);
		}

		/// <summary>
		/// 確定列が検証を受けるときに発生します。
		/// </summary>
		protected override void OnColValidating(SSDrawGridCancelEventArgs e)
		{
			if (!DoColValidating(e))
			{
				// キャンセル属性を解除して、処理を終了させる
				e.IsCancel = false;
				return;
			}

			base.OnColValidating(e);

			InternalLogCollectHelper.OutputOperationLog("ColValidating", this, true, e);
		}

		/// <summary>
		/// セルがコントローラにより検証を受けるときに発生します。
		/// </summary>
		protected override void OnCellValidating(SSDrawGridCancelEventArgs e)
		{
			if (!DoCellValidating(e))
			{
				// キャンセル属性を解除して、処理を終了させる
				e.IsCancel = false;
				return;
			}

			base.OnCellValidating(e);

			InternalLogCollectHelper.OutputOperationLog("CellValidating", this, true, e);
		}

		/// <summary>
		/// 確定行が検証を受けるときに発生するイベント処理を行う
		/// </summary>
		/// <param name="e">イベント情報</param>
		/// <returns>続きの処理を継続する場合にはTrueを返す</returns>
		protected bool DoRowValidating(SSDrawGridCancelEventArgs e)
		{
			if (!this.IsRecordExist(e.OldCell))
			{
				return false;
			}

			// NowGridValidating tells IsNoValidate whether the grid as a whole is losing focus.
			if (this.IsNoValidate(e.OldCell, e.NewCell, this.NowGridValidating))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 確定列が検証を受けるときに発生するイベント処理を行う
		/// </summary>
		/// <param name="e">イベント情報</param>
		/// <returns>続きの処理を継続する場合にはTrueを返す</returns>
		protected bool DoColValidating(SSDrawGridCancelEventArgs e)
		{
			if (!this.IsRecordExist(e.OldCell))
			{
				return false;
			}
			if (this.IsNoValidate(e.OldCell, e.NewCell, this.NowGridValidating))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// セルがコントローラにより検証を受けるときに発生するイベント処理を行う
		/// </summary>
		/// <param name="e">イベント情報</param>
		/// <returns>続きの処理を継続する場合にはTrueを返す</returns>
		protected bool DoCellValidating(SSDrawGridCancelEventArgs e)
		{
			if (!this.IsRecordExist(e.OldCell))
			{
				return false;
			}
			if (this.IsNoValidate(e.OldCell, e.NewCell, this.NowGridValidating))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 入力中の新規追加行を取り消すため、検証を行わないかどうかを判定する
		/// </summary>
		private bool IsNoValidate(Point oldCell, Point newCell, bool gridExit)
		{
			//入力行から上に移動
			if (this.NowCancelNewRecord(oldCell, newCell, gridExit))
			{
				// これからキャンセルされる行でかつ、プライマリーキーに値が入っていない場合
				SSDrawGridCancelEventArgs canCancelEvent
					= new SSDrawGridCancelEventArgs(oldCell, newCell, (this.IsPrimaryKeyExist() == false));
				// IsCancel starts true when no primary-key column of the current row has a value,
				// so by default an empty new record is discarded. A CanCancelNewRecord handler can
				// change that decision.
				OnCanCancelNewRecord(canCancelEvent);
				// Cancelling here means the record is being thrown away, so its validation is
				// skipped.
				if (canCancelEvent.IsCancel)
				{
					// 処理中止
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 新規追加行で入力中の内容か
		/// </summary>
		/// <param name="oldCell">現在のカレントセル</param>
		/// <param name="newCell">移動するカレントセル</param>
		/// <param name="gridExit">グリッド外に移動かどうか</param>
		/// <returns>
		/// キャンセルする場合にはTrue
		/// </returns>
		/// <remarks>
		/// <para>キャンセルするかどうかは以下の順序で判定する</para>
		/// <para>1.グリッド外に移動する場合</para>
		/// <para>2.現在の行番号と、移動する行番号が異なる場合(グリッド外に移動する場合を除く)</para>
		/// </remarks>
		private bool NowCancelNewRecord(Point oldCell, Point newCell, bool gridExit)
		{
			// Only a new record can be abandoned.
			if (this.CheckIsNewRecord(oldCell) == false)
			{
				return false;
			}

			// Leaving the grid while a new record is open always abandons it.
			if (gridExit)
			{
				return true;
			}


			// Moving back toward earlier records abandons the new one; staying on the same row or
			// moving forward keeps it. For example, in vertical binding, moving from row 6 to row
			// 3 abandons it, while moving to another column of row 6 does not.
			if(this.BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				// 新規追加行から他の行へに移動なので取消
				if (newCell.Y < oldCell.Y)
				{
					return true;
				}
			}
			else
			{
				/* BindDirextion が Horizonalの場合は、列の移動で判定する */
				if (newCell.X < oldCell.X)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 指定したセルが入力中の新規追加行か取得する(公開用)
		/// </summary>
		/// <param name="cellPos">取得したいセル</param>
		/// <returns>
		/// <para>true:入力中の追加行</para>
		/// <para>false:それ以外</para>
		/// </returns>
		public bool CheckIsNewRecord(Point cellPos)
		{
			// レコードが存在しない位置の場合は追加行とみなす
			if (IsRecordExist(cellPos) == false)
			{
				// Positions past the last record, including the template position, count as new
				// without consulting FNewRecord or the IsNewRecord event.
				return true;
			}

			// バインドマネージャがなければ見つからない扱い
			if (this.FCurrencyManager == null)
			{
				return false;
			}

			int itemIndex = PointToListIndex(cellPos);
			if (itemIndex < 0 || itemIndex >= this.FCurrencyManager.Count)
			{
				// データは存在しない行情報
				return false;
			}
			// The record is new when it equals the one stored when the template row was filled.
			// The IsNewRecord event can override this result.
			bool isNewRecord = this.FCurrencyManager.List[itemIndex].Equals(this.FNewRecord);
			SSDrawGridIsNewRecordEventArgs eventArgs = new SSDrawGridIsNewRecordEventArgs(cellPos, isNewRecord);
			OnIsNewRecord(eventArgs);
			return eventArgs.IsNew;
		}



		/// <summary>
		/// 新規レコードかどうかのイベント
		/// </summary>
		public event SSDrawGridIsNewRecordHandler IsNewRecord;

		/// <summary>
		/// 新規レコードかどうかのイベント発生
		/// </summary>
		protected virtual void OnIsNewRecord(SSDrawGridIsNewRecordEventArgs e)
		{
			if (IsNewRecord != null)
			{
				IsNewRecord(this, e);
			}
		}

		/// <summary>
		/// プライマリーキーが存在するかどうかを返します。
		/// </summary>
		private bool IsPrimaryKeyExist()
		{
			if (this.FCurrencyManager == null)
			{
				return false;
			}

			DataView viewTable = null;
			// The DataView can sit directly under the manager or behind a BindingSource; other
			// list types report that no key exists.
			if (this.FCurrencyManager.List is BindingSource)
			{
				viewTable = (this.FCurrencyManager.List as BindingSource).List as DataView;
			}
			else
			{
				viewTable = this.FCurrencyManager.List as DataView;
			}
			if (viewTable == null || viewTable.Table == null)
			{
				return false;
			}
			// The key check reads the manager's current record rather than the cell being
			// validated, and expects Current to be a DataRowView once a DataView has been found.
			DataRow row = (this.FCurrencyManager.Current as DataRowView).Row;

			bool isExist = false;
			DataColumn[] aryPrimeKey = viewTable.Table.PrimaryKey;
			// Any key column with a non-empty string value counts as a key. DBNull converts to an
			// empty string, so null keys count as empty, and a table without a primary key returns
			// false.
			foreach (DataColumn col in aryPrimeKey)
			{
				if (row[col.ColumnName].ToString() != string.Empty)
				{
					isExist = true;
				}
			}

			return isExist;
		}


		/// <summary>
		/// この行キャンセル可能時に発生し、この行を取消すかの
		/// 可否をIsCancelで判定する
		/// </summary>
		public event SSDrawGridCancelHandler CanCancelNewRecord;

		/// <summary>
		/// この行キャンセル可能時に発生し、この行を取消すかの判定
		/// </summary>
		protected virtual void OnCanCancelNewRecord(SSDrawGridCancelEventArgs e)
		{
			if (CanCancelNewRecord != null)
			{
				CanCancelNewRecord(this, e);
			}
		}

		/// <summary>
		/// 確定行が検証を受けて確定したときに発生します。
		/// </summary>
		protected override void OnRowValidated(SSDrawGridCancelEventArgs e)
		{
			// Cells without a record behind them skip the validated logic entirely.
			if (!this.IsRecordExist(e.OldCell))
			{
				return;
			}
			// When DoRowValidated reports true, no validated events are raised for the record.
			if (this.DoRowValidated(e))
			{
				return;
			}

            InternalLogCollectHelper.OutputOperationLog("RowValidated", this, true, e);

			base.OnRowValidated(e);

			if (e.IsCancel)
			{
				return;
			}

			// After successful row validation in vertical binding, the new record is committed:
			// FNewRecord is cleared so the row no longer counts as new, and EndCurrentEdit pushes
			// the pending edit into the list.
			if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				this.FNewRecord = null;
				if (FCurrencyManager != null)
				{
					FCurrencyManager.EndCurrentEdit();
				}
			}
		}

		/// <summary>
		/// 確定列が検証を受けて確定したときに発生します。
		/// </summary>
		protected override void OnColValidated(SSDrawGridCancelEventArgs e)
		{
			if (!this.IsRecordExist(e.OldCell))
			{
				return;
			}

			if (this.DoColValidated(e))
			{
				return;
			}

            InternalLogCollectHelper.OutputOperationLog("ColValidated", this, true, e);

			base.OnColValidated(e);

			if (e.IsCancel)
			{
				return;
			}

			// Column counterpart for horizontal binding.
			if (this.BindDirection == SSDrawDataGridBindDirection.Horizonal)
			{
				this.FNewRecord = null;
				if (FCurrencyManager != null)
				{
					FCurrencyManager.EndCurrentEdit();
				}
			}
		}

		/// <summary>
		/// セルがコントローラにより検証を受けて、検証が失敗しなかったときに発生します。
		/// </summary>
		protected override void OnCellValidated(SSDrawGridCancelEventArgs e)
		{
			if (!this.IsRecordExist(e.OldCell))
			{
				return;
			}
			if (this.DoCellValidated(e))
			{
				return;
			}

            InternalLogCollectHelper.OutputOperationLog("CellValidated", this, true, e);

			base.OnCellValidated(e);
		}

		/// <summary>
		/// 確定行が検証を受けて確定したときに発生したイベント処理を行う
		/// </summary>
		/// <param name="e">イベント情報</param>
		/// <returns>キャンセルが必要な場合はTrueを返す</returns>
		protected bool DoRowValidated(SSDrawGridCancelEventArgs e)
		{
			// NowGridValidated, not NowGridValidating, decides in this phase whether focus is
			// leaving the grid.
			if (!IsNoValidate(e.OldCell, e.NewCell, this.NowGridValidated))
			{
				return false;
			}
			// In horizontal binding this only reports the cancel without deleting anything; the
			// record is removed by DoColValidated instead.
			if (this.BindDirection != SSDrawDataGridBindDirection.Vertical)
			{
				return true;
			}

			// この行はキャンセルされる
			// キーがカラの場合は、取消行なのでレコードを削除する
			// 改行したことにしておく
			// カレントセルのゴミを消す
			Point oldCurrentCell = this.CurrentCell;

			SSDrawGridAddRecordEventArgs cancelEvent = new SSDrawGridAddRecordEventArgs(e.OldCell, true, false);
			// DoCancelNewRecord moves the manager, which moves the current cell through
			// PositionChanged; restoring it afterwards keeps the cell the user moved to.
			DoCancelNewRecord(cancelEvent);
			this.CurrentCell = oldCurrentCell;

			// True after removal tells the caller to skip the rest of the validated handling.
			return cancelEvent.IsDone;
		}

		/// <summary>
		/// 確定列が検証を受けて確定したときに発生したイベント処理を行う
		/// </summary>
		/// <param name="e">イベント情報</param>
		/// <returns>キャンセルが必要な場合はTrueを返す</returns>
		protected bool DoColValidated(SSDrawGridCancelEventArgs e)
		{
			if (!IsNoValidate(e.OldCell, e.NewCell, this.NowGridValidated))
			{
				return false;
			}
			if (this.BindDirection != SSDrawDataGridBindDirection.Horizonal)
			{
				return true;
			}

			// この行はキャンセルされる
			// キーがカラの場合は、取消行なのでレコードを削除する
			// 改行したことにしておく
			// カレントセルのゴミを消す
			Point oldCurrentCell = this.CurrentCell;

			SSDrawGridAddRecordEventArgs cancelEvent = new SSDrawGridAddRecordEventArgs(e.OldCell, false, false);
			DoCancelNewRecord(cancelEvent);
			this.CurrentCell = oldCurrentCell;

			return cancelEvent.IsDone;
		}

		/// <summary>
		/// セルがコントローラにより検証を受けて、検証が失敗しなかったときに発生したイベント処理を行う
		/// </summary>
		/// <param name="e">イベント情報</param>
		/// <returns>キャンセルが必要な場合はTrueを返す</returns>
		protected bool DoCellValidated(SSDrawGridCancelEventArgs e)
		{
			if (!IsNoValidate(e.OldCell, e.NewCell, this.NowGridValidated))
			{
				return false;
			}

			// Cell-level validated events are only suppressed for abandoned records; deletion is
			// left to the row or column handler.
			return true;
		}

		/// <summary>
		/// 新規レコードのキャンセル処理
		/// </summary>
		private void DoCancelNewRecord(SSDrawGridAddRecordEventArgs e)
		{
			if (this.FCurrencyManager == null)
			{
				return;
			}
			// The position steps back one record before the removal. For example, with four
			// records and the new one at index 3, the position becomes 2 and then index 3 is
			// removed, leaving three records.
			this.FCurrencyManager.Position -= 1;

			int itemIndex = PointToListIndex(e.CellPos);
			if (0 <= itemIndex
				&& itemIndex < this.FCurrencyManager.List.Count)
			{
				this.FCurrencyManager.List.RemoveAt(itemIndex);
			}

			// Reported as done even when the index was out of range and nothing was removed.
			e.IsDone = true;
		}

		/// <summary>
		/// カレントDataRowView取得処理
		/// </summary>
		/// <returns>カレントDataRowView</returns>
		private System.Data.DataRowView GetCurrentDataRowView()
		{
			// This helper and GetCurrentDataRow return null unless the manager exists and its
			// current record is a DataRowView.
			if (this.FCurrencyManager == null)
			{
				return null;
			}

			if ((this.FCurrencyManager.Current is System.Data.DataRowView) == false)
			{
				return null;
			}

			return this.FCurrencyManager.Current as System.Data.DataRowView;
		}

		/// <summary>
		/// カレントDataRow取得処理
		/// </summary>
		/// <returns>カレント行</returns>
		private System.Data.DataRow GetCurrentDataRow()
		{
			if (this.FCurrencyManager == null)
			{
				return null;
			}

			if ((this.FCurrencyManager.Current is System.Data.DataRowView) == false)
			{
				return null;
			}

			return (this.FCurrencyManager.Current as System.Data.DataRowView).Row;
		}
		#endregion

		#region セル移動制御処理

		/// <summary>
		/// セル選択処理
		/// </summary>
		protected override void OnSelectCell(SSDrawGridSelectEventArgs e)
		{
			if (this.ReadOnly == false)
			{
				SSDrawDataGridItem item = GetGridItem(e.CellPos);
				if (item != null)
				{
					// In editable mode, cells whose values are computed or read-only cannot become
					// current, so navigation passes over them.
					if (item.ItemType == SSDrawDataGridItemType.No
						|| item.ItemType == SSDrawDataGridItemType.FixedNo
						|| item.ItemType == SSDrawDataGridItemType.Label
						|| item.ItemType == SSDrawDataGridItemType.State
						|| item.ItemType == SSDrawDataGridItemType.CustomReadOnly)
					{
						e.IsCancel = true;
					}
				}
			}

			//レコードが0行である状態の時は入力不能セルを抜ける
			if (!CheckSelectCell_NoDataPosition(e.CellPos))
			{
				// Selection is refused for positions that are neither backed by a record nor an
				// allowed template position.
				e.IsCancel = true;
			}

			base.OnSelectCell(e);
		}

		/// <summary>
		/// セルフォーカス(データ行なし)チェック処理
		/// </summary>
		/// <param name="cellPos">セル座標</param>
		/// <returns>true:セルフォーカス可能/false:セルフォーカスキャンセル</returns>
		private bool CheckSelectCell_NoDataPosition(Point cellPos)
		{
			if (this.FCurrencyManager == null)
			{
				// With no manager or an empty list there is no limit, so the user can reach the
				// first template row.
				return true;
			}
			if (this.FCurrencyManager.Count == 0)
			{
				return true;
			}

			// Cells backed by an existing record are always selectable.
			if (0 <= PointToListIndex(cellPos)
				&& PointToListIndex(cellPos) < this.FCurrencyManager.Count)
			{
				//セル位置がレコードで存在する位置であれば制御を抜ける
				return true;
			}

			//アクセス元が存在しない位置であれば
			//ReadOnlyならばセルフォーカスするわけには行かないので制御を抜ける
			if (ReadOnly)
			{
				return false;
			}

			//入力モードにて新規行の追加ができない場合であれば制御を抜ける
			if (BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				if (this.AddNewRow == false)
				{
					return false;
				}

				// Only the single position right after the last record may be entered as a
				// template; positions beyond it are refused.
				if (PointToListIndex(cellPos) > this.FCurrencyManager.Count)
				{
					return false;
				}
				// MaxRows caps the records, counted after the header rows. For example, with
				// HeaderRows 1, MaxRows 3 and three records, row 4 is the template position, but 4
				// >= 1 + 3, so it is refused.
				if (this.MaxRows > 0 && cellPos.Y >= this.MaxRows + this.HeaderRows)
				{
					return false;
				}
			}
			else
			{
				if (this.AddNewCol == false)
				{
					return false;
				}

				if (PointToListIndex(cellPos) > this.FCurrencyManager.Count)
				{
					return false;
				}
				if (this.MaxCols > 0 && cellPos.X >= this.MaxCols + this.HeaderCols)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// ヘッダクリックイベント処理
		/// </summary>
		protected override void OnHeaderClick(SSDrawGridEventArgs e)
		{
			// Sorting runs before the log entry and the base click logic, so base handlers see the
			// list already reordered.
			DoListSort(e);
			InternalLogCollectHelper.OutputOperationLog("HeaderClick", this, false, e);
			base.OnHeaderClick(e);
		}

		/// <summary>
		/// ソート前イベント
		/// </summary>
		public event SSDrawDataGridDataSortingHandler DataSorting;

		/// <summary>
		/// ソート後イベント
		/// </summary>
		public event SSDrawDataGridDataSortedHandler DataSorted;

		/// <summary>
		/// ソート処理
		/// </summary>
		private void DoListSort(SSDrawGridEventArgs e)
		{
			try
			{
				if (!SupportSort())
				{
					return;
				}

				if (!IsHeaderCell(e.CellPos))
				{
					return;
				}

				// DataSorting fires before the sort and DataSorted fires in the finally block, so
				// DataSorted also fires when the clicked item has no matching property and nothing
				// was sorted.
				SSDrawDataGridSortEventArgs eventArgs = new SSDrawDataGridSortEventArgs();
				if (DataSorting != null)
				{
					DataSorting(this, eventArgs);
				}
				try
				{
					SSDrawDataGridItem item = GetGridItem(e.CellPos);
					if (item == null)
					{
						return;
					}
					PropertyDescriptor pd = GetProperty(item.MappingName);
					if (pd == null)
					{
						return;
					}

					ListSortDirection direction;
					// Clicking the column that is already sorted toggles the direction; any other
					// column, or an unsorted list, sorts ascending. For example, a list sorted
					// ascending on Name and clicked on Name again sorts descending.
					if (FBindingList.SortProperty == null)
					{
						direction = ListSortDirection.Ascending;
					}
					else
					{
						if (FBindingList.IsSorted && FBindingList.SortProperty.Equals(pd))
						{
							if (FBindingList.SortDirection == ListSortDirection.Ascending)
							{
								direction = ListSortDirection.Descending;
							}
							else
							{
								direction = ListSortDirection.Ascending;
							}
						}
						else
						{
							direction = ListSortDirection.Ascending;
						}
					}
					FBindingList.ApplySort(pd, direction);
					this.Invalidate();
				}
				finally
				{
					if (DataSorted != null)
					{
						DataSorted(this, eventArgs);
					}
				}
			}
			catch (Exception ex)
			{
                // Any exception during sorting is shown in a message box instead of propagating.
                MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// セル描画イベント
		/// </summary>
		protected override void OnDrawCell(SSDrawGridDrawCellEventArgs e)
		{
			// The data sort mark is drawn before the base cell drawing.
			DrawDataSourceSortMark(e);
			base.OnDrawCell(e);
		}

		/// <summary>
		/// データソースのソートマーク描画(コントロール標準ソートマーク描画は使用しないようにする)
		/// </summary>
		private void DrawDataSourceSortMark(SSDrawGridDrawCellEventArgs e)
		{
			if (!SupportSort())
			{
				return;
			}

			// ConcatEndCell is tested so that a merged header gets one mark, on the row or column
			// that shows the header text.
			if (!IsDisplayHeader(e.ConcatEndCell))
			{
				return;
			}

			if (!FBindingList.IsSorted)
			{
				return;
			}

			if (FBindingList.SortProperty == null)
			{
				return;
			}

			SSDrawDataGridItem item = GetGridItem(e.CellPos);
			if (item == null)
			{
				return;
			}

			// The mark appears only on the item whose mapping name matches the sort property,
			// ignoring case.
			if (string.Compare(item.MappingName,
				FBindingList.SortProperty.Name, true) != 0)
			{
				return;
			}

			SSDrawGridSortDirection sortDirection;
			if (FBindingList.SortDirection == ListSortDirection.Ascending)
			{
				sortDirection = SSDrawGridSortDirection.Ascending;
			}
			else
			{
				sortDirection = SSDrawGridSortDirection.Descending;
			}
			DrawSortMark(e.GridGraphics, e.ConcatDispStartCell, e.ConcatDispEndCell,
						this.HeaderColor, this.SortMarkColor, sortDirection);
		}

        /// <summary>
        /// ソート可能かどうか
        /// </summary>
        private bool SupportSort()
        {
            // Sorting is available only in read-only mode, with AllowSort on and a binding list
            // that supports sorting.
            if (ReadOnly == false
                || _AllowSort == false
                || FBindingList == null
                || FBindingList.SupportsSorting == false)
            {
                return false;
            }

            return true;
        }
        #endregion

		#region パブリック情報外部定義処理

        /// <summary>
        /// ヘッダクリック時にソートするかどうかを取得/設定する
        /// </summary>
		[DefaultValue(true)]
		public bool AllowSort
		{
			get
			{
				return _AllowSort;
			}
			set
			{
				_AllowSort = value;
			}
		}

		/// <summary>
		/// 入力不可/可能を取得する
		/// </summary>
		public override bool ReadOnly
		{
			get 
			{ 
				return base.ReadOnly; 
			}
			set
			{
				// Any sort is removed when the grid becomes editable, so record order and cell
				// positions stay fixed while new records are added and removed by index.
				if (value == false && FBindingList != null && FBindingList.SupportsSorting == true)
				{
					FBindingList.RemoveSort();
				}
				// A change of mode forgets the tracked new record.
				if (value != base.ReadOnly)
				{
					this.FNewRecord = null;
				}

				// Bindings are always reset and then re-added only for editable mode, so in
				// read-only mode the input controls stay unbound.
				ResetInputControlBinding();
				if (value == false)
				{
					SetInputControlBinding();
				}

				if (FCurrencyManager != null)
				{
					// Refresh makes bound controls re-read the current record after the changes
					// above.
					this.FCurrencyManager.Refresh();
				}

                // The base value changes last; the checks above read the old value through
                // base.ReadOnly.
                base.ReadOnly = value;
			}
		}

		/// <summary>
		/// 列ヘッダー数
		/// </summary>
		public override int HeaderCols
		{
			get
			{
				return base.HeaderCols;
			}
			set
			{
				// ColCount shifts by the same amount, so the number of record or item columns
				// stays the same. For example, changing HeaderCols from 1 to 2 with ColCount 5
				// gives ColCount 6.
				int diff = value - base.HeaderCols;

				base.HeaderCols = value;
				ColCount += diff;
			}
		}

		/// <summary>
		/// 行ヘッダー数
		/// </summary>
		public override int HeaderRows
		{
			get
			{
				return base.HeaderRows;
			}
			set
			{
				// The same adjustment for rows: RowCount grows or shrinks with HeaderRows.
				int diff = value - base.HeaderRows;

				base.HeaderRows = value;
				RowCount += diff;
			}
		}
		#endregion

		#region パブリックメソッド(情報外部定義処理)

		/// <summary>
		/// 新規追加行にフォーカスを移動させます
		/// </summary>
		/// <returns>新規行への移動ができた場合はtrue/移動できなかった場合はfalse</returns>
		[Description("新規追加行へフォーカスを移動させます")]
		public bool GotoNewRecord()
		{
			// Read-only grids never move to a new record.
			if (this.ReadOnly)
			{
				return false;
			}

			if (this.FCurrencyManager == null || this.FBindingList == null)
			{
				return false;
			}

			int oldCount = this.FBindingList.Count;
			Point oldCell = this.CurrentCell;

			if (_BindDirection == SSDrawDataGridBindDirection.Vertical)
			{
				// Without AddNewRow, the method only jumps to the first cell of the last record
				// and returns false.
				if (this.AddNewRow == false && this.FCurrencyManager.Count > 0)
				{
					// 行のテンプレート追加を行わない場合で、データがある場合は最終行に移動する
					Point newCell;
					// Searching right from column -1 finds the first enterable cell in that row.
					if (this.SearchNextCell(
						new Point(-1, ListIndexToPoint(FCurrencyManager.Count - 1)),
						SSDrawGridSearchDirection.Right, out newCell))
					{
						this.CurrentCell = newCell;
					}
					if (this.ContainsFocus == false)
					{
						this.Focus();
					}
					return false;
				}

				// Unless the grid is already on a new record, it adds one template row if that is
				// allowed and moves the current cell there.
				if (this.CheckIsNewRecord(this.CurrentCell) == false)
				{
					if (this.AddNewRow)
					{
						// 行を追加できる場合
						if (base.MaxRows == 0 || base.RowCount < base.MaxRows)
						{
							if (base.RowCount <= 
								base.HeaderRows + FCurrencyManager.Count)
							{
								base.RowCount += 1;
							}
						}
					}

					Point newCell;
					if (SearchNextCell(new Point(-1, ListIndexToPoint(FCurrencyManager.Count)),
						SSDrawGridSearchDirection.Right, out newCell) == false)
					{
						return false;
					}

					this.CurrentCell = newCell;
				}
				// DoRowEnter runs even when the cell did not change, so AddNewRecord is raised for
				// the template row.
				DoRowEnter(this.CurrentCell);
			}
			else
			{
				// Column counterpart of the steps above for horizontal binding, using AddNewCol,
				// MaxCols and a downward search.
				if (this.AddNewCol == false && this.FCurrencyManager.Count > 0)
				{
					// 列のテンプレート追加を行わない場合でデータがある場合は最終列に移動する
					Point newCell;
					if (this.SearchNextCell(
						 new Point(ListIndexToPoint(FCurrencyManager.Count - 1), -1),
						 SSDrawGridSearchDirection.Down, out newCell) )
					{
						this.CurrentCell = newCell;
					}
					if (this.ContainsFocus == false)
					{
						this.Focus();
					}
					return false;
				}

				if (this.CheckIsNewRecord(this.CurrentCell) == false)
				{
					if (this.AddNewCol)
					{
						if (base.MaxCols == 0 || base.ColCount < base.MaxCols)
						{
							if (base.ColCount <= 
								base.HeaderCols + this.FCurrencyManager.Count)
							{
								base.ColCount += 1;
							}
						}
					}

					Point newCell;
					if (this.SearchNextCell(
						new Point(ListIndexToPoint(FCurrencyManager.Count), -1),
						SSDrawGridSearchDirection.Down, out newCell) == false)
					{
						return false;
					}
					this.CurrentCell = newCell;
				}
				DoColEnter(this.CurrentCell);
			}

			// The grid takes focus so the user can type straight into the new record.
			if (this.ContainsFocus == false)
			{
				this.Focus();
			}
			
			// True only if a record was actually added during this call.
			return (oldCount < this.FBindingList.Count);
		}
		
		/// <summary>
		/// グリッドにToolTipを表示するかどうかを取得/設定する
		/// </summary>
		/// <remarks>
		/// 継承元メソッドと置き換えるために new 定義している
		/// </remarks>
		public new bool ShowToolTips
		{
			get
			{
				return base.ShowToolTips;
			}
			set
			{
				base.ShowToolTips = value;
			}
		}

		/// <summary>
		/// グリッド情報をデータテーブル情報に変換する処理
		/// </summary>
		public System.Data.DataTable ExportToDataTable()
		{
			var export = new SSDrawDataGridExport();
			// The grid itself is passed to SSDrawDataGridExport, which builds the table.
			return export.ExportGrid(this);
		}
		#endregion

        #region チェックボックス

        /// <summary>
        /// グリッドがチェックボックスを操作する方法を取得または設定します
        /// </summary>
        [DefaultValue(SSDrawDataGridCheckBoxMode.FollwReadOnly)]
        [Description("グリッドがチェックボックスを操作する方法を取得または設定します。")]
        public SSDrawDataGridCheckBoxMode CheckBoxMode
        {
            get { return _CheckBoxMode; }
            set { _CheckBoxMode = value; }
        }

        /// <summary>
        /// チェックボックスの操作を行うかどうか
        /// </summary>
        /// <returns>true:操作を行う</returns>
        private bool IsControlCheckBox()
        {
            // Never disables toggling; FollwReadOnly allows it only while the grid is editable;
            // any other mode always allows it.
            if (_CheckBoxMode == SSDrawDataGridCheckBoxMode.Never)
            {
                return false;
            }
            if (_CheckBoxMode == SSDrawDataGridCheckBoxMode.FollwReadOnly
                && this.ReadOnly)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// マウス押ボタンが、マウスがクライアント領域内にあるときに解放されたときに発生するイベント処理を行う
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Base handling runs first; a release over a checkbox then toggles the cell's value.
            base.OnMouseUp(e);
            CheckBoxClick(e.X, e.Y);
        }

        /// <summary>
        /// チェックボックス部分のクリック判定
        /// </summary>
        private void CheckBoxClick(int x, int y)
        {
            if (!IsControlCheckBox())
            {
                return;
            }
            Point cellPos;
            bool isCell = MouseToCell(x, y, out cellPos);
            if (!isCell)
            {
                return;
            }
            // Toggling requires HitTest to report an SSCheckBox under the mouse, so clicks
            // elsewhere in the cell do nothing.
            SSCheckBox checkBox = HitTest(new Point(x, y)) as SSCheckBox;
            if (checkBox == null)
            {
                return;
            }

            // 原則セルをクリックしているのにチェックされないということはないので
            // チェックボックスかどうかはここでは判定しないものとする
            ChangeCheckBox(cellPos);
        }

        /// <summary>
        /// コントロールがフォーカスを持ち、ユーザーがキーを押すと発生
        /// </summary>
        /// <remarks>
        /// Formの KeyPreview プロパティが true の時は発生しない
        /// </remarks>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Space toggles only if the base did not handle it, and the key is then always marked
            // handled, even when no checkbox changed.
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }

            if (e.KeyData == Keys.Space)
            {
                CheckBoxBySpaceKey();
                e.Handled = true;
            }
        }

        /// <summary>
        /// スペースキーによる選択したセルのチェック/チェック解除制御
        /// </summary>
        private void CheckBoxBySpaceKey()
        {
            if (!IsControlCheckBox())
            {
                return;
            }
            // Editable grids toggle just the current cell; read-only grids apply one shared state
            // to every selected cell.
            if (!this.ReadOnly)
            {
                // 入力可能ならカレントセルのみ切り替える
                ChangeCheckBox(this.CurrentCell);
                return;
            }

            // 対象になるセルのリストを作成する
            ArrayList selectCell = new ArrayList();
            // Builds the target list from the selection mode: single cells, every cell of the
            // selected rows, or every cell of the selected columns.
            if (this.GridSelection == SSDrawGridSelection.Cell)
            {
                if (!this.MultiSelect)
                {
                    selectCell.Add(this.CurrentCell);
                }
                else
                {
                    for (int listIndex = 0; listIndex < this.SelectedCellList.Count; listIndex++)
                    {
                        selectCell.Add(this.SelectedCellList[listIndex]);
                    }
                }
            }
            else if (this.GridSelection == SSDrawGridSelection.Row)
            {
                ArrayList alSelectRow = new ArrayList();
                if (!this.MultiSelect)
                {
                    alSelectRow.Add(this.CurrentCell.Y);
                }
                else
                {
                    for (int listIndex = 0; listIndex < this.SelectedList.Count; listIndex++)
                    {
                        alSelectRow.Add(this.SelectedList[listIndex]);
                    }
                }

                for (int rowIndex = 0; rowIndex < alSelectRow.Count; rowIndex++)
                {
                    for (int x = 0; x < this.ColCount; x++)
                    {
                        selectCell.Add(new Point(x, (int)alSelectRow[rowIndex]));
                    }
                }
            }
            else if (this.GridSelection == SSDrawGridSelection.Col)
            {
                ArrayList alSelectCol = new ArrayList();
                if (!this.MultiSelect)
                {
                    alSelectCol.Add(this.CurrentCell.X);
                }
                else
                {
                    for (int listIndex = 0; listIndex < this.SelectedList.Count; listIndex++)
                    {
                        alSelectCol.Add(this.SelectedList[listIndex]);
                    }
                }

                for (int colIndex = 0; colIndex < alSelectCol.Count; colIndex++)
                {
                    for (int y = 0; y < this.RowCount; y++)
                    {
                        selectCell.Add(new Point((int)alSelectCol[colIndex], y));
                    }
                }
            }

            // インデックス数が多い方から作業していき、チェックボックスを決めていく
            bool isChecked = true;
            // The last checkbox cell in the list decides the new state: if it is unchecked all
            // targets are checked, otherwise all are unchecked. For example, three rows that are
            // on, off and on all become off, because the last one is on.
            for (int listIndex = selectCell.Count - 1; listIndex >= 0; listIndex--)
            {
                Point cellPos = (Point)selectCell[listIndex];
                SSDrawDataGridItem item_i = GetCheckBoxItem(cellPos);
                if (item_i != null)
                {
                    if (!IsCheckBoxChecked(cellPos))
                    {
                        // チェックボックスがOFFの場合
                        // 全部チェックを入れるモード
                        break;
                    }

                    // チェックボックスがONの場合
                    // 全部チェックを解除するモード
                    isChecked = false;
                    break;
                }
            }

            // 選択したセルをチェックし直す
            for (int listIndex = 0; listIndex < selectCell.Count; listIndex++)
            {
                // チェックボックスのセルかどうかの判定は ChangeCheckBox メソッドに任せる
                ChangeCheckBox((Point)selectCell[listIndex], isChecked);
            }
        }


        /// <summary>
        /// チェックボックスの情報を取得する(チェックボックス以外の場合は、nullを返す)
        /// </summary>
        private SSDrawDataGridItem GetCheckBoxItem(Point cellPos)
        {
            SSDrawDataGridItem item = GetGridItem(cellPos);
            if (item == null || item.ItemType != SSDrawDataGridItemType.CheckBox)
            {
                return null;
            }
            return item;
        }

        /// <summary>
        /// チェックが入っているかどうかを判定する
        /// </summary>
        private bool IsCheckBoxChecked(Point cellPos)
        {
            SSDrawDataGridItem item = GetCheckBoxItem(cellPos);
            if (item == null)
            {
                return false;
            }
            // The record value is compared with CheckTrueValue, so anything else, including
            // CheckFalseValue or null, reads as unchecked.
            return CompareCheckBoxValue(GetCellData(cellPos), item.CheckTrueValue);
        }

        /// <summary>
        /// 値をチェックする
        /// </summary>
        private bool CompareCheckBoxValue(object dataValue, object checkValue)
        {
            try
            {
                // A null record value matches only a null check value.
                if (dataValue == null)
                {
                    return (null == checkValue);
                }
                if (checkValue == null)
                {
                    return (null == dataValue);
                }
                // Values of the same type compare with Equals; otherwise the check value is
                // converted to the record value's type. For example, a bool true and a check value
                // of "True" convert to true and match.
                if (dataValue.GetType() == checkValue.GetType())
                {
                    return dataValue.Equals(checkValue);
                }

                TypeConverter tc = TypeDescriptor.GetConverter(dataValue.GetType());
                if (tc == null)
                {
                    return false;
                }
                return dataValue.Equals(tc.ConvertFrom(checkValue));
            }
            catch
            {
                // Conversion failures count as unchecked.
                return false;
            }
        }

        /// <summary>
        /// 指定したセルのチェックボックスをON/OFFする
        /// </summary>
        private void ChangeCheckBox(Point cellPos)
        {
            SSDrawDataGridItem item = GetCheckBoxItem(cellPos);
            if (item == null)
            {
                return;
            }
            // Flips between CheckTrueValue and CheckFalseValue depending on the current reading.
            if (IsCheckBoxChecked(cellPos))
            {
                ChangeCheckBox(cellPos, false);
            }
            else
            {
                ChangeCheckBox(cellPos, true);
            }
        }

        /// <summary>
        /// 指定したセルのチェックボックスを設定する
        /// </summary>
        private void ChangeCheckBox(Point cellPos, bool isCheck)
        {
            // Requires a record, a selectable cell, the item's default DrawPanel in use, and an
            // enabled checkbox; a custom draw panel therefore prevents toggling.
            if (GetListItem(cellPos) == null)
            {
                return;
            }
            if (!CanSelectCell(cellPos))
            {
                return;
            }
            SSDrawDataGridItem item = GetCheckBoxItem(cellPos);
            if (item == null)
            {
                return;
            }
            SSDrawPanel targetPanel = GetDrawPanel(cellPos);
            if (object.ReferenceEquals(targetPanel, item.DrawPanel) == false
                || item.CheckBox == null
                || item.CheckBox.Enabled == false)
            {
                // チェックボックスの位置でなければ終了
                // チェックボックスが操作不可能であれば終了
                return;
            }
            // チェックする/しないの値はグリッドアイテムの設定から取得する
            if (isCheck)
            {
                SetCheckBoxValue(item, cellPos, item.CheckTrueValue);
            }
            else
            {
                SetCheckBoxValue(item, cellPos, item.CheckFalseValue);
            }
            // Only the changed cell is repainted.
            this.Invalidate(GetCellRect(cellPos));
        }

        /// <summary>
        /// 指定したセルのチェックボックスの値を設定する処理
        /// </summary>
        private void SetCheckBoxValue(SSDrawDataGridItem item, Point cellPos, object newValue)
        {
            // null and DBNull are written unchanged. Values already of the property type, or
            // properties typed as object, take the value as it is; anything else goes through the
            // property type's converter, so an int column with a check value of "1" stores 1.
            PropertyDescriptor pd = GetProperty(item.MappingName);
            if (pd == null)
            {
                return;
            }

            // 指定されている値がnull/DBNullの場合
            if (newValue == null)
            {
                pd.SetValue(GetListItem(cellPos), null);
                return;
            }
            if (newValue == DBNull.Value)
            {
                pd.SetValue(GetListItem(cellPos), DBNull.Value);
                return;
            }

            // 型が同じであればそのまま
            if (pd.PropertyType == newValue.GetType())
            {
                pd.SetValue(GetListItem(cellPos), newValue);
                return;
            }

            // 値の型をobjectとしている場合は、そのまま検出されたデータを格納する
            if (pd.PropertyType == typeof(System.Object))
            {
                pd.SetValue(GetListItem(cellPos), newValue);
                return;
            }

            // データ型変換できるものは変換しておく
            TypeConverter tc = TypeDescriptor.GetConverter(pd.PropertyType);
            if (tc == null)
            {
                return;
            }
            // Conversion errors raised here propagate to the caller.
            pd.SetValue(GetListItem(cellPos), tc.ConvertFrom(newValue));
        }
        #endregion

        #region 固定列スクロール処理
        /// <summary>
        /// 縦方向スクロール処理
        /// </summary>
        /// <param name="scrollRect">スクロールする矩形情報</param>
        /// <param name="scrollValue">スクロール値</param>
        internal override void ScrollGridVertical(
            System.Drawing.Rectangle scrollRect,
            int scrollValue)
        {
            // 縦方向推移
            
            // 縦方向バインドの場合は FixedNo 列をスクロール対象から外して、
            // その左右の部分のみをスクロールさせる
            if (this.BindDirection == SSDrawDataGridBindDirection.Horizonal
                || _GridItems == null)
            {
                // 横方向バインド or item情報がない場合は、継承元の動作とする
                base.ScrollGridVertical(scrollRect, scrollValue);
                return;
            }

            // DataBind(縦方向)時の処理
            int[] aryVisibleCol = GetVisibleColArray(false);
            // In vertical binding, FixedNo columns show numbers relative to TopLeft, so their
            // pixels cannot simply be shifted. The strips between such columns are scrolled, and
            // the columns themselves are invalidated for redrawing. For example, a FixedNo column
            // at x 40..68 in a 300-wide area scrolls 0..40, repaints the column, then scrolls
            // 69..300.
            int scrollLeft = scrollRect.Left;
            bool isLinePos = false;
            for (int x = 0; x < aryVisibleCol.Length; x++)
            {
                int itemIndex = aryVisibleCol[x] - this.HeaderCols;
                if (itemIndex >= 0 
                    && itemIndex < _GridItems.Count
                    && _GridItems[aryVisibleCol[x] - this.HeaderCols].ItemType == SSDrawDataGridItemType.FixedNo)
                {
                    // 固定列の場合
                    Rectangle dispRc = GetColRect(aryVisibleCol[x]);

                    // 固定列から左の部分のScroll書き込み(先頭列の場合は書き込み無し)
                    if (x > 0)
                    {
                        // The strip to the left is scrolled only when the FixedNo column is not
                        // the first visible column.
                        ScrollGrid(new Rectangle(
                                                scrollLeft, scrollRect.Y,
                                                dispRc.Left - scrollLeft, scrollRect.Height),
                                        scrollValue, true);
                    }
                    scrollLeft = dispRc.Right + 1;
                    // The invalidated rectangle is widened one pixel to the left so the column's
                    // border line is redrawn as well.
                    dispRc.X -= 1;
                    dispRc.Width += 1;
                    this.Invalidate(dispRc);
                    isLinePos = true;
                }
            }

            // When no FixedNo column is visible, the normal base scroll applies.
            if (isLinePos)
            {
                // 残りの部分のスクロール
                ScrollGrid(new Rectangle(
                                            scrollLeft, scrollRect.Y,
                                            scrollRect.Right - scrollLeft, scrollRect.Height),
                                scrollValue, true);
                return;
            }

            // 通常スクロール
            base.ScrollGridVertical(scrollRect, scrollValue);
        }


        /// <summary>
        /// 横方向スクロール処理
        /// </summary>
        /// <param name="scrollRect">スクロールする矩形情報</param>
        /// <param name="scrollValue">スクロール値</param>
        internal override void ScrollGridHorizonal(
            System.Drawing.Rectangle scrollRect,
            int scrollValue)
        {
            
            // 横方向推移

            // 横方向バインドの場合は FixedNo 行をスクロール対象から外して、
            // その上下の部分のみをスクロールさせる
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical
                || _GridItems == null)
            {
                // 縦方向バインド or item情報がない場合は、継承元の動作とする
                base.ScrollGridHorizonal(scrollRect, scrollValue);
                return;
            }

            // DataBind(横方向)時の処理
            int[] aryVisibleRow = GetVisibleRowArray(false);
            // Horizontal binding mirrors this with FixedNo rows: the strips above, between and
            // below them are scrolled, and the rows are repainted.
            int scrollTop = scrollRect.Top;
            bool isLinePos = false;
            for (int y = 0; y < aryVisibleRow.Length; y++)
            {
                int itemIndex = aryVisibleRow[y] - this.HeaderRows;
                if (itemIndex >= 0 
                    && itemIndex < _GridItems.Count
                    && _GridItems[aryVisibleRow[y] - this.HeaderRows].ItemType == SSDrawDataGridItemType.FixedNo)
                {
                    // 固定行の場合
                    Rectangle dispRc = GetRowRect(aryVisibleRow[y]);

                    // 固定行から上の部分のScroll書き込み
                    if (y > 0)
                    {
                        ScrollGrid(new Rectangle(
                                                scrollRect.X, scrollTop,
                                                scrollRect.Width, dispRc.Top - scrollTop),
                                        scrollValue, false);
                    }
                    scrollTop = dispRc.Bottom + 1;
                    dispRc.X -= 1;
                    dispRc.Width += 1;
                    this.Invalidate(dispRc);
                    isLinePos = true;
                }
            }

            if (isLinePos)
            {
                // 残りの部分のスクロール
                ScrollGrid(new Rectangle(
                                            scrollRect.X, scrollTop,
                                            scrollRect.Width, scrollRect.Bottom - scrollTop),
                                scrollValue, false);
                return;
            }

            // 通常スクロール
            base.ScrollGridHorizonal(scrollRect, scrollValue);
        }
        #endregion

        #region GridItemの並べ替え

        /// <summary>
        /// マウスのドラッグによる列／行（GridItem）の移動を可能にするかどうかを取得または設定する
        /// </summary>
        [DefaultValue(false)]
        [Description("マウスのドラッグによる列／行（GridItem）の移動を可能にするかどうかを示す値を取得または設定します")]
        public bool AllowGridItemReorder
        {
            get { return _allowGridItemReorder; }
            set { _allowGridItemReorder = value; }
        }

        /// <summary>
        /// 列／行（GridItem）移動中の半透明イメージの背景色を取得または設定する
        /// </summary>
        [Category("表示")]
        [Description("列／行（GridItem）移動中の半透明イメージの背景色を取得または設定します")]
        [DefaultValue(typeof(Color), "ControlDarkDark")]
        public Color GridItemReorderColor
        {
            get { return _gridItemReorderColor; }
            set { _gridItemReorderColor = value; }
        }

        /// <summary>
        /// 列／行（GridItem）移動中の半透明イメージの文字色を取得または設定する
        /// </summary>
        [Category("表示")]
        [Description("列／行（GridItem）移動中の半透明イメージの文字色を取得または設定します")]
        [DefaultValue(typeof(Color), "HighlightText")]
        public Color GridItemReorderForeColor
        {
            get { return _gridItemReorderForeColor; }
            set { _gridItemReorderForeColor = value; }
        }

        /// <summary>
        /// 見出し列／行のドラッグが開始されたときに発生するイベントです
        /// </summary>
        [Description("見出し列／行のドラッグが開始されたときに発生するイベントです")]
        public event EventHandler<SSDrawDataGridItemReorderBeginEventArgs> GridItemReorderBegin;
        /// <summary>
        /// 見出し列／行のドラッグが開始されたときに発生するイベントです
        /// </summary>
        protected virtual void OnGridItemReorderBegin(SSDrawDataGridItemReorderBeginEventArgs e)
        {
            if (GridItemReorderBegin != null)
            {
                GridItemReorderBegin(this, e);
            }
        }

        /// <summary>
        /// 見出し列／行のドラッグを可能にするかどうかを判定するイベントです
        /// </summary>
        [Description("見出し列／行のドラッグを可能にするかどうかを判定するイベントです")]
        public event EventHandler<SSDrawDataGridItemReorderCheckEventArgs> GridItemReorderCheck;
        /// <summary>
        /// 見出し列／行のドラッグを可能にするかどうかを判定するイベントです
        /// </summary>
        protected virtual void OnGridItemReorderCheck(SSDrawDataGridItemReorderCheckEventArgs e)
        {
            if (GridItemReorderCheck != null)
            {
                GridItemReorderCheck(this, e);
            }
        }

        /// <summary>
        /// 見出し列／行のドラッグが終了したときに発生するイベントです
        /// </summary>
        [Description("見出し列／行のドラッグが終了したときに発生するイベントです")]
        public event EventHandler<SSDrawDataGridItemReorderCompleteEventArgs> GridItemReorderComplete;
        /// <summary>
        /// 見出し列／行のドラッグが終了したときに発生するイベントです
        /// </summary>
        protected virtual void OnGridItemReorderComplete(SSDrawDataGridItemReorderCompleteEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("GridItemReorderComplete", this, false, e);
            if (GridItemReorderComplete != null)
            {
                GridItemReorderComplete(this, e);
            }
        }

        /// <summary>
        /// マウスドラッグを開始するかどうかを判定する
        /// </summary>
        protected override void StartDragAndDrop(MouseEventArgs e)
        {
            base.StartDragAndDrop(e);
            if (IsStartDragItem(e))
            {
                StartDragItem(e);
            }
        }

        /// <summary>
        /// 見出し列／行のドラッグが可能かどうかを判定する
        /// </summary>
        private bool IsStartDragItem(MouseEventArgs e)
        {
            // A drag starts only from a header cell, with reordering enabled, and only when at
            // least one other position would accept the item.
            if (!this.AllowGridItemReorder)
            {
                return false;
            }
            Point cellPos;
            if (!MouseToCell(this.MouseDownPoint, out cellPos))
            {
                return false;
            }
            if (!IsHeaderCell(cellPos))
            {
                return false;
            }

            // Each candidate position raises GridItemReorderCheck, so handlers run once per tested
            // position until one accepts.
            bool canDropCell = false;
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                for (int i = 0; i < ColCount; i++)
                {
                    if (i == cellPos.X)
                    {
                        continue;
                    }
                    if (CanDropGridItem(cellPos, i))
                    {
                        canDropCell = true;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < RowCount; i++)
                {
                    if (i == cellPos.Y)
                    {
                        continue;
                    }
                    if (CanDropGridItem(cellPos, i))
                    {
                        canDropCell = true;
                        break;
                    }
                }
            }

            // ドラッグ開始、移動先があるかどうかを判定
            if (!canDropCell)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定した列／行（GridItem）を指定した位置に移動できるかどうか
        /// </summary>
        /// <param name="sourceCellPos">移動対象の見出し列／行の座標</param>
        /// <param name="destCellIndex">移動先の列インデックス／行インデックス</param>
        /// <returns>true:移動できる</returns>
        private bool CanDropGridItem(Point sourceCellPos, int destCellIndex)
        {
            // 見出し列／行の座標もインデックスに変換して、まとめて判定処理を制御する
            int sourceCellIndex = ChangeCellPosToCellIndex(sourceCellPos);
            // The range check runs before the event, so handlers only see moves within the item
            // range.
            if (!CanMoveGridItem(sourceCellIndex, destCellIndex))
            {
                return false;
            }

            // 移動可否判定イベント発生
            SSDrawDataGridItemReorderCheckEventArgs e
                = new SSDrawDataGridItemReorderCheckEventArgs(sourceCellPos, destCellIndex);
            SetGridItemReorderCheckDefault(e);
            OnGridItemReorderCheck(e);
            if (e.Cancel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 列（GridItem）／行（GridItem）の並べ替え可能かどうかのデフォルト値設定を行う
        /// </summary>
        private void SetGridItemReorderCheckDefault(SSDrawDataGridItemReorderCheckEventArgs e)
        {
            // Numbering items can neither be moved nor receive a drop.
            SSDrawDataGridItem sourceItem = GetGridItem(e.DragBeginCellPos);
            if (IsNumberGridItem(sourceItem))
            {
                // 移動対象の見出し列／行が番号表示の場合は移動できない
                e.Cancel = true;
            }
            SSDrawDataGridItem destItem = GetGridItem(e.DestCellIndex);
            if (IsNumberGridItem(destItem))
            {
                // 移動先が番号表示の場合はキャンセル
                e.Cancel = true;
            }

            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                Point cell = e.DragBeginCellPos;
                // Items stay on their side of the fixed boundary. For example, with FixedCols 3,
                // source column 1 may drop at indexes up to 3, and source column 5 at 3 or above.
                if (cell.X < this.FixedCols)
                {
                    // 移動元の列が固定列の場合は、移動先の列も固定列内か
                    e.Cancel = (e.DestCellIndex > this.FixedCols) || e.Cancel;
                }
                else
                {
                    // 移動元の列が固定列でない場合は、移動先の列も固定列外か
                    e.Cancel = (e.DestCellIndex < this.FixedCols) || e.Cancel;
                }
            }
            else
            {
                if (e.DragBeginCellPos.Y < this.FixedRows)
                {
                    // 移動元の行が固定行の場合は、移動先の行も固定行内か
                    e.Cancel = (e.DestCellIndex > FixedRows) || e.Cancel;
                }
                else
                {
                    // 移動元の行が固定行でない場合は、移動先の行も固定行外か
                    e.Cancel = (e.DestCellIndex < this.FixedRows) || e.Cancel;
                }
            }
        }

        /// <summary>
        /// グリッドアイテムが番号列かどうかを判定する
        /// </summary>
        private bool IsNumberGridItem(SSDrawDataGridItem item)
        {
            if (item == null)
            {
                return false;
            }

            if (item.ItemType == SSDrawDataGridItemType.No
                || item.ItemType == SSDrawDataGridItemType.FixedNo)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 指定した番号の列／行（GridItem）を指定した番号位置に移動できるかどうかを判定する
        /// </summary>
        private bool CanMoveGridItem(int sourceCellIndex, int destCellIndex)
        {
            int sourceItemIndex = ChangeCellIndexToItemIndex(sourceCellIndex);
            // The source must be an existing item; the destination may equal Count, which means
            // after the last item.
            if (sourceItemIndex < 0 || sourceItemIndex > GridItems.Count - 1)
            {
                return false;
            }
            int destItemIndex = ChangeCellIndexToItemIndex(destCellIndex);
            if (destItemIndex < 0 || destItemIndex > GridItems.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 見出し列／行の座標を列インデックス／行インデックスに変換する
        /// </summary>
        private int ChangeCellPosToCellIndex(Point cellPos)
        {
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                return cellPos.X;
            }
            else
            {
                return cellPos.Y;
            }
        }

        /// <summary>
        /// 列インデックス／行インデックスをGridItemインデックスに変換する
        /// </summary>
        private int ChangeCellIndexToItemIndex(int cellIndex)
        {
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                return cellIndex - HeaderCols;
            }
            else
            {
                return cellIndex - HeaderRows;
            }
        }

        /// <summary>
        /// 列インデックス／行インデックスからGridItemを取得する
        /// </summary>
        private SSDrawDataGridItem GetGridItem(int cellIndex)
        {
            int itemIndex = ChangeCellIndexToItemIndex(cellIndex);
            if (0 <= itemIndex && itemIndex < _GridItems.Count)
            {
                return _GridItems[itemIndex];
            }
            return null;
        }

        /// <summary>
        /// 見出し列／行のドラッグを開始する
        /// </summary>
        private void StartDragItem(MouseEventArgs e)
        {
            Point cellPos;
            if (!MouseToCell(this.MouseDownPoint, out cellPos))
            {
                return;
            }
            // The start cell is kept for the whole drag; dropping and painting both read it.
            _dragItemStartCellPos = cellPos;
            // ドラッグを開始する見出し列／行を設定
            SSDrawDataGridItemReorderBeginEventArgs args
                = new SSDrawDataGridItemReorderBeginEventArgs(_dragItemStartCellPos);
            // ドラッグ開始ユーザー処理呼び出し
            OnGridItemReorderBegin(args);

            // ドラッグ開始で、見出し列／行の画像を作成しておく
            _dragItemImage = GetDragItemImage(_dragItemStartCellPos);
            // 見出し列／行のドラッグフラグオン
            _isNowDragItem = true;
            // 自身をドロップ先にする(ドロップ先がないと、ボタンを離した時にドラッグが取り消される)
            this.AllowDrop = true;
            // DoDragDrop関数呼び出し
            this.DoDragDrop(_dragItemStartCellPos, System.Windows.Forms.DragDropEffects.Move);
        }

        /// <summary>
        /// ドラッグ開始された列／行（見出しセル）の描画用ビットマップを取得する
        /// </summary>
        private Bitmap GetDragItemImage(Point dragStartCellPos)
        {
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                return GetDragItemImageVertical(dragStartCellPos.X);
            }
            else
            {
                return GetDragItemImageHorizonal(dragStartCellPos.Y);
            }
        }

        /// <summary>
        /// ドラッグ対象の列の描画用ビットマップを取得する
        /// </summary>
        /// <param name="colIndex">ドラッグ対象の列インデックス</param>
        private Bitmap GetDragItemImageVertical(int colIndex)
        {
            // The bitmap spans the column's width and the visible header height; each header cell
            // is drawn at x 0, so the image holds only this column.
            Bitmap colBitmap = new Bitmap(this.ColWidths[colIndex], GetVisibleHeaderRowHeights());
            using (Graphics g = Graphics.FromImage(colBitmap))
            {
                // 見出しセルの内部領域矩形を取得する
                for (int rowIndex = 0; rowIndex < HeaderRows; rowIndex++)
                {
                    Point drawCell = new Point(colIndex, rowIndex);
                    Rectangle drawRect = GetCellInnerRect(drawCell);
                    drawRect.Offset(-drawRect.X, 0);
                    // 矩形内を描画する
                    DrawDragItemImageToBitmap(g, drawCell, drawRect);
                }
            }
            return colBitmap;
        }

        /// <summary>
        /// ドラッグ対象の行の描画用ビットマップを取得する
        /// </summary>
        /// <param name="rowIndex">ドラッグ対象の行インデックス</param>
        private Bitmap GetDragItemImageHorizonal(int rowIndex)
        {
            // Row counterpart: the full visible header width by the row's height, with each header
            // cell drawn at y 0.
            Bitmap rowBitmap = new Bitmap(GetVisibleHeaderColWidths(), this.RowHeights[rowIndex]);
            using (Graphics g = Graphics.FromImage(rowBitmap))
            {
                // 見出しセルの内部領域矩形を取得する
                for (int colIndex = 0; colIndex < HeaderCols; colIndex++)
                {
                    Point drawCell = new Point(colIndex, rowIndex);
                    Rectangle drawRect = GetCellInnerRect(drawCell);
                    drawRect.Offset(0, -drawRect.Y);
                    // 矩形内を描画する
                    DrawDragItemImageToBitmap(g, drawCell, drawRect);
                }
            }
            return rowBitmap;
        }

        /// <summary>
        /// 見出し列／行の描画用ビットマップを描画する
        /// </summary>
        private void DrawDragItemImageToBitmap(Graphics graphics, Point drawCell, Rectangle drawRect)
        {
            SSDrawPanel drawPanel = GetDrawPanel(drawCell);
            if (drawPanel == null)
            {
                drawPanel = GetDummyPanel(drawCell);
            }
            // The cell's panel, or a shared empty panel when the cell has none, is recoloured with
            // the reorder colours and moved to the target rectangle before drawing into the
            // bitmap.
            drawPanel.BackColor = this._gridItemReorderColor;
            drawPanel.ForeColor = this._gridItemReorderForeColor;
            drawPanel.Bounds = drawRect;
            drawPanel.DrawControl(graphics, drawRect, true);
        }

        /// <summary>
        /// 空のパネルを取得する
        /// </summary>
        private SSDrawPanel GetDummyPanel(Point cellPos)
        {
            if (_dummyPanel == null)
            {
                _dummyPanel = new SSDrawPanel();
            }
            return _dummyPanel;
        }

        /// <summary>
        /// マウスドラッグ中に、表示用カーソルをどのように更新するかを決定するためのフィードバックを発生させるイベント処理を行う
        /// </summary>  
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            base.OnGiveFeedback(gfbevent);
            if (!this._isNowDragItem)
            {
                return;
            }
            // Default drag cursors are suppressed while a header item is being dragged.
            gfbevent.UseDefaultCursors = false;
        }

        /// <summary>
        /// ドラッグがグリッドに入ったときに、見出し列／行の移動を受け入れる
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            if (this._isNowDragItem)
            {
                // Accepting Move on entry keeps the drag alive over this grid; AllowDrop was set
                // when the drag started.
                drgevent.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// マウスドラッグ中の実行中のドラッグアンドドロップ操作の状態が変更されたときに発生するイベント処理を行う
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            base.OnQueryContinueDrag(qcdevent);
            if (!this._isNowDragItem)
            {
                return;
            }
            // On cancel, the image is discarded and the headers are repainted without the ghost.
            if (qcdevent.Action == DragAction.Cancel)
            {
                InitDragItemWork();
                GridHeaderInvalidate();
            }
            else if (qcdevent.Action == DragAction.Drop)
            {
                qcdevent.Action = DragAction.Drop;
                // The drop is handled here, on the drag source side.
                DropGridItem();
            }
            else
            {
                // During movement the headers are repainted, so OnPaint redraws the ghost image
                // and the drop line at the cursor.
                GridHeaderInvalidate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// 見出し列／行ドラッグ時に使用するフラグや画像を初期化する
        /// </summary>
        private void InitDragItemWork()
        {
            // Disposing the image and clearing the flag stops OnPaint from drawing the ghost.
            _dragItemImage.Dispose();
            _dragItemImage = null;

            _isNowDragItem = false;
        }

        /// <summary>
        /// ヘッダ領域を再描画する
        /// </summary>
        private void GridHeaderInvalidate()
        {
            Rectangle invalidateRect = GetDragItemHeaderRect();
            this.Invalidate(invalidateRect);
        }

        /// <summary>
        /// 見出し列／行ドラッグ時に再描画するヘッダ領域を取得する
        /// </summary>
        private Rectangle GetDragItemHeaderRect()
        {
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                // Vertical binding repaints the full width across the visible header rows;
                // horizontal binding repaints the full height across the visible header columns.
                int headerRowHeights = GetVisibleHeaderRowHeights();
                return new Rectangle(0, 0, this.Width, headerRowHeights);
            }
            else
            {
                int headerColWidths = GetVisibleHeaderColWidths();
                return new Rectangle(0, 0, headerColWidths, this.Height);
            }
        }

        /// <summary>
        /// 見出し列／行をドロップする
        /// </summary>
        private void DropGridItem()
        {
            // Drag state is cleared first, so even a rejected drop ends the drag.
            InitDragItemWork();
            int destCellIndex = GetDropItemCellIndex(Cursor.Position);
            if (!CanDropGridItem(this._dragItemStartCellPos, destCellIndex))
            {
                this.Invalidate();
                return;
            }
            // 見出し列／行の移動処理直前イベントを呼び出す
            SSDrawDataGridItemReorderCompleteEventArgs completeEvent
                = new SSDrawDataGridItemReorderCompleteEventArgs(_dragItemStartCellPos, destCellIndex);
            // GridItemReorderComplete can still cancel the move after the check has passed.
            OnGridItemReorderComplete(completeEvent);
            if (completeEvent.Cancel)
            {
                this.Invalidate();
                return;
            }
            // ドラッグ開始位置の列／行インデックスを取得する
            int beginCellIndex = ChangeCellPosToCellIndex(_dragItemStartCellPos);
            // ドロップ位置から、見出し列／行の並び替えを行う
            MoveGridItem(beginCellIndex, destCellIndex);
            // 見出し列／行の並び替えで表示位置をずらす
            AdjustTopLeftAfterMoveGridItem(beginCellIndex, destCellIndex);
            this.Invalidate();
        }

        /// <summary>
        /// ドロップされた座標から、列／行のインデックスを取得する
        /// </summary>
        /// <param name="cursorPosition">ドロップ終了時のカーソル座標</param>
        private int GetDropItemCellIndex(Point cursorPosition)
        {
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                return GetDropItemColIndex(cursorPosition);
            }
            else
            {
                return GetDropItemRowIndex(cursorPosition);
            }
        }

        /// <summary>
        /// ドロップされた座標から、移動先の列番号を取得する
        /// </summary>
        /// <param name="cursorPosition">ドロップ終了時のカーソル座標</param>
        private int GetDropItemColIndex(Point cursorPosition)
        {
            // Computes the midpoint of each column from the left edge, with hidden columns left of
            // the scroll origin counted as zero width, and returns the first column whose midpoint
            // is at or right of the cursor: an insert-before index. For example, widths 40, 60 and
            // 80 give midpoints 20, 70 and 150, so x 50 returns 1 and x 200 returns ColCount.
            List<int> listPosition = new List<int>();
            int left = 0;
            for (int colIndex = 0; colIndex < this.ColCount; colIndex++)
            {
                int colWidth = this.ColWidths[colIndex];
                Point cellPos = new Point(colIndex, this.TopLeft.Y);
                if (!IsVisibleCell(cellPos, false))
                {
                    if (colIndex < this.TopLeft.X)
                    {
                        colWidth = 0;
                    }
                }

                int pos = colWidth / 2 + left;
                listPosition.Add(pos);
                left += colWidth;
            }

            Point mousePosition = this.PointToClient(cursorPosition);
            int cursorLeft = mousePosition.X;
            for (int i = 0; i < listPosition.Count; i++)
            {
                if (cursorLeft <= listPosition[i])
                {
                    return i;
                }
            }

            return this.ColCount;
        }

        /// <summary>
        /// ドロップされた座標から、移動先の行番号を取得する
        /// </summary>
        /// <param name="cursorPosition">ドロップ終了時のカーソル座標</param>
        private int GetDropItemRowIndex(Point cursorPosition)
        {
            // Row counterpart using row heights and the cursor's Y.
            List<int> listPosition = new List<int>();
            int top = 0;
            for (int rowIndex = 0; rowIndex < this.RowCount; rowIndex++)
            {
                int rowHeight = this.RowHeights[rowIndex];
                Point cellPos = new Point(this.TopLeft.X, rowIndex);
                if (!IsVisibleCell(cellPos, false))
                {
                    if (rowIndex < this.TopLeft.Y)
                    {
                        rowHeight = 0;
                    }
                }

                int pos = rowHeight / 2 + top;
                listPosition.Add(pos);
                top += rowHeight;
            }

            Point mousePosition = this.PointToClient(cursorPosition);
            int cursorTop = mousePosition.Y;
            for (int i = 0; i < listPosition.Count; i++)
            {
                if (cursorTop <= listPosition[i])
                {
                    return i;
                }
            }

            return this.RowCount;
        }

        /// <summary>
        /// 指定した列／行（GridItem）を指定した位置に移動する
        /// </summary>
        /// <param name="sourceCellIndex">移動対象の列インデックス／行インデックス</param>
        /// <param name="destCellIndex">移動先の列インデックス／行インデックス</param>
        public void MoveGridItem(int sourceCellIndex, int destCellIndex)
        {
            // Moves outside the item range are ignored without error.
            if (!CanMoveGridItem(sourceCellIndex, destCellIndex))
            {
                return;
            }
            int sourceItemIndex = ChangeCellIndexToItemIndex(sourceCellIndex);
            int destItemIndex = ChangeCellIndexToItemIndex(destCellIndex);
            // The destination is an insert-before index. The items and their matching widths or
            // heights move together, so each item keeps its size.
            GridItems.Move(sourceItemIndex, destItemIndex);

            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                ColWidths.Move(sourceCellIndex, destCellIndex);
            }
            else
            {
                RowHeights.Move(sourceCellIndex, destCellIndex);
            }
            AdjustCurrentCellAfterMoveGridItem(sourceCellIndex, destCellIndex);
        }

        /// <summary>
        /// カレントセルの位置をグリッドの並び替えに合わせて移動する
        /// </summary>
        private void AdjustCurrentCellAfterMoveGridItem(int sourceCellIndex, int destCellIndex)
        {
            int currentCellIndex = ChangeCellPosToCellIndex(this.CurrentCell);
            int addValue = 0;
            // The current cell follows the moved item or shifts to fill the gap. For example,
            // moving index 2 to insert before 5 places the item at 4, so a current cell at 2 moves
            // by +2 and a current cell at 3 moves by -1.
            if (currentCellIndex == sourceCellIndex)
            {
                if (sourceCellIndex >= destCellIndex)
                {
                    addValue = destCellIndex - sourceCellIndex;
                }
                else
                {
                    addValue = destCellIndex - sourceCellIndex - 1;
                }
            }
            else
            {
                int beginCellIndex = Math.Min(sourceCellIndex, destCellIndex);
                int endCellIndex = Math.Max(sourceCellIndex, destCellIndex);
                if (beginCellIndex <= currentCellIndex && currentCellIndex < endCellIndex)
                {
                    if (sourceCellIndex < destCellIndex)
                    {
                        addValue = -1;
                    }
                    else
                    {
                        addValue = 1;
                    }
                }
            }
            MoveCurrentCellAfterMoveGridItem(addValue);
        }

        /// <summary>
        /// カレントセルの座標を指定した数値分だけ移動する
        /// </summary>
        private void MoveCurrentCellAfterMoveGridItem(int addValue)
        {
            // カレントセルの位置を移動したい場所に移動するが、GridSelection.ColやGridSelection.Rowの場合
            // 行／列の選択が行われてしまう。そこで、一時的にAutoScrollInCurrentCellChangeを無効にする
            bool isAutoScroll = this.AutoScrollInCurrentCellChange;
            this.AutoScrollInCurrentCellChange = false;

            try
            {
                if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
                {
                    // カレントセルのX座標を進める
                    ArrayList selectedList = null;
                    // In row or column multi-select, the selection list is saved and restored,
                    // because moving the current cell would otherwise replace it.
                    if (this.GridSelection == SSDrawGridSelection.Row && this.MultiSelect)
                    {
                        selectedList = this.SelectedList.GetArrayList();
                    }
                    this.CurrentCell = new Point(this.CurrentCell.X + addValue, this.CurrentCell.Y);

                    if (selectedList != null)
                    {
                        this.SelectedList.SetArrayList(selectedList);
                    }
                }
                else
                {
                    // カレントセルのY座標を進める
                    ArrayList selectedList = null;
                    if (this.GridSelection == SSDrawGridSelection.Col && this.MultiSelect)
                    {
                        selectedList = this.SelectedList.GetArrayList();
                    }
                    this.CurrentCell = new Point(this.CurrentCell.X, this.CurrentCell.Y + addValue);

                    if (selectedList != null)
                    {
                        this.SelectedList.SetArrayList(selectedList);
                    }
                }
            }
            finally
            {
                this.AutoScrollInCurrentCellChange = isAutoScroll;
            }
        }

        /// <summary>
        /// 見出し列／行が移動されたときの表示位置をスクロールさせる
        /// </summary>
        private void AdjustTopLeftAfterMoveGridItem(int sourceCellIndex, int destCellIndex)
        {
            // After a move to the right, the item ends up one index before the drop index, so
            // scrolling targets that position.
            if (sourceCellIndex < destCellIndex)
            {
                destCellIndex--;
            }
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                Point newCell = new Point(destCellIndex, this.TopLeft.Y);
                this.ScrollIntoView(newCell);
            }
            else
            {
                Point newCell = new Point(this.TopLeft.X, destCellIndex);
                this.ScrollIntoView(newCell);
            }
        }

        /// <summary>
        /// コントロールを再描画する処理
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The ghost image is painted after the base paint, so it lies on top of the grid.
            if (this._isNowDragItem)
            {
                DrawDragItemImage(e);
            }
        }

        /// <summary>
        /// ドラッグ操作による見出し列／行の描画を行う
        /// </summary>
        private void DrawDragItemImage(PaintEventArgs e)
        {
            // Nothing is drawn while the cursor is over a position that would refuse the drop.
            int destCellIndex = GetDropItemCellIndex(Cursor.Position);
            if (!this.CanDropGridItem(this._dragItemStartCellPos, destCellIndex))
            {
                return;
            }
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                // ドロップ先の目印線を描画する
                int dropItemLeft = GetVisibleColWidths(destCellIndex - 1) + 1;
                // The drop line sits one pixel past the visible widths up to the column before the
                // drop index, and spans the header rows.
                DrawGirItemDropLine(e.Graphics, new Point(dropItemLeft, 0), new Point(dropItemLeft, GetVisibleHeaderRowHeights()), this.HeaderLine.Width + 1);
            }
            else
            {
                // ドロップ先の目印線を描画する
                int dropItemTop = GetVisibleRowHeights(destCellIndex - 1) + 1;
                DrawGirItemDropLine(e.Graphics, new Point(0, dropItemTop), new Point(GetVisibleHeaderColWidths(), dropItemTop), this.HeaderLineHorz.Width + 1);
            }

            // ドラッグ操作しているアイコン画像を描画する
            // ドラッグ開始位置のセルの矩形を求める
            Point mousePosition = this.PointToClient(Cursor.Position);
            Rectangle beginCellRect = GetCellInnerRect(this._dragItemStartCellPos);
            Rectangle dragItemPosition;
            if (this.BindDirection == SSDrawDataGridBindDirection.Vertical)
            {
                dragItemPosition = new Rectangle(beginCellRect.X, 0, this._dragItemImage.Width, this._dragItemImage.Height);
                // The image follows the horizontal mouse movement since mouse-down, while staying
                // at the top edge.
                dragItemPosition.Offset(mousePosition.X - this.MouseDownPoint.X, 0);
            }
            else
            {
                dragItemPosition = new Rectangle(0, beginCellRect.Y, this._dragItemImage.Width, this._dragItemImage.Height);
                dragItemPosition.Offset(0, mousePosition.Y - this.MouseDownPoint.Y);
            }

            // ドラッグ操作のアイコン画像を描画する
            DrawTranslucentGridItemImage(e.Graphics, this._dragItemImage, dragItemPosition);
        }

        /// <summary>
        /// 見出し列／行ドラッグ中の移動先の目印線を描画する
        /// </summary>
        private void DrawGirItemDropLine(Graphics graphics, Point startPoint, Point endPoint, float penWidth)
        {
            using (Pen p = new Pen(SystemColors.Highlight, penWidth))
            {
                graphics.DrawLine(p, startPoint, endPoint);
            }
        }

        /// <summary>
        /// ドラッグ操作している見出し列／行のアイコン画像を描画する
        /// </summary>
        private void DrawTranslucentGridItemImage(Graphics graphics, Bitmap bmp, Rectangle drawRect)
        {
            // 描画する半透明画像を作成
            ColorMatrix m = new ColorMatrix();
            m.Matrix00 = 1f;
            m.Matrix11 = 1f;
            m.Matrix22 = 1f;
            // Matrix33 scales alpha by 0.5, so the image is drawn half transparent; the other
            // diagonal entries leave the colours unchanged.
            m.Matrix33 = 0.5f;
            m.Matrix44 = 1f;

            using (ImageAttributes ia = new ImageAttributes())
            {
                ia.SetColorMatrix(m);
                graphics.DrawImage(
                    this._dragItemImage,
                    drawRect,
                    0, 0, drawRect.Width, drawRect.Height,
                    GraphicsUnit.Pixel, ia);
            }
        }

        #endregion

        // ログ取得処理

        #region イベントログ取得

        /// <summary>
        /// コントロールがフォーカス状態になるとき発生するイベントです
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            // Each override in this region writes an operation log entry and then calls the base,
            // so the entry is written before any handler runs.
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        /// <summary>
        /// コントロールがフォーカス状態ではなくなるときに発生するイベントです
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        /// <summary>
        /// マウスでコントロールをクリックしたときに発生するイベントです
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, false, e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// キーが押されたときに発生するイベントです。
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// コントロールの Double クリック時のイベントです
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            // Double-click logging records the current cell instead of event arguments.
            InternalLogCollectHelper.OutputOperationLog(
                "DoubleClick",
                this,
                false,
                InternalLogCollectHelper.RemarkKind.DrawGridCurrentCell);
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// コントロールの CellClick イベントです
        /// </summary>
        protected override void OnCellClick(SSDrawGridEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("CellClick", this, false, e.CellPos);
            base.OnCellClick(e);
        }

        /// <summary>
        /// 別のセルがカレントセルになったときに発生します
        /// </summary>
        protected override void OnCellEnter(Point newCell)
        {
            InternalLogCollectHelper.OutputOperationLog("CellEnter", this, true, newCell);
            base.OnCellEnter(newCell);
        }

        /// <summary>
        /// 別のセルがカレントセルになろうとしたときに発生します
        /// </summary>
        protected override void OnCellLeave(SSDrawGridCancelEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("CellLeave", this, true);
            base.OnCellLeave(e);
        }

        /// <summary>
        /// 表示範囲が変更されたときに発生します
        /// </summary>
        protected override void OnTopLeftChange()
        {
            // The scroll-origin change is logged with the new top-left position.
            InternalLogCollectHelper.OutputOperationLog(
                "TopLeftChange",
                this,
                false,
                InternalLogCollectHelper.RemarkKind.DrawGridTopLeft);
            base.OnTopLeftChange();
        }

        #endregion

    }
}
