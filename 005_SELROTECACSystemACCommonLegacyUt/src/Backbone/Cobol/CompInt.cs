using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {
  /// <summary>
  /// Value0..Value3 share storage with compInt; writing either view changes the other.
  /// </summary>
  [StructLayout(LayoutKind.Explicit)]
  internal struct CompInt {
    [FieldOffset(0)]
    public Byte Value0;
    [FieldOffset(1)]
    public Byte Value1;
    [FieldOffset(2)]
    public Byte Value2;
    [FieldOffset(3)]
    public Byte Value3;
    [FieldOffset(0)]
    public Int32 compInt;
  }
}
