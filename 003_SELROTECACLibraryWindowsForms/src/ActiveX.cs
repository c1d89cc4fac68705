/*
 * Declares interop types for Win32 and COM calls: a flags enum carrying the COM class-context
 * values, and a delegate shaped like the edit-control word-break callback, with each parameter
 * marshalled as a fixed-size integer or pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACLibrary.Windows.Forms {
    #region ENUM
    /// <summary>
    /// Members combine by bitwise OR, so INPROC_SERVER | LOCAL_SERVER gives 0x5; the uint base
    /// keeps PS_DLL (0x80000000) in range.
    /// </summary>
    [Flags]
    internal enum CLSCTX : uint {
        INPROC_SERVER = 0x1,
        INPROC_HANDLER = 0x2,
        LOCAL_SERVER = 0x4,
        INPROC_SERVER16 = 0x8,
        REMOTE_SERVER = 0x10,
        INPROC_HANDLER16 = 0x20,
        RESERVED1 = 0x40,
        RESERVED2 = 0x80,
        RESERVED3 = 0x100,
        RESERVED4 = 0x200,
        NO_CODE_DOWNLOAD = 0x400,
        RESERVED5 = 0x800,
        NO_CUSTOM_MARSHAL = 0x1000,
        ENABLE_CODE_DOWNLOAD = 0x2000,
        NO_FAILURE_LOG = 0x4000,
        DISABLE_AAA = 0x8000,
        ENABLE_AAA = 0x10000,
        FROM_DEFAULT_CONTEXT = 0x20000,
        ACTIVATE_32_BIT_SERVER = 0x40000,
        ACTIVATE_64_BIT_SERVER = 0x80000,
        ENABLE_CLOAKING = 0x100000,
        PS_DLL = 0x80000000
    }
    #endregion ENUM

    #region DELEGATE
    [return: MarshalAs(UnmanagedType.I4)]
    internal delegate Int32 EditWordBreakProc([In][MarshalAs(UnmanagedType.SysInt)]System.IntPtr lpch, [In][MarshalAs(UnmanagedType.I4)]Int32 ichCurrent, [In][MarshalAs(UnmanagedType.I4)]Int32 cch, [In][MarshalAs(UnmanagedType.I4)]Int32 code);
    #endregion DELEGATE
}
