/*
 * Lays eight Byte fields over one UInt64 at the same address, so setting ucompInt64 fills Value0
 * through Value7 in machine byte order.
 */
using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {
  [StructLayout(LayoutKind.Explicit)]
  internal struct UCompInt64 {
    /// <summary>
    /// On little-endian hardware, this is the lowest-order byte; 256 sets only Value1.
    /// </summary>
    [FieldOffset(0)]
    public Byte Value0;
    [FieldOffset(1)]
    public Byte Value1;
    [FieldOffset(2)]
    public Byte Value2;
    [FieldOffset(3)]
    public Byte Value3;
    [FieldOffset(4)]
    public Byte Value4;
    [FieldOffset(5)]
    public Byte Value5;
    [FieldOffset(6)]
    public Byte Value6;
    [FieldOffset(7)]
    public Byte Value7;
    [FieldOffset(0)]    // ここのFieldOffset値(0)がデフォルト値に戻るとバグります
    public UInt64 ucompInt64;
  }
}
