/*
 * Shares eight bytes between separate Byte fields and one signed Int64, so either view reads what
 * the other wrote.
 */
using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {
  [StructLayout(LayoutKind.Explicit)]
  internal struct CompInt64 {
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
    /// <summary>
    /// Little-endian example: -1 makes every Value byte 0xFF.
    /// </summary>
    [FieldOffset(0)]
    public Int64 compInt64;
  }
}
