/*
 * Declares managed views of two COM interfaces from the Windows IMAPI2 disc-recording API: one
 * enumerates recorder unique IDs, and one controls and queries a single recorder. Both are
 * ComImport, so the COM object supplies all behavior and no managed code implements them. A
 * recorder object must get an ID from the master's indexer through InitializeDiscRecorder before
 * its other members act on a device.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SELROTEC.ACLibrary.Windows.Forms {
    #region INTERFACE
    /// <summary>
    /// The Guid must equal the COM interface ID, or the cast from the COM object fails. As a dual
    /// interface with the default InterfaceType, calls bind through vtable slots in declaration
    /// order, so reordering or inserting members misroutes calls.
    /// </summary>
    [Guid("27354130-7F64-5B0F-8F00-5D77AFBE261E"), TypeLibType(TypeLibTypeFlags.FDual | (TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable))]
    [ComImport]
    internal interface IDiscMaster2 : System.Collections.IEnumerable {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler turns the returned
        /// IEnumVARIANT into a .NET IEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(((Int16)65)), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler")]
        new System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// Returns the unique ID string (a BSTR) of the recorder at the given index; valid indexes
        /// are below Count.
        /// </summary>
        [DispId(0)]
        string this[[In] Int32 index] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1)]
        Int32 Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] get; }
        [DispId(2)]
        Boolean IsSupportedEnvironment { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)] get; }
    }
    #endregion INTERFACE

    #region INTERFACE
    /// <summary>
    /// DefaultMember names ActiveDiscRecorder, which matches DispId 0, as the default property for
    /// late-bound callers.
    /// </summary>
    [Guid("27354133-7F64-5B0F-8F00-5D77AFBE261E"), TypeLibType(TypeLibTypeFlags.FDual | (TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)), DefaultMember("ActiveDiscRecorder")]
    [ComImport]
    internal interface IDiscRecorder2 {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(256)]
        void EjectMedia();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(257)]
        void CloseTray();
        /// <summary>
        /// Exclusive access taken here stays until ReleaseExclusiveAccess is called; force requests
        /// it even when another holder exists, and the string argument is passed as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(258)]
        void AcquireExclusiveAccess([In] Boolean force, [MarshalAs(UnmanagedType.BStr), In] String __MIDL__IDiscRecorder20000);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(259)]
        void ReleaseExclusiveAccess();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(260)]
        void DisableMcn();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(261)]
        void EnableMcn();
        /// <summary>
        /// Binds this object to the recorder whose unique ID came from IDiscMaster2's indexer; call
        /// it before the methods and properties below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(262)]
        void InitializeDiscRecorder([MarshalAs(UnmanagedType.BStr), In] String recorderUniqueId);
        [DispId(0)]
        String ActiveDiscRecorder { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(513)]
        String VendorId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(513)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(514)]
        String ProductId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(514)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(515)]
        String ProductRevision { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(515)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(516)]
        String VolumeName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(516)][return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Array properties arrive as SAFEARRAYs of VARIANTs, so each element is an object and
        /// needs a cast, such as to string for volume paths.
        /// </summary>
        [DispId(517)]
        Array VolumePathNames { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(517)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]get; }
        [DispId(518)]
        Boolean DeviceCanLoadMedia { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(518)]get; }
        [DispId(519)]
        Int32 LegacyDeviceNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(519)]get; }
        /// <summary>
        /// The Supported lists give what the device can do; the Current lists give what applies to
        /// the media now loaded.
        /// </summary>
        [DispId(520)]
        Array SupportedFeaturePages { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(520)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]get; }
        [DispId(521)]
        Array CurrentFeaturePages { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(521)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]get; }
        [DispId(522)]
        Array SupportedProfiles { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(522)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]get; }
        [DispId(523)]
        Array CurrentProfiles { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(523)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]get; }
        [DispId(524)]
        Array SupportedModePages { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(524)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]get; }
        /// <summary>
        /// The name of whoever holds exclusive access at present, if anyone does.
        /// </summary>
        [DispId(525)]
        String ExclusiveAccessOwner { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(525)][return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    #endregion INTERFACE
}
