/*
 * A drop-down-only list of Japanese eras built from SSEraData, optionally led by a
 * Western-calendar (西暦) item and ended by a blank item. The option setters feed into SetList,
 * which rebuilds the items from scratch, tries to keep the era that was selected, and raises
 * ListUpdated once the list is complete. Callers read and set the selection by era symbol (StrID)
 * through SelectItem, GetSelectedEraSymbol and SelectBlank.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
	using System;
    using System.ComponentModel;
    using System.Windows.Forms;

	using SELROTEC.ACLibrary.Util;

	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	public class SSWarekiComboBox : SSComboBox
	{
		public SSWarekiComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			// Field initializers have already run, so this first build uses ShowEra "1".
			SetList();
		}


		private bool _blankList;
		
		private bool _nengoSortUp;

		private bool _seiWaExchange;
		
		private void SetList()
		{
			// "ZZ" builds the same list as "Z" and then only relabels the era that ends the loop,
			// below.
			string strSType = _showEra;
			if(_showEra == "ZZ") strSType = "Z";
			string selItem = "";

			// The current era symbol is saved before Items.Clear so the selection can be restored
			// after the rebuild.
			if(this.SelectedIndex > -1 && this.SelectedItem is SSWarekiComboBoxItem)
				selItem = ((SSWarekiComboBoxItem)this.SelectedItem).NengoInfo.StrID;

			this.Items.Clear();
			this.DisplayMember = (Mode == SSWarekiComboBoxNengoMode.Long) ? "GouLong" : "GouShort";

			if(SeiWaExchange)
			{
				SSWarekiComboBoxItem nenshu = new SSWarekiComboBoxItem(new SSTagNengo(' ', " ", 0, "西暦", "西", ' '));
				this.Items.Add(nenshu);
			}

			// Inserting every era at one index reverses SSEraData's order. That index is 1 when
			// the Western item must stay on top, otherwise 0, which pushes an existing Western
			// item to the bottom. SeirekiTop therefore only changes the order when NengoSortUp is
			// set.
			int wareki_min = (this.SeiWaExchange == true && SeirekiTop == true)? 1 : 0;
			int size = SSEraData.NengoListCount();
			for(int   i=0; i<size; i++)
			{
				SSWarekiComboBoxItem item = new SSWarekiComboBoxItem(SSEraData.GetEra(i));

				if(this._nengoSortUp == true)
				{
					this.Items.Insert(wareki_min, item);
				}
				else
				{
					this.Items.Add(item);
				}

				// The loop stops after adding the era whose StrID matches ShowEra, so the list
				// holds eras from index 0 up to it. With no match, every era is listed.
				if(item.NengoInfo.StrID == strSType) break;
			}

			if(this.Items.Count > 0)
				this.SelectedIndex = 0;

			if(_showEra == "ZZ")  //明治に「慶以」という名称を指定しているはずです
			{
                // Points at the era the loop added last: the insert slot when sorting up,
                // otherwise the last item, since the blank item is not added yet.
                int idx = _nengoSortUp == true ? wareki_min : this.Items.Count-1;
			    SSWarekiComboBoxItem boxItem = (SSWarekiComboBoxItem)this.Items[idx];
				bool boxItemSelected = (this.SelectedItem == boxItem);
				boxItem.Text = "慶以";
                // The item is removed and reinserted at the same index, and reselected if it was
                // selected, so the selection survives the swap.
                this.Items.RemoveAt(idx);
				this.Items.Insert(idx, boxItem);
				if(boxItemSelected == true) this.SelectedItem = boxItem;
			}

			if(BlankList)
			{
				SSWarekiComboBoxItem blankItem = new SSWarekiComboBoxItem(new SSTagNengo('0', "0", 0, "", "", ' '));
				this.Items.Add(blankItem);
			}

			//一度リストを作り終えてから別クラスに知らせる
			if(ListUpdated != null) ListUpdated(this, EventArgs.Empty);

			// The event fires before the saved era is reselected. A saved era that is no longer in
			// the list leaves the index-0 selection in place.
			if(selItem != "")
			{
				this.SelectItem(selItem);
			}
		}
		
		/// <summary>
		/// 和暦コンボボックスのリストを更新します。
		/// </summary>
		public void UpdateList()
		{
			SetList();
		}



		/// <summary>
		/// 指定した時代記号に対応するアイテムを選択します。
		/// </summary>
		/// <param name="eraSymbol">時代記号</param>
		/// <returns>対応するアイテムを選択できた場合は true。対応するものがない場合は false。</returns>
		public bool SelectItem(string eraSymbol)
		{
			// The first item with a matching StrID wins; returning false leaves the current
			// selection unchanged.
			foreach(SSWarekiComboBoxItem item in this.Items)
			{
				if(item.NengoInfo.StrID == eraSymbol)
				{
					this.SelectedItem = item;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 空のアイテムを選択します。空のアイテムがない場合は何もありません。
		/// </summary>
		internal void SelectBlank()
		{
			foreach(SSWarekiComboBoxItem item in this.Items)
			{
				// An item counts as blank by an empty long name. With none, the selection is left
				// unchanged.
				if(item.NengoInfo.GouLong.Length == 0)
				{
					this.SelectedItem = item;
					return;
				}
			}
		}

		/// <summary>
		/// 選択している時代記号を返します。
		/// </summary>
		/// <returns>選択している時代記号。未選択の場合は "0"。</returns>
		public string GetSelectedEraSymbol()
		{
			if(this.SelectedIndex < 0) return "0";
			else return (this.SelectedItem as SSWarekiComboBoxItem).NengoInfo.StrID;
		}

		public event System.EventHandler ListUpdated ;

		#region
		public bool NengoSortUp
		{
			get { return this._nengoSortUp; }
			set 
			{ 
				this._nengoSortUp = value;
				// Every assignment rebuilds, even with an unchanged value, whereas SeiWaExchange
				// and SeirekiTop skip the rebuild when the value is the same.
				SetList();
			}
		}
		public bool SeiWaExchange
		{
			get { return this._seiWaExchange; }
			set 
			{
				if(_seiWaExchange == value) return;
				
				_seiWaExchange = value;
				
				SetList();
			}
		}
		/// <summary>
		/// リストの最後に空白を表示するオプション
		/// </summary>
		public bool BlankList
		{
			get { return this._blankList; }
			set 
			{ 
				this._blankList = value;
				SetList();
			}
		}
		#endregion


		private SSWarekiComboBoxNengoMode _mode;
		internal SSWarekiComboBoxNengoMode Mode
		{
			get 
			{ 
				return _mode; 
			}
			set 
			{ 
				// Only switches which property is shown; the items are not rebuilt.
				_mode = value; 
				if(_mode == SSWarekiComboBoxNengoMode.Long) this.DisplayMember = "GouLong";
				else this.DisplayMember = "GouShort";
			}
		}


		private string _showEra = "1";
		/// <summary>
		/// 表示時代記号
		/// </summary>
		public string ShowEra 
		{
			get
			{
				return this._showEra;
			}
			set 
			{ 
				this._showEra = value;
				SetList();
			}
		}

		// 西暦を表示するリストの１行目にする
		private bool _seirekiTop;
		/// <summary>
		/// 西暦を先頭に表示するオプション
		/// </summary>
		public bool SeirekiTop
		{
			get { return this._seirekiTop;}
			set 
			{
				if(_seirekiTop == value) return;
				
				_seirekiTop = value;
				
				SetList();
			}
		}
	}
	/// <summary>
	/// SSWarekiComboBoxItem の概要の説明です。
	/// </summary>
	internal class SSWarekiComboBoxItem
	{
		private SSTagNengo _nengoInfo;

		internal SSTagNengo NengoInfo
		{
			get
			{
				return this._nengoInfo;
			}
		}

		private string _text = "";
		
		internal string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
			}
		}
		
		internal SSWarekiComboBoxItem(SSTagNengo nengoInfo)
		{
			_nengoInfo = nengoInfo;
			// The caption starts as the era's long name. SetList may overwrite it, as it does for
			// "ZZ".
			if(_nengoInfo != null) this.Text = _nengoInfo.GouLong;
		}

		public override string ToString()
		{
			return _text;
		}

		public string GouShort
		{
			get
			{
				return _nengoInfo.GouShort;
			}
		}

		public string GouLong
		{
			get
			{
				return _nengoInfo.GouLong;
			}
		}
}
}
