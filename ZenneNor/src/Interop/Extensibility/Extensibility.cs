/*
 * Declares the COM contract a host uses to drive an add-in. It has two integer enums that carry
 * the reason for connecting or disconnecting, and a dual interface with five callbacks. The enums
 * and the interface are bound to fixed GUIDs, and the callbacks to fixed DispIds. Every callback
 * takes a by-reference SAFEARRAY of VARIANTs, which arrives in .NET as System.Array, and
 * OnConnection also receives two IDispatch objects. Because the host matches these items by GUID,
 * DispId, slot order and numeric value, not by name, changing any of them breaks the binding.
 */
using System;

namespace ZenneNor.Interop.Extensibility
{
#pragma warning disable 1591

    /// <summary>
    /// The GUID gives this enum a fixed type library identity. The values cross the COM boundary as
    /// plain integers, so the explicit numbers 0 to 5 must stay as written even if members are
    /// renamed or reordered.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
    public enum ext_ConnectMode
    {

        ext_cm_AfterStartup = 0,

        ext_cm_Startup = 1,

        ext_cm_External = 2,

        ext_cm_CommandLine = 3,

        ext_cm_Solution = 4,

        ext_cm_UISetup = 5,
    }

    /// <summary>
    /// The integer codes 0 to 3 are what the host passes to OnDisconnection, so they must match its
    /// numbering exactly.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
    public enum ext_DisconnectMode
    {

        ext_dm_HostShutdown = 0,

        ext_dm_UserClosed = 1,

        ext_dm_UISetupComplete = 2,

        ext_dm_SolutionClosed = 3,
    }
    /// <summary>
    /// ComImport with this GUID makes the runtime treat the interface as an existing COM interface
    /// identified by that IID. FDual with FDispatchable means callers may bind either through
    /// vtable slots, which follow declaration order, or through IDispatch DispIds, so reordering
    /// members or changing any DispId breaks one of the two paths.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable |
        System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IDTExtensibility2
    {

        /// <summary>
        /// Application and AddInInst are marshalled as IDispatch pointers, so they reach managed
        /// code as late-bound COM objects. ConnectMode is the integer from ext_ConnectMode.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnConnection(
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
                object Application,

                [System.Runtime.InteropServices.InAttribute()]
                ext_ConnectMode ConnectMode,

                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
                object AddInInst,

                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray,
			            SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_VARIANT)]
                ref System.Array custom);

        /// <summary>
        /// RemoveMode carries an ext_DisconnectMode integer. Custom uses the same
        /// SAFEARRAY-of-VARIANT by-reference marshalling as the other callbacks.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDisconnection(
                [System.Runtime.InteropServices.InAttribute()]
                ext_DisconnectMode RemoveMode,

                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray,
			            SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_VARIANT)]
                ref System.Array custom);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnAddInsUpdate(
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray,
			            SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_VARIANT)]
                ref System.Array custom);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnStartupComplete(
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray,
			            SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_VARIANT)]
                ref System.Array custom);

        /// <summary>
        /// DispIds run 1 to 5 in declaration order, so this is the fifth vtable slot after the
        /// IDispatch methods. A new member must go after it, with a new DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnBeginShutdown(
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray,
			            SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_VARIANT)]
                ref System.Array custom);
    }
#pragma warning restore 1591
}
