using System;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.MostExpress.SelrotecNet {
  /// <summary>
  /// ITNetSocketで送受信する電文
  /// </summary>
  public class TNetMessage {
  }
}
