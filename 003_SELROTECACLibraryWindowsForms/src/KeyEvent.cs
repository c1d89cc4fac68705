namespace SELROTEC.ACLibrary.Windows.Forms {
	/// <summary>ソートイベント処理用ハンドラ</summary>
	/// <param name="sender">送信元オブジェクト</param>
	/// <param name="e">SortDataGrid.{DataBound| DataSorting}に来るイベント引数</param>
	public delegate void SSDrawDataGridDataSortedHandler(object sender, SSDrawDataGridSortEventArgs e);

	/// <summary>ソートイベント処理用ハンドラ</summary>
	/// <param name="sender">送信元オブジェクト</param>
	/// <param name="e">SortDataGrid.{DataBound| DataSorting}に来るイベント引数</param>
	public delegate void SSDrawDataGridDataSortingHandler(object sender, SSDrawDataGridSortEventArgs e);
}
