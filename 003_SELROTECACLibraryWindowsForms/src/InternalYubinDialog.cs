/*
 * A borderless modal dialog that looks up postal codes either by address text or by large-business
 * name, lists the matches in a grid and hands back the chosen entry. Execute stores the starting
 * postal code, restores the last saved size, places the form just below or above a base control
 * and shows it modally; Load pre-fills the search box from that code. A search fills FAddressList,
 * and drawing, sorting and selection all reach entries through it by grid row minus header rows.
 * Because the form has no border, presses near an edge of shapeClient run a drag-and-drop loop
 * that resizes the form. The size at close is kept in a static field and reused by the next
 * Execute.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// InternalYubinDialog の概要の説明です。
	/// </summary>
	internal class InternalYubinDialog : System.Windows.Forms.Form
	{
		private SSDrawDataGrid gridAddress;
		private SSPanel pnlAddress;
		private SSButton btnSearch;
		private SSPanel pnlBottom;
		private SSButton btnOK;
		private SSButton btnCancel;
		private SSDrawDataGridItem itemNo;
		private SSDrawDataGridItem itemYubinNo;
		private SSDrawDataGridItem itemAddress;
		private SSShapePanel shapeBar;
		private SSShapePanel shapeClient;
		private SSGroupBox grpYubinNo;
		private SSPanel pnlYubinNo;
		private SSLabel lblSearchMessage;
		private SSRadioButton radioAddress;
		private SSRadioButton radioJigyosyo;
		private SSTextBox tbxSearch;
		private SSLabel lblSearchTitle;

		/// <summary> 必要なデザイナ変数です。</summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Starting postal code from Execute; read only in Load to pre-fill the search box.
		/// </summary>
		private string FYubinNo = string.Empty;
		/// <summary>
		/// Value returned through Execute's out parameter; it stays null unless SelectAddress finds
		/// a valid row.
		/// </summary>
		private SSAddressInfo FAddressInfo;
		/// <summary>
		/// Current search results, sorted in place by ListSort; grid row r (below the headers)
		/// shows element r minus HeaderRows.
		/// </summary>
		private ArrayList FAddressList;

		//フォームの端のドラッグ用
		private DragKind FDragKind;
		/// <summary>
		/// True means ascending; ListSort flips it when the same column is chosen twice in a row.
		/// </summary>
		private bool FIsSortUp = true;
		/// <summary>
		/// Set by Execute: true when the form opened below the base control, which makes the bottom
		/// edge draggable, and false when it opened above, which makes the top edge draggable.
		/// </summary>
		private bool FIsShowDown = true;
		private bool FIsIncludeJigyosyo; //検索結果に事業所等名があるか
		/// <summary>
		/// Set by each search (false for address mode, true for business mode) and flipped by F6;
		/// it also decides which sort key column 2 maps to.
		/// </summary>
		private bool FIsDispJigysyo; //大口事業所等名を表示するか
		/// <summary>
		/// Static, so every instance shares it; Size.Empty means no dialog has closed yet, and
		/// Execute then keeps the designer size.
		/// </summary>
		private static Size FFormDefaultSize = Size.Empty;
		/// <summary>
		/// Screen point of the left-button press on shapeClient; Point.Empty means no press is
		/// pending, which IsStartDrag checks.
		/// </summary>
		private Point FMouseDownPoint = Point.Empty;
		/// <summary>
		/// Form bounds saved at the press; ChangeSizeAtDrag always starts from these, so deltas
		/// measured from the press point are never added twice.
		/// </summary>
		private Rectangle FFormRect = Rectangle.Empty;
		/// <summary>
		/// Current sort column; each new search resets it to None through ListSort.
		/// </summary>
		private SortKind FSortKind;

		public InternalYubinDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.components = new System.ComponentModel.Container();
			this.tbxSearch = new SSTextBox();
			this.lblSearchTitle = new SSLabel();
			this.gridAddress = new SSDrawDataGrid(this.components);
			this.itemNo = new SSDrawDataGridItem();
			this.itemYubinNo = new SSDrawDataGridItem();
			this.itemAddress = new SSDrawDataGridItem();
			this.pnlAddress = new SSPanel();
			this.radioJigyosyo = new SSRadioButton();
			this.radioAddress = new SSRadioButton();
			this.btnSearch = new SSButton();
			this.lblSearchMessage = new SSLabel();
			this.pnlBottom = new SSPanel();
			this.shapeBar = new SSShapePanel();
			this.btnCancel = new SSButton();
			this.btnOK = new SSButton();
			this.shapeClient = new SSShapePanel();
			this.grpYubinNo = new SSGroupBox();
			this.pnlYubinNo = new SSPanel();
			this.pnlAddress.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.shapeClient.SuspendLayout();
			this.grpYubinNo.SuspendLayout();
			this.pnlYubinNo.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbxSearch
			// 
			this.tbxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxSearch.ImeMode = System.Windows.Forms.ImeMode.On;
			this.tbxSearch.Location = new System.Drawing.Point(16, 56);
			this.tbxSearch.Name = "tbxSearch";
			this.tbxSearch.Size = new System.Drawing.Size(384, 23);
			this.tbxSearch.TabIndex = 3;
			this.tbxSearch.Text = "";
			// 
			// lblSearchTitle
			// 
			this.lblSearchTitle.AutoSize = true;
			this.lblSearchTitle.Location = new System.Drawing.Point(8, 36);
			this.lblSearchTitle.Name = "lblSearchTitle";
			this.lblSearchTitle.Size = new System.Drawing.Size(237, 19);
			this.lblSearchTitle.TabIndex = 2;
			this.lblSearchTitle.Text = "住所（都道府県名は省略可能）";
			this.lblSearchTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gridAddress
			// 
			this.gridAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gridAddress.ColCount = 3;
			this.gridAddress.ColWidths.Values = new int[] {
															  36,
															  90,
															  240};
			this.gridAddress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridAddress.GridItems.AddRange(new SSDrawDataGridItem[] {
																			 this.itemNo,
																			 this.itemYubinNo,
																			 this.itemAddress});
			this.gridAddress.GridSelection = SELROTEC.ACLibrary.Windows.Forms.SSDrawGridSelection.Row;
			this.gridAddress.Location = new System.Drawing.Point(0, 104);
			this.gridAddress.Name = "gridAddress";
			this.gridAddress.RowCount = 11;
			this.gridAddress.RowHeights.Values = new int[0];
			this.gridAddress.RowSizing = false;
			this.gridAddress.ScrollBars = SELROTEC.ACLibrary.Windows.Forms.SSDrawGridScrollBars.Vertical;
			this.gridAddress.Size = new System.Drawing.Size(472, 244);
			this.gridAddress.TabIndex = 1;
			this.gridAddress.HeaderClick += new SELROTEC.ACLibrary.Windows.Forms.SSDrawGridHandler(this.gridAddress_HeaderClick);
			this.gridAddress.DrawCell += new SELROTEC.ACLibrary.Windows.Forms.SSDrawGridDrawCellHandler(this.gridAddress_DrawCell);
			this.gridAddress.DoubleClick += new System.EventHandler(this.gridAddress_DoubleClick);
			this.gridAddress.SizeChanged += new System.EventHandler(this.gridAddress_SizeChanged);
			this.gridAddress.SetDrawText += new SELROTEC.ACLibrary.Windows.Forms.SSDrawGridHandler(this.gridAddress_SetDrawText);
			// 
			// itemNo
			// 
			this.itemNo.DrawLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.itemNo.DrawLabel.Location = new System.Drawing.Point(1, 1);
			this.itemNo.DrawLabel.Name = "";
			this.itemNo.DrawLabel.Size = new System.Drawing.Size(6, 6);
			this.itemNo.DrawLabel.TabIndex = 0;
			this.itemNo.DrawLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.itemNo.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.itemNo.HeaderLabel.Location = new System.Drawing.Point(1, 1);
			this.itemNo.HeaderLabel.Name = "";
			this.itemNo.HeaderLabel.Size = new System.Drawing.Size(6, 6);
			this.itemNo.HeaderLabel.TabIndex = 0;
			this.itemNo.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.itemNo.HeaderText = "行";
			this.itemNo.ItemType = SELROTEC.ACLibrary.Windows.Forms.SSDrawDataGridItemType.No;
			// 
			// itemYubinNo
			// 
			this.itemYubinNo.DrawLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.itemYubinNo.DrawLabel.Location = new System.Drawing.Point(1, 1);
			this.itemYubinNo.DrawLabel.Name = "";
			this.itemYubinNo.DrawLabel.Size = new System.Drawing.Size(6, 6);
			this.itemYubinNo.DrawLabel.TabIndex = 0;
			this.itemYubinNo.DrawLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.itemYubinNo.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.itemYubinNo.HeaderLabel.Location = new System.Drawing.Point(1, 1);
			this.itemYubinNo.HeaderLabel.Name = "";
			this.itemYubinNo.HeaderLabel.Size = new System.Drawing.Size(6, 6);
			this.itemYubinNo.HeaderLabel.TabIndex = 0;
			this.itemYubinNo.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.itemYubinNo.HeaderText = "郵便番号";
			this.itemYubinNo.MappingName = "YubinNo";
			// 
			// itemAddress
			// 
			this.itemAddress.DrawLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.itemAddress.DrawLabel.Location = new System.Drawing.Point(1, 1);
			this.itemAddress.DrawLabel.Name = "";
			this.itemAddress.DrawLabel.Size = new System.Drawing.Size(6, 6);
			this.itemAddress.DrawLabel.TabIndex = 0;
			this.itemAddress.DrawLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.itemAddress.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.itemAddress.HeaderLabel.Location = new System.Drawing.Point(1, 1);
			this.itemAddress.HeaderLabel.Name = "";
			this.itemAddress.HeaderLabel.Size = new System.Drawing.Size(6, 6);
			this.itemAddress.HeaderLabel.TabIndex = 0;
			this.itemAddress.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.itemAddress.HeaderText = "町域名";
			// 
			// pnlAddress
			// 
			this.pnlAddress.Controls.Add(this.radioJigyosyo);
			this.pnlAddress.Controls.Add(this.radioAddress);
			this.pnlAddress.Controls.Add(this.btnSearch);
			this.pnlAddress.Controls.Add(this.tbxSearch);
			this.pnlAddress.Controls.Add(this.lblSearchTitle);
			this.pnlAddress.Controls.Add(this.lblSearchMessage);
			this.pnlAddress.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlAddress.Location = new System.Drawing.Point(0, 0);
			this.pnlAddress.Name = "pnlAddress";
			this.pnlAddress.Size = new System.Drawing.Size(472, 104);
			this.pnlAddress.TabIndex = 0;
			// 
			// radioJigyosyo
			// 
			this.radioJigyosyo.Location = new System.Drawing.Point(184, 4);
			this.radioJigyosyo.Name = "radioJigyosyo";
			this.radioJigyosyo.Size = new System.Drawing.Size(232, 24);
			this.radioJigyosyo.TabIndex = 1;
			this.radioJigyosyo.Text = "大口事業所等名による検索";
			this.radioJigyosyo.CheckedChanged += new System.EventHandler(this.radioCheckedChanged);
			// 
			// radioAddress
			// 
			this.radioAddress.Checked = true;
			this.radioAddress.Location = new System.Drawing.Point(8, 4);
			this.radioAddress.Name = "radioAddress";
			this.radioAddress.TabIndex = 0;
			this.radioAddress.TabStop = true;
			this.radioAddress.Text = "住所による検索";
			this.radioAddress.CheckedChanged += new System.EventHandler(this.radioCheckedChanged);
			// 
			// btnSearch
			// 
			this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
			this.btnSearch.Location = new System.Drawing.Point(408, 54);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(56, 26);
			this.btnSearch.TabIndex = 4;
			this.btnSearch.Text = "検索";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// lblSearchMessage
			// 
			this.lblSearchMessage.AutoSize = true;
			this.lblSearchMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblSearchMessage.ForeColor = System.Drawing.Color.Blue;
			this.lblSearchMessage.Location = new System.Drawing.Point(16, 84);
			this.lblSearchMessage.Name = "lblSearchMessage";
			this.lblSearchMessage.Size = new System.Drawing.Size(190, 15);
			this.lblSearchMessage.TabIndex = 5;
			this.lblSearchMessage.Text = "999 件の住所が見つかりました。";
			this.lblSearchMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.shapeBar);
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnOK);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 348);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(472, 40);
			this.pnlBottom.TabIndex = 3;
			// 
			// shapeBar
			// 
			this.shapeBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.shapeBar.Location = new System.Drawing.Point(0, 0);
			this.shapeBar.Name = "shapeBar";
			this.shapeBar.Shape = SELROTEC.ACLibrary.Windows.Forms.SSShapeType.HorLine;
			this.shapeBar.ShapePen = new SELROTEC.ACLibrary.Windows.Forms.SSPen(System.Drawing.Color.Silver, 1, SELROTEC.ACLibrary.Windows.Forms.SSPenStyle.Solid, System.Drawing.Color.White, System.Drawing.Color.White, System.Drawing.Color.White, SELROTEC.ACLibrary.Windows.Forms.SSBrushStyle.Solid);
			this.shapeBar.Size = new System.Drawing.Size(472, 1);
			this.shapeBar.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(384, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 26);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "ｷｬﾝｾﾙ";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Location = new System.Drawing.Point(296, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 26);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "ＯＫ";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// shapeClient
			// 
			this.shapeClient.Controls.Add(this.grpYubinNo);
			this.shapeClient.Dock = System.Windows.Forms.DockStyle.Fill;
			this.shapeClient.Location = new System.Drawing.Point(0, 0);
			this.shapeClient.Name = "shapeClient";
			this.shapeClient.Size = new System.Drawing.Size(504, 432);
			this.shapeClient.TabIndex = 0;
			this.shapeClient.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.shapeClient_GiveFeedback);
			this.shapeClient.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.shapeClient_QueryContinueDrag);
			this.shapeClient.MouseMove += new System.Windows.Forms.MouseEventHandler(this.shapeClient_MouseMove);
			this.shapeClient.MouseDown += new System.Windows.Forms.MouseEventHandler(this.shapeClient_MouseDown);
			// 
			// grpYubinNo
			// 
			this.grpYubinNo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpYubinNo.Controls.Add(this.pnlYubinNo);
			this.grpYubinNo.Location = new System.Drawing.Point(8, 8);
			this.grpYubinNo.Name = "grpYubinNo";
			this.grpYubinNo.Size = new System.Drawing.Size(488, 416);
			this.grpYubinNo.TabIndex = 0;
			this.grpYubinNo.TabStop = false;
			this.grpYubinNo.Text = "郵便番号の検索";
			// 
			// pnlYubinNo
			// 
			this.pnlYubinNo.Controls.Add(this.gridAddress);
			this.pnlYubinNo.Controls.Add(this.pnlBottom);
			this.pnlYubinNo.Controls.Add(this.pnlAddress);
			this.pnlYubinNo.Location = new System.Drawing.Point(8, 20);
			this.pnlYubinNo.Name = "pnlYubinNo";
			this.pnlYubinNo.Size = new System.Drawing.Size(472, 388);
			this.pnlYubinNo.TabIndex = 4;
			// 
			// InternalYubinDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 16);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(504, 432);
			this.Controls.Add(this.shapeClient);
			this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(64, 64);
			this.Name = "InternalYubinDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "郵便番号の検索";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InternalYubinDialog_KeyDown);
			this.Load += new System.EventHandler(this.YubinDialog_Load);
			this.Closed += new System.EventHandler(this.InternalYubinDialog_Closed);
			this.pnlAddress.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.shapeClient.ResumeLayout(false);
			this.grpYubinNo.ResumeLayout(false);
			this.pnlYubinNo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>フォームを表示し、ユーザーの選択を受け付けます。</summary>
		/// <param name="yubinNo">フォームの郵便番号の初期値</param>
		/// <param name="baseControl">フォームの表示位置の基点となるコントロール</param>
		/// <param name="addressInfo">住所情報</param>
		public DialogResult Execute(string yubinNo, Control baseControl, out SSAddressInfo addressInfo)
		{
			// Clearing the previous result makes a cancelled run return null instead of an earlier
			// selection.
			FYubinNo = yubinNo;
			FAddressInfo = null;

			// With anchors on all four sides, the content panel follows the form when the edge
			// drag changes its bounds.
			this.pnlYubinNo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			//フォームのサイズの復元 
			if (FFormDefaultSize != Size.Empty)
			{
				Size = FFormDefaultSize;
			}

			//フォームの表示位置 
			if (baseControl != null)
			{
				StartPosition = FormStartPosition.Manual; //Locationを有効にする 

				// Start at the control's screen top-left, then move 2 px left and down by its
				// height minus 2; a control at (100,200) 24 px high gives (98,222).
				Point loc = baseControl.PointToScreen(Point.Empty);
				loc.Offset(-2, baseControl.Height - 2); //少しずらす 
				//下に表示 
				FIsShowDown = true;
				// If the dialog's bottom would pass the height of the screen holding loc, it goes
				// above instead: for example, with a form 432 high, 700 + 432 = 1132 > 1080, so
				// the top becomes the control's top minus 434.
				if (loc.Y + this.Height > Screen.FromPoint(loc).Bounds.Height)
				{
					//上に表示 
					loc = baseControl.PointToScreen(Point.Empty);
					loc.Offset(-2, -this.Height - 2); //少しずらす 
					FIsShowDown = false;
				}
				this.Location = loc;
			}
			else
			{
				StartPosition = FormStartPosition.CenterScreen;
			}

			//モーダルで表示 
			DialogResult result = this.ShowDialog();
			// Read after ShowDialog returns; only SelectAddress sets FAddressInfo.
			addressInfo = FAddressInfo;
			return result;
		}

		#region フォーム関連

		//--FORM_LOAD---------- 
		private void YubinDialog_Load(object sender, System.EventArgs e)
		{
			//初期化 
			this.gridAddress.Enabled = false;
			// The grid and OK stay disabled until a search returns at least one entry.
			this.gridAddress.RowCount = 2;
			this.btnOK.Enabled = false;
			this.lblSearchMessage.Text = string.Empty;
			SetButtonBackColor();
			AdjustGridColWidth();

			//郵便番号による住所の検索 
			SSAddressInfo[] infoAry = SSYubin.GetAddress(FYubinNo);

			//表示値を設定 
			this.tbxSearch.Clear();
			// Only an unambiguous code fills the box: exactly one match gives its city name plus
			// first town name, and zero or several matches leave it empty.
			if (infoAry.Length == 1)
			{
				//存在すれば住所を初期表示 
				this.tbxSearch.Text = infoAry[0].CityName + infoAry[0].TownNames[0];
			}
			// Puts the caret after any pre-filled text so typing continues it.
			this.tbxSearch.SelectionStart = this.tbxSearch.Text.Length;

			// Subscribed here rather than in the designer code; any column width change refits the
			// last column.
			gridAddress.ColWidths.ItemChange += new EventHandler(ColWidths_ItemChange);
			// Called directly so the title label matches the radio state on first show.
			radioCheckedChanged(radioAddress, EventArgs.Empty);

			//LOAD後イベントを実装してフォーカスの初期位置設定を 
			Application.Idle += AfterLoad;
		}

		private void SetButtonBackColor()
		{
			//ボタン背景色設定 
			this.btnSearch.BackColor = SystemColors.Control;
			this.btnOK.BackColor = SystemColors.Control;
			this.btnCancel.BackColor = SystemColors.Control;
		}

		private void AfterLoad(object sender, EventArgs e)
		{
			// Unsubscribing first makes this a one-shot: focus moves to the search box on the
			// first idle after Load, not on every idle.
			Application.Idle -= AfterLoad;
			this.tbxSearch.Focus();
		}

		//--FORM_CLOSED---------- 
		private void InternalYubinDialog_Closed(object sender, System.EventArgs e)
		{
			//フォームサイズの保存（次回初期値） 
			FFormDefaultSize = this.Size;
		}

		/// <summary>
		/// Shared by both radio buttons; it only swaps the title above the search box, and the mode
		/// itself is read from radioAddress at search time.
		/// </summary>
		private void radioCheckedChanged(object sender, EventArgs e)
		{
			if (radioAddress.Checked)
			{
				lblSearchTitle.Text = "住所（都道府県名は省略可能）";
			}
			else
			{
				lblSearchTitle.Text = "事業所等名";
			}
		}

		private void InternalYubinDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so the form sees these keys first; setting Handled stops the
			// focused control from also acting on them.
			if (e.KeyData == Keys.Return)
			{
				if (this.tbxSearch.Focused)
				{
					this.btnSearch.PerformClick();
				}
				else if (this.gridAddress.ContainsFocus)
				{
					this.btnOK.PerformClick();
				}
				else
				{
					// Arguments mean forward, tab stops only, nested controls included, no wrap at
					// the end.
					this.SelectNextControl(this.ActiveControl, true, true, true, false);
				}

				e.Handled = true;
			}
			else if (e.KeyData == Keys.F1)
			{
				if (this.gridAddress.ContainsFocus)
				{
					this.tbxSearch.Focus();
				}
				else
				{
					// F1 moves back to the search box from the grid, otherwise to the previous tab
					// stop.
					this.SelectNextControl(this.ActiveControl, false, true, true, false);
				}
				e.Handled = true;
			}
			else if (e.KeyData == Keys.F2)
			{
				if (this.gridAddress.ContainsFocus)
				{
					// F2 and F3 become page up and page down in the grid, and do nothing when the
					// grid lacks focus.
					this.gridAddress.SendKey(this, new KeyEventArgs(Keys.PageUp));
				}
				e.Handled = true;
			}
			else if (e.KeyData == Keys.F3)
			{
				if (this.gridAddress.ContainsFocus)
				{
					this.gridAddress.SendKey(this, new KeyEventArgs(Keys.PageDown));
				}
				e.Handled = true;
			}
			else if (e.KeyData == Keys.F6)
			{
				//住所と大口事業所等名の表示切替 
				FIsDispJigysyo = !FIsDispJigysyo;
				// Only a repaint is needed: SetDrawText and GetSortKind read the flag whenever a
				// cell is drawn or a header clicked.
				this.gridAddress.Invalidate();
				e.Handled = true;
			}
		}

		#endregion //フォーム関連

		#region 検索

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			if (radioAddress.Checked)
			{
				//住所による検索
				FAddressList = new ArrayList(SSYubin.FindByAddressText(this.tbxSearch.Text));
				FIsDispJigysyo = false;
			}
			else
			{
				//大口事業所等名による検索
				Type ssYubinType = typeof(SSYubin);
				// Looks up the business-name search by name with Static and NonPublic binding
				// flags, then invokes it with the search text as its only argument and casts the
				// result to SSAddressInfo[].
				MethodInfo mi = ssYubinType.GetMethod(
					"FindByJigyosyoNameNGram"
					, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic
					);
				FAddressList = new ArrayList((SSAddressInfo[])mi.Invoke(null, new object[] { this.tbxSearch.Text }));
				FIsDispJigysyo = true;
			}

			//事業所の有無
			FIsIncludeJigyosyo = false;
			// A single business entry is enough to set the flag, which chooses the header text and
			// whether the F6 view applies.
			foreach (SSAddressInfo info in FAddressList)
			{
				if (info.IsJigyosyo)
				{
					FIsIncludeJigyosyo = true;
					break;
				}
			}

			// Unbinding first leaves the grid empty when nothing is found, because the early
			// return below skips rebinding.
			this.gridAddress.SetDataBinding(null, null, typeof(SSAddressInfo), SSDrawDataGridBindDirection.Vertical);

			//結果表示 
			if (FAddressList.Count == 0)
			{
				this.gridAddress.Enabled = false;
				this.btnOK.Enabled = false;
				this.lblSearchMessage.ForeColor = Color.Red;
				this.lblSearchMessage.Text = "該当する郵便番号が見つかりませんでした。";
				if (radioAddress.Checked)
				{
					// The hint about the city name is added only in address mode.
					this.lblSearchMessage.Text += "（市区町村名は省略できません）";
				}
				return;
			}

			//ソート 
			ListSort(SortKind.None);
			//表示 
			this.gridAddress.SetDataBinding(FAddressList, null, typeof(SSAddressInfo), SSDrawDataGridBindDirection.Vertical);
			// Refit after rebinding, since binding can change the grid's client area.
			AdjustGridColWidth();
			this.btnOK.Enabled = true;
			this.gridAddress.Enabled = true;
			this.lblSearchMessage.ForeColor = Color.Blue;
			// "#,0" adds thousands separators: 1234 results show as "1,234".
			lblSearchMessage.Text = FAddressList.Count.ToString("#,0") + " 件の郵便番号が見つかりました。";
			this.gridAddress.Focus();
		}

		/// <summary>
		/// ソートを行います。同じキーを指定した場合は再度押下したら上下を入れ替えます。
		/// </summary>
		/// <param name="sortKind">ソートキー</param>
		private void ListSort(SortKind sortKind)
		{
			// Same key again flips the direction; a different key, or None, resets it to
			// ascending. For example, postal code gives ascending, postal code again gives
			// descending, then address gives ascending.
			if ((FSortKind == sortKind) && (sortKind != SortKind.None))
			{
				FIsSortUp = !FIsSortUp;
			}
			else
			{
				FIsSortUp = true;
			}
			FSortKind = sortKind;

			// None records the state but leaves the list in the order the search returned it.
			if (sortKind != SortKind.None)
			{
				// Sorting in place is enough, because the grid reads rows from FAddressList by
				// index; callers only invalidate afterwards.
				FAddressList.Sort(new AddressInfoComparer(FSortKind, FIsSortUp));
			}
		}

		private void gridAddress_SetDrawText(object sender, SSDrawGridEventArgs e)
		{
			// 列ごとに設定する 
			if (this.gridAddress.IsHeaderCell(e.CellPos))
			{
				//先頭列 
				if (!FIsIncludeJigyosyo)
				{
					// Every header cell goes through this branch, and all of them set only the
					// third column's header: plain when no business entries exist, otherwise
					// naming the current view and the F6 alternative.
					this.itemAddress.HeaderLabel.Text = "住所";
				}
				else if (FIsDispJigysyo)
				{
					this.itemAddress.HeaderLabel.Text = "大口事業所等名（F6 住所）";
				}
				else
				{
					this.itemAddress.HeaderLabel.Text = "住所（F6 大口事業所等名）";
				}
				return;
			}

			// Data rows are offset by the header rows: with one header row, grid row 3 reads
			// element 2.
			SSAddressInfo info = (SSAddressInfo)FAddressList[e.CellPos.Y - this.gridAddress.HeaderRows];

			// Business names are shown only when F6 mode is on and some entry has them; several
			// names or address parts are joined with "、".
			if (FIsDispJigysyo && FIsIncludeJigyosyo)
			{
				this.itemAddress.DrawLabel.Text = string.Join("、", info.JigyosyoNames);
			}
			else
			{
				this.itemAddress.DrawLabel.Text = string.Join("、", info.AddressTexts);
			}

			// Business entries are drawn red in the address column.
			if (info.IsJigyosyo)
			{
				this.itemAddress.DrawPanel.ForeColor = Color.Red;
			}
			else
			{
				this.itemAddress.DrawPanel.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// SSDrawDataGridのDrawCellハンドラです
		/// </summary>
		/// <param name="sender">イベントの発生源</param>
		/// <param name="e">SSDrawDataGridDrawCellEventArgsインスタンス</param>
		private void gridAddress_DrawCell(object sender, SSDrawGridDrawCellEventArgs e)
		{
			// 見出しのみ描画 
			if (this.gridAddress.IsHeaderCell(e.CellPos) == false)
			{
				return;
			}

			// The sort mark goes only on the header whose column maps to the active sort key,
			// pointing up for ascending and down for descending.
			if (FSortKind != SortKind.None)
			{
				//ソートの三角形を描画
				if (this.GetSortKind(e.CellPos.X) == FSortKind)
				{
					SSDrawGridSortDirection direction = FIsSortUp ? SSDrawGridSortDirection.Up : SSDrawGridSortDirection.Down;
					this.gridAddress.DrawSortMark(e.GridGraphics, e.CellPos, direction);
				}
			}
		}

		private void gridAddress_HeaderClick(object sender, SSDrawGridEventArgs e)
		{
			//ソート項目を取得
			SortKind sort = this.GetSortKind(e.CellPos.X);
			// Column 0 (row numbers) maps to None, so clicking it does nothing.
			if (sort == SortKind.None)
			{
				return;
			}

			//ソート実行
			ListSort(sort);

			//画面更新
			this.gridAddress.Invalidate();
		}

		/// <summary>
		/// Column 1 is the postal code; column 2 sorts by address or by business name depending on
		/// the current F6 view.
		/// </summary>
		private SortKind GetSortKind(int pos)
		{
			if (pos == 1)
			{
				return SortKind.YubinNo;
			}
			if (pos == 2)
			{
				if (FIsDispJigysyo == false)
				{
					return SortKind.Address;
				}
				else
				{
					return SortKind.Jigyosyo;
				}
			}
			return SortKind.None;
		}

		private void gridAddress_SizeChanged(object sender, System.EventArgs e)
		{
			AdjustGridColWidth();
		}

		private void ColWidths_ItemChange(object sender, System.EventArgs e)
		{
			AdjustGridColWidth();
		}

		private void AdjustGridColWidth()
		{
			//列サイズのフィッティング 
			int ajustWidth = gridAddress.ClientSize.Width - gridAddress.ColWidths[0] - gridAddress.ColWidths[1] - 4;
			if (ajustWidth > 0)
			{
				gridAddress.ColWidths[2] = ajustWidth;
			}
		}

		private void gridAddress_DoubleClick(object sender, System.EventArgs e)
		{
			//カーソルの絶対座標をクライアント座標に変換 
			Point mouseDowsPt = this.gridAddress.PointToClient(Cursor.Position);

			//クリックしたセルを取得する 
			Point clickCell;
			// MouseToCell returns false when the point is outside any cell; header cells are
			// skipped too, so only data rows confirm.
			if (!this.gridAddress.MouseToCell(mouseDowsPt, out clickCell))
			{
				//対象のセルではない 
				return;
			}

			//ヘッダーをクリック 
			if (this.gridAddress.IsHeaderCell(clickCell))
			{
				return;
			}
			btnOK.PerformClick();
		}

		#endregion //検索 

		#region 終了 

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// If no valid row is current, DialogResult is not set to OK, so Execute does not
			// return OK and addressInfo stays null.
			SelectAddress();
			this.Close();
		}

		private void SelectAddress()
		{
			// Same row-to-list mapping as drawing; the bounds check covers a current cell on the
			// header or beyond the results.
			int index = this.gridAddress.CurrentCell.Y - this.gridAddress.HeaderRows;
			if (0 <= index && index < FAddressList.Count)
			{
				FAddressInfo = (SSAddressInfo)FAddressList[index];
				this.DialogResult = DialogResult.OK;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion //終了 

		#region ドラッグ 

		private void shapeClient_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Cleared on every press, so a right or middle press leaves no pending resize.
			ClearDragWork();

			if (e.Button == MouseButtons.Left)
			{
				// Stored in screen coordinates because the form moves during the drag while the
				// press point must stay fixed.
				FMouseDownPoint = ClientToScreen(new Point(e.X, e.Y));

				//フォームの位置とサイズを保存しておく 
				FFormRect = new Rectangle(this.Location, this.Size);

				//ドラッグ方向を確定 
				FDragKind = GetDragKind(FMouseDownPoint);
				//カーソルの種類を変える 
				Cursor.Current = GetDragCursorType(FDragKind);
			}
		}

		private void ClearDragWork()
		{
			FMouseDownPoint = Point.Empty;
			FFormRect = Rectangle.Empty;
			FDragKind = DragKind.None;
		}

		private void shapeClient_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//ドラッグ開始判定 
			if (IsStartDrag(e))
			{
				// DoDragDrop blocks while the drag runs; during it, QueryContinueDrag keeps
				// resizing the form. A press away from any edge gives kind None, and the form then
				// keeps its bounds.
				shapeClient.DoDragDrop(FMouseDownPoint, DragDropEffects.Copy);
				ClearDragWork();
			}
			else
			{
				//カーソルの種類を変える 
				if (e.Button != MouseButtons.Left)
				{
					//カーソルの種類を変える 
					Cursor.Current = GetDragCursorType(GetDragKind(ClientToScreen(new Point(e.X, e.Y))));
				}
				else
				{
					//カーソルの種類を変える 
					Cursor.Current = GetDragCursorType(FDragKind);
				}
			}
		}

		private void shapeClient_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			//システム標準のカーソルを使用しない（はずし忘れるとセルが異常になります） 
			e.UseDefaultCursors = false;
		}

		private void shapeClient_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			// Any exception in a resize step is caught and ignored, so the drag loop continues.
			try
			{
				//サイズを変更 
				ChangeSizeAtDrag();

				//カーソルの種類を変える 
				Cursor.Current = GetDragCursorType(FDragKind);
			}
			catch
			{
				//なぜか発生することがある 
			}
		}

		/// <summary>
		/// Each step rebuilds the bounds from the saved rectangle plus the pointer's offset from
		/// the press. For Down, a press at Y 500 with the cursor at 540 turns height 432 into 472;
		/// for Up, an offset of −20 moves the top up 20 px and adds 20 to the height, so the bottom
		/// stays put.
		/// </summary>
		private void ChangeSizeAtDrag()
		{
			//初期化------- 
			Point pt = Cursor.Position;
			Point loc = this.FFormRect.Location;
			Size size = this.FFormRect.Size;
			int ajustY = pt.Y - FMouseDownPoint.Y;
			int ajustX = pt.X - FMouseDownPoint.X;

			//縦横方向------- 
			switch (FDragKind)
			{
				case DragKind.Up:
					loc.Y += ajustY;
					size.Height -= ajustY;
					break;
				case DragKind.Down:
					size.Height += ajustY;
					break;
				case DragKind.Right:
					size.Width += ajustX;
					break;
				case DragKind.UpRight:
					loc.Y += ajustY;
					size.Height -= ajustY;
					size.Width += ajustX;
					break;
				case DragKind.DownRight:
					size.Height += ajustY;
					size.Width += ajustX;
					break;
			}
			//最小サイズのチェック 
			if (size.Height <= this.MinimumSize.Height)
			{
				// At or below the minimum height the location is kept, so an upward drag that
				// shrinks past MinimumSize does not push the form down while its size stays
				// clamped.
				loc = this.Location;
			}
			//--縦横方向終---- 

			//サイズ変更 
			this.Bounds = new Rectangle(loc, size);
		}

		private Point ClientToScreen(Point position)
		{
			return this.shapeClient.PointToScreen(position);
		}

		private Point ScreenToClient(Point position)
		{
			return this.shapeClient.PointToClient(position);
		}

		/// <summary>指定座標がドラッグ範囲内であれば、ドラッグ方向を返します。</summary>
		/// <param name="position">スクリーン座標</param>
		/// <returns>ドラッグ範囲外: DragKind.None</returns>
		private DragKind GetDragKind(Point position)
		{
			//クライアント座標に変換 
			position = this.ScreenToClient(position);

			// Edge bands are 16 px wide; for a 504×432 panel the right band is (488,16,16,400),
			// leaving the corners to the corner checks.
			Rectangle rect;
			//右側------ 
			int widthRight = this.shapeClient.Width - 16;

			int heightRight = this.shapeClient.Height - 16 * 2;
			int rightBuff = 16; //ドラッグエリアの幅（フォーム端から） 
			//右端の範囲（左から01=widthRight, 02=rightBuff, 03=rightBuff, 04=heightRight） 
			rect = new Rectangle(widthRight, rightBuff, rightBuff, heightRight);
			if (rect.Contains(position))
			{
				return DragKind.Right;
			}

			//上側------ 
			if (!FIsShowDown)
			{
				//高さ
				int topBuff = 16;

				//上端の範囲（左から01=0, 02=0, 03=widthRight, 04=topBuff）
				rect = new Rectangle(0, 0, widthRight, topBuff);
				if (rect.Contains(position))
				{
					return DragKind.Up;
				}

				//右上端の範囲（左から01=widthRight, 02=0, 03=rightBuff, 04=topBuff）
				rect = new Rectangle(widthRight, 0, rightBuff, topBuff);
				if (rect.Contains(position))
				{
					return DragKind.UpRight;
				}
			}

			//下側------ 
			if (FIsShowDown)
			{
				int widthDown = this.shapeClient.Width - 16;
				int buttomBuff = 16; //高さ 

				//下端の範囲（左から01=0, 02=shapeClient.Height - buttomBuff, 03=widthDown, 04=buttomBuff） 
				rect = new Rectangle(0, shapeClient.Height - buttomBuff, widthDown, buttomBuff);
				if (rect.Contains(position))
				{
					return DragKind.Down;
				}

				//右下端の範囲（左から01=widthDown, 02=shapeClient.Height - buttomBuff, 03=rightBuff, 04=buttomBuff） 
				rect = new Rectangle(widthDown, shapeClient.Height - buttomBuff, rightBuff, buttomBuff);
				if (rect.Contains(position))
				{
					return DragKind.DownRight;
				}
			}

			return DragKind.None;
		}

		private Cursor GetDragCursorType(DragKind kind)
		{
			// None and any unlisted kind give the default arrow.
			switch (kind)
			{
				case DragKind.Up:
					return Cursors.SizeNS;
				case DragKind.Down:
					return Cursors.SizeNS;
				case DragKind.Right:
					return Cursors.SizeWE;
				case DragKind.UpRight:
					return Cursors.SizeNESW;
				case DragKind.DownRight:
					return Cursors.SizeNWSE;
				default:
					return Cursors.Default;
			}
		}

		private bool IsStartDrag(MouseEventArgs e)
		{
			//左クリック以外の場合はドラッグしていない 
			if (e.Button != MouseButtons.Left)
			{
				return false;
			}
			// No drag can begin without a recorded left press in this panel.
			if (FMouseDownPoint == Point.Empty)
			{
				return false;
			}

			// The drag starts once the pointer leaves the system drag rectangle centred on the
			// press: a 4×4 size around (100,100) spans (98,98) up to but not including (102,102).
			Rectangle rectSize = new Rectangle(
				FMouseDownPoint.X - SystemInformation.DragSize.Width / 2
				, FMouseDownPoint.Y - SystemInformation.DragSize.Height / 2
				, SystemInformation.DragSize.Width
				, SystemInformation.DragSize.Height
				);
			Point moveClient = new Point(e.X, e.Y);
			moveClient = this.ClientToScreen(moveClient);
			if (rectSize.Contains(moveClient))
			{
				return false;
			}
			return true;
		}

		#endregion

		#region AddressInfoComparer

		/// <summary>
		/// AddressInfoComparer の概要の説明です
		/// </summary>
		private class AddressInfoComparer : IComparer
		{
			private SortKind FSortKind;
			private bool FIsSortUp;

			public AddressInfoComparer(SortKind sortKind, bool isSortUp)
			{
				FSortKind = sortKind;
				FIsSortUp = isSortUp;
			}

			/// <summary>
			/// An unknown kind compares as equal; descending order negates the result.
			/// </summary>
			public int Compare(object x, object y)
			{
				SSAddressInfo xInfo = (SSAddressInfo)x;
				SSAddressInfo yInfo = (SSAddressInfo)y;
				int result = 0;

				switch (FSortKind)
				{
					case SortKind.YubinNo:
						result = CompareYubinNo(xInfo, yInfo);
						break;
					case SortKind.Address:
						result = CompareAddressText(xInfo, yInfo);
						break;
					case SortKind.Jigyosyo:
						result = CompareJigyosyoName(xInfo, yInfo);
						break;
				}

				//降順にする場合は-1を掛ける
				if (FIsSortUp == false)
				{
					result *= -1;
				}

				return result;
			}

			private int CompareYubinNo(SSAddressInfo xInfo, SSAddressInfo yInfo)
			{
				return xInfo.YubinNo.CompareTo(yInfo.YubinNo);
			}

			private int CompareAddressText(SSAddressInfo xInfo, SSAddressInfo yInfo)
			{
				// Entries compare by their address parts joined with "、", using culture-sensitive
				// string.CompareTo.
				string x = string.Join("、", xInfo.AddressTexts);
				string y = string.Join("、", yInfo.AddressTexts);
				return x.CompareTo(y);
			}

			private int CompareJigyosyoName(SSAddressInfo xInfo, SSAddressInfo yInfo)
			{
				string x = string.Join("、", xInfo.JigyosyoNames);
				string y = string.Join("、", yInfo.JigyosyoNames);
				return x.CompareTo(y);
			}
		}

		#endregion //AddressInfoComparer

		#region Kind

		/// <summary>
		/// フォームのドラッグの種類
		/// </summary>
		private enum DragKind
		{
			None,    //ドラッグ範囲外
			Up,      //上側
			Down,    //下側
			Right,   //右側
			UpRight, //上側＆右側
			DownRight//下側＆右側
		}

		/// <summary>
		/// ソートキーの種類
		/// </summary>
		private enum SortKind
		{
			/// <summary>
			/// The state after each new search: no sort mark is drawn and the list keeps search
			/// order.
			/// </summary>
			None,
			YubinNo,
			Address,
			Jigyosyo
		}

		#endregion //Kind
	}
}
