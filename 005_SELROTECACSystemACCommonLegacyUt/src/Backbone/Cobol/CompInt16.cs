using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {
  /// <summary>
  /// Value0 and Value1 alias the two bytes of compInt16 in host byte order.
  /// </summary>
  [StructLayout(LayoutKind.Explicit)]
  internal struct CompInt16 {
    [FieldOffset(0)]
    public Byte Value0;
    [FieldOffset(1)]
    public Byte Value1;
    [FieldOffset(0)]
    public Int16 compInt16;
  }
}
