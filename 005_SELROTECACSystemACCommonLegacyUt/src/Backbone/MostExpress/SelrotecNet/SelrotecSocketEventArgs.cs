using System;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.MostExpress.SelrotecNet {
  /// <summary>
  /// ITNetSocketの送受信、開始、終了のイベントデータ
  /// </summary>
  public class SelrotecSocketEventArgs : EventArgs {
  }
}
