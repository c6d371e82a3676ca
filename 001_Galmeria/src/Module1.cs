/*
 * Bridges managed code and a native C++ library. It declares the native entry points, then treats
 * native values as 8-byte slots that hold either a native pointer or a GCHandle to a managed
 * object, which lets native objects reach managed reactors, loggers and settings. Allocation
 * helpers cap element counts so byte sizes fit in a ulong, then send requests of 4096 bytes or
 * more to dik and smaller ones to @new. Checked arithmetic helpers return a negative HRESULT
 * instead of wrapping. Module startup and unload share the static progress fields, the cyu counter
 * and a reference-counted lock that must be initialized before it is entered.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Galmeria.Common.Logging;

#pragma warning disable
internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueTypeAttribute, used on every field below, keeps each value at one fixed
    /// address that native code can point at. DomainUnload flips this field from 0 to 1 with
    /// Interlocked.Exchange, so only the first unload call runs the teardown.
    /// ResetCurrentDomainUninitialized puts it back to 0.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static int currentDomainUninitialized;
    /// <summary>
    /// Startup progress marker. ResetVtablesProgress returns it to b.Progress.Uninitialized, and
    /// ResetNativeProgress, ResetPerProcessProgress and ResetPerAppDomainProgress do the same for
    /// the other three.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static b.Progress vtablesProgress;
    [FixedAddressValueTypeAttribute]
    internal static b.Progress nativeProgress;
    /// <summary>
    /// DomainUnload does nothing while this is zero. Unless it becomes non-zero after
    /// initialization, the exit callbacks never run on unload.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static int currentDomainInitialized;
    [FixedAddressValueTypeAttribute]
    internal static bool isDefaultDomain;
    [FixedAddressValueTypeAttribute]
    internal static b.Progress perProcessProgress;
    [FixedAddressValueTypeAttribute]
    internal static b.Progress perAppDomainProgress;
    /// <summary>
    /// End of the app-domain exit list. _initatexit_app_domain sets it equal to
    /// __onexitbegin_app_domain, so begin equal to end means the list holds no entries yet.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static unsafe delegate*<void>* @__onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value for the lock object. GetLockHandle returns null while it is null, and
    /// SetLockObject clears it before handing the new object to epm.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static unsafe void* lockHandle;
    /// <summary>
    /// Counts LockInitialize calls not yet matched by LockRelease. When it falls back to 0,
    /// LockRelease calls epo.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static int lockCount;
    /// <summary>
    /// Capacity of the app-domain exit list in entries. _initatexit_app_domain allocates 256 bytes
    /// and sets this to 32, which is 8 bytes per entry.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static ulong @__exit_list_size_app_domain;
    /// <summary>
    /// Start of the app-domain exit list, stored in the form returned by EncodePointer. It has to
    /// pass through DecodePointer before it can be dereferenced.
    /// </summary>
    [FixedAddressValueTypeAttribute]
    internal static unsafe delegate*<void>* @__onexitbegin_app_domain;

    /// <summary>
    /// Reverses EncodePointer. The exit-list start pointers set up by _initatexit_m and
    /// _initatexit_app_domain are kept encoded, so any code that walks those lists needs this call
    /// first.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, PreserveSig = true, EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Both exit-list initializers store their freshly allocated buffer through this call instead
    /// of keeping the raw address.
    /// </summary>
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, PreserveSig = true, EntryPoint = "EncodePointer")]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Every import below binds by its EntryPoint string, not by the C# method name. Renaming a
    /// method changes nothing, while editing an EntryPoint changes which export is called. All of
    /// them use Cdecl with SetLastError. A bool return marshalled as U1 crosses as a single byte,
    /// so the native side must return a one-byte bool.
    /// </summary>
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?getLocaleCodePage@$0NA@@std@@YAHAEBVios_base@1@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool GetLocaleCodePage(std.ios_base* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?getFormat@$0NA@@std@@YAHAEAVios_base@1@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFormat(std.ios_base* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?precision@$0NA@@std@@YA_JAEBVios_base@1@@Z")]
    internal static extern unsafe long Precision(std.ios_base* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?precision@$0NA@@std@@YA_JAEAVios_base@1@_J@Z")]
    internal static extern unsafe long Precision(std.ios_base* p0, long p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?setf@$0NA@@std@@YAAEAVios_base@1@HH@Z")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.jy* SetFlags(std.jy* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?setf@$0NA@@std@@YAXAEAVios_base@1@H@Z")]
    internal static extern unsafe void SetFlagsDefault(std.jy* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Addstd@$0NA@@std@@YAXAEAVios_base@1@@Z")]
    internal static extern unsafe void AddStandardStream(std.ka* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Decref@$0NA@@std@@YAXAEAVios_base@1@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DecrementIosReference(std.ki* p0);

    /// <summary>
    /// As with the bool returns, the bool argument here is marshalled as a single byte (U1).
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?sync_with_stdio@$0NA@@std@@YAAEAVios_base@1@PEAVios_base@1@_N@Z")]
    internal static extern unsafe std.jy* SyncWithStdio(std.jy* p0, std.ki* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?Init@?$_Init_locks@$0BA@@std@@QEAAPEAV12@XZ")]
    internal static extern unsafe std.ka* InitLocks(std.ka* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Unlock@?$_Init_locks@$0BA@@std@@QEAAXXZ")]
    internal static extern unsafe sbyte UnlockLocks(std.ka* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?imbue@$0NA@@std@@YA?AVlocale@1@AEAVios_base@1@AEBV21@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ki* Imbue(std.ka* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Lock@?$_Init_locks@$0BA@@std@@QEAAXXZ")]
    internal static extern unsafe void LockLocks(std.ka* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Catname@locale@std@@SAPEADPEAVid@12@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetCategoryName(std.ki* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_W_Getdateorder@?$_Timevec_construct@GU?$char_traits@_W@std@@V?$allocator@_W@2@$0GA@@_Locimp@locale@std@@IEBAXPEAVios_base@2@@Z")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetWideLocaleInfo(std.ki* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Getctypes@ctype_base@std@@SAPEBGPEAVid@locale@2@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetCtypes(std.ki* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_A_Getdateorder@?$_Timevec_construct@DU?$char_traits@D@std@@V?$allocator@D@2@$0GA@@_Locimp@locale@std@@IEBAXPEAVios_base@2@@Z")]
    internal static extern unsafe void GetDateOrder(std.ki* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Decref@locale@std@@QEAAXXZ")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DecrementLocaleReference(std.ki* p0, int p1);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Getname@locale@std@@SAPEADPEAVid@12@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetLocaleName(std.ki* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Getcvt@ctype_base@std@@SAPEBDPEAVid@locale@2@@Z")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetConversion(std.ki* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Getfalse@_Locinfo@std@@SAPEBDPEAVid@locale@2@@Z")]
    internal static extern unsafe sbyte* GetFalseName(std.ki* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Gettrue@_Locinfo@std@@SAPEBDPEAVid@locale@2@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* GetTrueName(std.ki* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?Init@?$_Init_locks@$0A@@std@@QEAAPEAV12@XZ")]
    internal static extern unsafe std.jy* InitLocksDefault(std.jy* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Lock@?$_Init_locks@$0A@@std@@QEAAXXZ")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LockLocksDefault(std.jy* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?Unlock@?$_Init_locks@$0A@@std@@QEAAXXZ")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe std.jy* UnlockLocksDefault(std.ka* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_W_Getfalse@_Locinfo@std@@SAPEBGPEAVid@locale@2@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void GetWideLocaleInfo(std.ki* p0, sbyte* p1, sbyte* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Getgloballocale@locale@std@@CAPEAV_Locimp@12@XZ")]
    internal static extern unsafe std.ki* GetGlobalLocale(std.ki* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_W_Gettrue@_Locinfo@std@@SAPEBGPEAVid@locale@2@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetWideTrueName(std.ki* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?FindNextObject@@YA_NPEAPEBUIModelObject@@PEBV?$vector@PEAUIModelObject@@V?$allocator@PEAUIModelObject@@@std@@@std@@PEAUiterator@?$_Vector_iterator@U?$_Vector_val@U?$_Simple_types@PEAUIModelObject@@@std@@@std@@@3@@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FindNextObject(std.ki* p0, sbyte p1);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Getptr@_Fake_proxy_ptr_impl@std@@IEAA_JV_Not_locked_tag@2@PEBD_J3@Z")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe long GetProxyPointer(std.ki* p0, sbyte* p1, long p2);

    /// <summary>
    /// Copies a count of bytes and tolerates overlapping source and destination. MoveChars forwards
    /// to it, so shifting characters within one buffer works.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "memmove")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_PeekExTable@@YA_NXZ")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool PeekExceptionTable();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__CxxUnregisterExceptionObject")]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__CxxQueryExceptionSize")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__CxxDetectRethrow")]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__CxxRegisterExceptionObject")]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__CxxExceptionFilter")]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "strcpy_s")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int strcpy_s(sbyte* p0, ulong p1, sbyte* p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "malloc")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* malloc(ulong p0);

    /// <summary>
    /// Release routine for the buffer held in the first slot of FullSubentPath and
    /// CadInteropException values. The destroy helpers pass it that slot's value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void FreeNative(void* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "strcat_s")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void StringConcat(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "_invalid_parameter_noinfo_noreturn")]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Lock@_MultiThreadedPointerTranslatorBase@@AEAAXXZ")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "_CxxThrowException")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Getlocaleinfo@_Locinfo@std@@QEBA?AV_Lconvinfo@2@XZ")]
    internal static extern unsafe void @__ExceptionPtrCurrentException(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?write@?$basic_ostream@DU?$char_traits@D@std@@@std@@QEAAAEAV12@D@Z")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool @__ExceptionPtrToBool(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?__ExceptionPtrCopy@@YAXPEAXPEBX@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void @__ExceptionPtrCopy(void* p0, void* p1);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Init@rep@time@chrono@std@@CA_JXZ")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void @__ExceptionPtrDestroy(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?__ExceptionPtrCreate@@YAXPEAX@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void @__ExceptionPtrCreate(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__std_exception_destroy")]
    internal static extern unsafe void @__std_exception_destroy(__std_exception_data* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__std_exception_copy")]
    internal static extern unsafe void @__std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// Allocates a new BSTR copy of a null-terminated wide string. Both BstrRaiiConstruct overloads
    /// store the result, so each holder owns a separate copy.
    /// </summary>
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "SysAllocString")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* @SysAllocString(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void FreeNative(void* p0, ulong p1);

    /// <summary>
    /// Sized delete. The reactor and FullSubentPath delete helpers pass 40 or 32 bytes, which must
    /// equal the size each object was created with.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void @delete(void* p0, ulong p1);

    /// <summary>
    /// Frees a BSTR. BstrRaiiDestroy and ImportResultDestroy call it and then zero their slot, so a
    /// repeated destroy finds zero and skips the call.
    /// </summary>
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "SysFreeString")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void @SysFreeString(char* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__RTDynamicCast")]
    internal static extern unsafe void* @__RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "GetWindowRect")]
    internal static extern unsafe int @GetWindowRect(HWND__* p0, tagRECT* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?GetMenu@CWnd@@QEBAPEAUHMENU__@@XZ")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe HMENU__* GetWindowMenu(CMenu* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "AppendMenuW")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int @AppendMenuW(HMENU__* p0, uint p1, ulong p2, char* p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?SetMenu@CWnd@@QEAAHPEAUHMENU__@@@Z")]
    internal static extern unsafe int SetWindowMenu(CMenu* p0, HMENU__* p1);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "CreateMenu")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HMENU__* CreateMenu();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?DestroyWindow@CWnd@@UEAAHXZ")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int DestroyMenuWindow(CMenu* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void @delete(void* p0);

    /// <summary>
    /// Returns zero on failure. CriticalSectionInit checks for that before it reads GetLastError.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe ATL.CAtlComModule* GetModulePointer(ATL.CAtlComModule* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void InitComModule(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void TermComModule(ATL.CAtlComModule* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?Construct@AutoThunkAllocator@ATLImplementationDetails@@SAPEAU_RTL_CONDITION_VARIABLE@@XZ")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.sb* ConstructThunkAllocator(ATL.sb* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "VariantInit")]
    internal static extern unsafe void VariantInit(tagVARIANT* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "GetProcessHeap")]
    internal static extern unsafe void* GetProcessHeap();

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "RtlDeleteCriticalSection")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "free")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void free(void* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "LocalFree")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalFree(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "UnregisterClassW")]
    internal static extern unsafe int UnregisterClassW(char* p0, HINSTANCE__* p1);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?_Init@_Lockit@std@@QEAAXH@Z")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int HeapDestroy(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "HeapAlloc")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* HeapAlloc(void* p0, uint p1, ulong p2);

    /// <summary>
    /// RaiseNativeException calls this with an argument count of 0 and a null argument array.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "RaiseException")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RaiseException(uint p0, uint p1, uint p2, ulong* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?AfxThrowMemoryException@@YAXXZ")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void AfxThrowMemoryException();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "HeapReAlloc")]
    internal static extern unsafe void* HeapReAlloc(void* p0, uint p1, void* p2, ulong p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "SysStringByteLen")]
    internal static extern unsafe uint SysStringByteLen(char* p0);

    /// <summary>
    /// ThrowOleException sends every code except one to this call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "?AfxThrowOleException@@YAXJ@Z")]
    internal static extern void AfxThrowOleException(int p0);

    /// <summary>
    /// Combined with SysStringByteLen, this gives BstrCopy an exact byte-length copy, embedded zero
    /// characters included.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "SysAllocStringByteLen")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "GetLastError")]
    internal static extern uint GetLastError();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "VariantCopy")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "HeapSize")]
    internal static extern unsafe ulong HeapSize(void* p0, uint p1, void* p2);

    /// <summary>
    /// Called for every negative HRESULT, both by CheckComError and by VariantCopyConstruct.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _com_issue_error(int p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "HeapFree")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "FormatMessageW")]
    internal static extern unsafe uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// NativeExitCallback calls this only while cyw is set, then clears cyw.
    /// </summary>
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "_cexit")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "Sleep")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "abort")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__FrameUnwindFilter")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__current_exception_context")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception_context();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "terminate")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("import_3dxml.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true, EntryPoint = "__current_exception")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void _Init_thread_notify();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void _Init_thread_unlock();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void _Init_thread_lock();

    /// <summary>
    /// Copy form. It reads the BSTR pointer from value's first 8 bytes and stores a fresh
    /// SysAllocString copy in h. The two holders never share a string, so each can be passed to
    /// BstrRaiiDestroy on its own.
    /// </summary>
    [SpecialName]
    internal static unsafe BstrRaii* BstrRaiiConstruct(BstrRaii* @h, BstrRaii* value) { 
        char* num = (char*)*(long*)value;
        *(long*)@h = (long)SysAllocString(num);
        return (BstrRaii*)@h;
    }
    /// <summary>
    /// Returns the stored BSTR without copying. The pointer stays owned by the holder and is only
    /// valid until BstrRaiiDestroy runs.
    /// </summary>
    internal static unsafe char* BstrRaiiGet(BstrRaii* @h) { return (char*)*(long*)@h; }
    /// <summary>
    /// A zero handle is the empty id. ObjectIdGetHandle returns null for an id built here.
    /// </summary>
    internal static unsafe Native.ObjectId* ObjectIdConstruct(Native.ObjectId* @h) { 
        *(long*)@h = 0L;
        return (Native.ObjectId*)@h;
    }

    /// <summary>
    /// Default form. The native __ExceptionPtrCreate initializes the storage at h in place.
    /// ExceptionPtrDestroy is the matching teardown for this and the copy form below.
    /// </summary>
    internal static unsafe std.exception_ptr* ExceptionPtrConstruct(std.exception_ptr* @h) { 
        __ExceptionPtrCreate((void*)@h);
        return (std.exception_ptr*)@h;
    }
    internal static unsafe void ExceptionPtrDestroy(std.exception_ptr* @h) { __ExceptionPtrDestroy((void*)@h); }
    /// <summary>
    /// Copy form. It initializes h from _Rhs through __ExceptionPtrCopy rather than by copying
    /// bytes.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* ExceptionPtrConstruct(std.exception_ptr* @h, std.exception_ptr* _Rhs) { 
        __ExceptionPtrCopy((void*)@h, (void*)_Rhs);
        return (std.exception_ptr*)@h;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ExceptionPtrToBool(std.exception_ptr* @h) { return __ExceptionPtrToBool((void*)@h); }

    /// <summary>
    /// nullValue is never read. The result is the negation of __ExceptionPtrToBool, so it is true
    /// exactly when the stored exception pointer is empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ExceptionPtrIsNull(std.exception_ptr* _Lhs, void* nullValue) { return (byte)(!__ExceptionPtrToBool((void*)_Lhs) ? 1 : 0) != 0; }

    /// <summary>
    /// Stream sizes are capped at long.MaxValue, which is 9223372036854775807.
    /// </summary>
    internal static long MaxStreamSize() { return long.MaxValue; }

    internal static unsafe void* AllocateBytes(ulong _Bytes) { return @new(_Bytes); }

    /// <summary>
    /// These container hooks are empty. The container keeps no iterator list, so orphaning,
    /// swapping and proxy allocation have nothing to do.
    /// </summary>
    internal static unsafe void ContainerBaseOrphan(std._Container_base0* @h) { }

    internal static unsafe void ContainerBaseSwap(std._Container_base0* @h, std._Container_base0* other) { }

    internal static unsafe void ContainerBaseAllocProxy(std._Container_base0* @h, std._Fake_allocator* allocator) { }

    /// <summary>
    /// An iterator is a single 8-byte slot, so assignment copies just that slot and returns h for
    /// chaining.
    /// </summary>
    internal static unsafe std._Iterator_base12* IteratorBaseAssign(std._Iterator_base12* @h, std._Iterator_base12* _Right) { 
        *(long*)@h = *(long*)_Right;
        return (std._Iterator_base12*)@h;
    }
    /// <summary>
    /// No proxy is allocated. The allocator and container are ignored and h comes back unchanged,
    /// which is why FakeProxyRelease has nothing to undo.
    /// </summary>
    internal static unsafe std._Fake_proxy_ptr_impl* FakeProxyConstruct(std._Fake_proxy_ptr_impl* @h, std._Fake_allocator* allocator, std._Container_base0* container) { 
        return (std._Fake_proxy_ptr_impl*)@h;
    }
    internal static unsafe void FakeProxyRelease(std._Fake_proxy_ptr_impl* @h) { }

    /// <summary>
    /// Frees the buffer whose pointer sits in the first slot. CadInteropExceptionMessage returns
    /// that same pointer, so the message must not be read after this call.
    /// </summary>
    internal static unsafe void CadInteropExceptionFree(Native.CadInteropException* @h) { FreeNative((void*)*(long*)@h); }

    internal static unsafe sbyte* CadInteropExceptionMessage(Native.CadInteropException* @h) { return (sbyte*)*(long*)@h; }

    /// <summary>
    /// A zero slot is skipped. After freeing, the slot is zeroed, so calling destroy twice frees
    /// the buffer only once.
    /// </summary>
    internal static unsafe void FullSubentPathDestroy(Native.FullSubentPath* @h) { 
        ulong num = (ulong)*(long*)@h;
        if (num != 0)
        {
            FreeNative((void*)num);
            *(long*)@h = 0L;
        }
    }

    /// <summary>
    /// String and buffer destroy hooks are empty. These types hold nothing that needs releasing at
    /// this level.
    /// </summary>
    internal static unsafe void StringDestroy(std.ku* @h) { }

    internal static unsafe void StringValueDestroy(std.StringValue* @h) { }

    /// <summary>
    /// Identity forwarders like this one return their argument unchanged.
    /// </summary>
    internal static unsafe sbyte* ForwardChars(sbyte* _Val) { return _Val; }
    internal static unsafe std.CharAllocator* GetStringAllocator(std.String* @h) { return (std.CharAllocator*)@h; }
    internal static unsafe std.CharAllocator* GetStringAllocatorAlt(std.String* @h) { return (std.CharAllocator*)@h; }
    internal static unsafe void StringBufferDestroy(std.StringValue._Bxty* @h) { }

    internal static unsafe std.CharAllocator* CharAllocatorCopy(std.CharAllocator* @h, std.CharAllocator* allocator) { return (std.CharAllocator*)@h; }

    internal static unsafe sbyte* CharAllocate(std.CharAllocator* allocator, ulong _Count) { 
        void* num;
        if (_Count >= 4096)
        {
            num = dik(_Count);
        }
        else
        {
            if (_Count != 0)
                num = @new(_Count);
            else
                num = null;
        }
        
        return (sbyte*)num;
    }

    /// <summary>
    /// Compares the two sizes as unsigned values and returns a pointer to the larger one, not a
    /// copy. On a tie _Left wins: for 5 and 5 the result is _Left.
    /// </summary>
    internal static unsafe ulong* MaxOfSizes(ulong* _Left, ulong* _Right) { 
        ulong* result;
        if ((ulong)*(long*)_Left >= (ulong)*(long*)_Right)
            result = (ulong*)_Left;
        else
            result = (ulong*)_Right;
        return result;
    }
    /// <summary>
    /// The end-of-file marker for this char type is -1.
    /// </summary>
    internal static int EndOfFile() { return -1; }

    /// <summary>
    /// Maps the end-of-file value to 0 and passes everything else through. So -1 gives 0 and 65
    /// gives 65, and the result can never be mistaken for EndOfFile.
    /// </summary>
    internal static unsafe int NotEndOfFile(int* _Meta) { 
        int num = *_Meta;
        int result;
        if (num == -1)
            result = 0;
        else
            result = num;
        return result;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IntTypesEqual(int* _Left, int* _Right) { return (byte)(*_Left == *_Right ? 1 : 0) != 0; }

    /// <summary>
    /// Goes through byte so that chars 0x80 to 0xFF become 128 to 255, never negative. The sbyte -1
    /// therefore turns into 255 and stays distinct from the EndOfFile value -1.
    /// </summary>
    internal static unsafe int CharToIntType(sbyte* _Ch) { return (byte)(*_Ch); }

    /// <summary>
    /// Keeps only the low 8 bits: 255 becomes -1 as an sbyte, and 256 becomes 0.
    /// </summary>
    internal static unsafe sbyte IntTypeToChar(int* _Meta) { return (sbyte)(*_Meta); }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CharsEqual(sbyte* _Left, sbyte* _Right) { return (byte)(*_Left == *_Right ? 1 : 0) != 0; }

    /// <summary>
    /// Maps one flag set onto another bit by bit. Traces: 0 gives 4|2 = 6, 1 gives 0|2 = 2, 2 gives
    /// 4, 3 gives 0, and 9 (1|8) gives 0|2|8 = 10.
    /// </summary>
    internal static int TranslateOpenMode(int _Mode)
    {
        int num = 0;
        int result;
        // Bit value 1 decides the starting value. When it is set the result starts at 0, otherwise
        // at 4.
        if ((_Mode & 1) != 0)
            result = num;
        else
            result = 4;
        num = result;
        // The test is inverted: output bit 2 is set when input bit 2 is clear.
        if ((_Mode & 2) == 0)
            num |= 2;
        if ((_Mode & 8) != 0)
            num |= 8;
        // Input bit 4 moves up to output bit 16, while input bit 8 keeps its position.
        if ((_Mode & 4) != 0)
            num |= 16;
        return num;
    }
    internal static unsafe std.CharAllocator* GetStreamAllocator(std.ku* @h) { return (std.CharAllocator*)@h; }
    internal static unsafe std.CharAllocator* GetStreamAllocatorAlt(std.ku* @h) { return (std.CharAllocator*)@h; }
    internal static unsafe void StringSwapProxy(std.String* @h, std.String* _Right) { }
    /// <summary>
    /// The string limit is long.MaxValue, returned as a ulong. The raw char allocator below reports
    /// ulong.MaxValue instead.
    /// </summary>
    internal static unsafe ulong StringMaxSize(std.String* @h) { return long.MaxValue; }
    internal static unsafe std.CharAllocator* CharAllocatorSelf(std.CharAllocator* @h) { return (std.CharAllocator*)@h; }

    /// <summary>
    /// Copies one char.
    /// </summary>
    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right) { *_Left = *_Right; }

    /// <summary>
    /// Returns the destination so calls can be chained. _Count is a byte count, which equals the
    /// char count for one-byte chars.
    /// </summary>
    internal static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, ulong _Count) { 
        memmove((void*)_First1, (void*)_First2, _Count);
        return _First1;
    }
    internal static unsafe ulong AllocatorMaxSize(std.CharAllocator* allocator) { return ulong.MaxValue; }

    /// <summary>
    /// Range copy is done entirely by did. This method only forwards the three pointers.
    /// </summary>
    internal static unsafe Native.ObjectId* CopyObjectIds(Native.ObjectId* _First, Native.ObjectId* _Last, Native.ObjectId* _Dest) { return did(_First, _Last, _Dest); }

    /// <summary>
    /// Unwrapping reads the raw pointer out of the iterator slot. The offset variant below ignores
    /// its offset.
    /// </summary>
    internal static unsafe Native.ObjectId* UnwrapObjectIdIterator(Native.ObjectId** _It) { return (Native.ObjectId*)(*(long*)_It); }

    /// <summary>
    /// Byte distance shifted right by 3 gives the element count for 8-byte ids. For example, 0x1000
    /// to 0x1028 is 40 bytes, which is 5 ids. The shift is signed, so a reversed range gives -5.
    /// </summary>
    internal static unsafe long ObjectIdDistance(Native.ObjectId** _First, Native.ObjectId** _Last) { return (long)(*(long*)_Last - *(long*)_First) >> 3; }

    internal static unsafe Native.ObjectId* UnwrapObjectIdIteratorOffset(Native.ObjectId** _It, long offset) { return (Native.ObjectId*)(*(long*)_It); }

    /// <summary>
    /// Compares the stored addresses as unsigned values and returns the slot that holds the higher
    /// address. On a tie _Left is returned.
    /// </summary>
    internal static unsafe sbyte** MaxOfPointers(sbyte** _Left, sbyte** _Right) { 
        sbyte** result;
        if ((ulong)*(long*)_Left >= (ulong)*(long*)_Right)
            result = _Left;
        else
            result = _Right;
        return result;
    }
    internal static unsafe sbyte* UnfancyChars(sbyte* _Ptr) { return _Ptr; }
    internal static unsafe std.jr* ForwardStreamValue(std.jr* _Val) { return _Val; }

    /// <summary>
    /// Returns _Left whenever _Right is greater or equal, so ties favour _Left. For example, 3 and
    /// 7 give _Left, while 7 and 3 give _Right.
    /// </summary>
    internal static unsafe ulong* MinOfSizes(ulong* _Left, ulong* _Right) { 
        ulong* result;
        if ((ulong)*(long*)_Right >= (ulong)*(long*)_Left)
            result = _Left;
        else
            result = _Right;
        return result;
    }
    internal static unsafe std.CharAllocator* ForwardCharAllocator(std.CharAllocator* _Arg) { return _Arg; }
    internal static unsafe sbyte* ForwardCharsMove(sbyte* _Val) { return _Val; }

    /// <summary>
    /// Char pointers need no destruction. Both construct forms copy the 8-byte pointer and leave
    /// the source untouched, even the move form.
    /// </summary>
    internal static unsafe void DestroyCharPointer(sbyte** _Obj) { }

    internal static unsafe void ConstructCharPointer(sbyte** _Obj, sbyte** value) { *(long*)_Obj = *(long*)value; }

    internal static unsafe void ConstructCharPointerMove(sbyte** _Obj, sbyte** value) { *(long*)_Obj = *(long*)value; }
    internal static ulong GetSizeOfChars(ulong _Count) { return _Count; }
    internal static unsafe void* AllocateAligned(ulong _Bytes) { 
        if (_Bytes >= 4096)
        {
            return dik(_Bytes);
        }
        
        if (_Bytes != 0)
        {
            return @new(_Bytes);
        }
        
        return null;
    }
    internal static unsafe std.StringValue* ForwardString(std.StringValue* _Val) { return _Val; }
    internal static unsafe std.StringValue* ForwardStringMove(std.StringValue* _Val) { return _Val; }

    /// <summary>
    /// Only the first 8 bytes are cleared. Any other part of the buffer keeps whatever bytes it
    /// already had.
    /// </summary>
    internal static unsafe std.StringValue._Bxty* StringBufferConstruct(std.StringValue._Bxty* @h) { 
        *(long*)@h = 0L;
        return (std.StringValue._Bxty*)@h;
    }

    /// <summary>
    /// No range check is made here. Callers get no validation of _First and _Last.
    /// </summary>
    internal static unsafe void VerifyObjectIdRange(Native.ObjectId** _First, Native.ObjectId** _Last) { }

    /// <summary>
    /// Repositions the iterator by copying the pointer from the unchecked iterator.
    /// </summary>
    internal static unsafe void SeekObjectIdIterator(Native.ObjectId** _It, Native.ObjectId** _UIt) { *(long*)_It = *(long*)_UIt; }
    internal static unsafe std.CharAllocator* ForwardCharAllocatorMove(std.CharAllocator* _Arg) { return _Arg; }
    internal static unsafe sbyte** ForwardCharPointer(sbyte** _Val) { return _Val; }
    internal static unsafe void* VoidifyCharPointer(sbyte** _It) { return _It; }

    internal static unsafe sbyte** ForwardCharPointerArg(sbyte** _Arg) { return _Arg; }
    internal static unsafe sbyte** ForwardCharPointerMove(sbyte** _Arg) { return _Arg; }
    internal static unsafe std.CharAllocator* ForwardCharAllocatorArg(std.CharAllocator* _Arg) { return _Arg; }
    internal static unsafe Native.ObjectId* GetObjectIdPointerValue(Native.ObjectId** _Val) { return (Native.ObjectId*)(*(long*)_Val); }
    internal static unsafe Native.ObjectId** ForwardObjectIdPointer(Native.ObjectId** _Arg) { return _Arg; }

    /// <summary>
    /// Placement form. No memory is allocated and size is ignored; the caller's storage _Where is
    /// returned unchanged. Every tag-typed overload below behaves the same way, and the tag only
    /// selects which overload is called.
    /// </summary>
    internal static unsafe void* @new(ulong _Size, void* _Where) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, d.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Frees the BSTR and zeroes the slot. An empty slot is skipped, so a second destroy does
    /// nothing.
    /// </summary>
    internal static unsafe void BstrRaiiDestroy(BstrRaii* @h) { 
        ulong num = (ulong)*(long*)@h;
        if (num != 0)
        {
            SysFreeString((char*)num);
            *(long*)@h = 0L;
        }
    }
    /// <summary>
    /// Element address is the data pointer from the first slot plus _Pos * 8. Position 3 gives base
    /// + 24. There is no bounds check.
    /// </summary>
    internal static unsafe Native.ObjectId* ObjectIdVectorAt(std.ObjectIdVector* @h, ulong _Pos) { return (Native.ObjectId*)((long)(_Pos * 8) + *(long*)@h); }

    /// <summary>
    /// Teardown of the whole vector is done by diw. This method only forwards to it.
    /// </summary>
    internal static unsafe void ObjectIdVectorDestroy(std.ObjectIdVector* @h) { diw((std.ObjectIdVector*)@h); }
    internal static unsafe std.ObjectIdAllocator* ObjectIdVectorAllocator(std.ObjectIdVector* @h) { return (std.ObjectIdAllocator*)@h; }

    /// <summary>
    /// Ids need no per-element destruction, so the orphan and destroy-range hooks do nothing.
    /// </summary>
    internal static unsafe void ObjectIdVectorOrphanRange(std.ObjectIdVector* vector, Native.ObjectId* _First, Native.ObjectId* _Last) { }

    internal static unsafe std.ObjectIdAllocator* ObjectIdVectorAllocatorFromPair(std.ObjectIdVectorPair* @h) { return (std.ObjectIdAllocator*)@h; }

    internal static unsafe void DestroyObjectIdRange(Native.ObjectId* _First, Native.ObjectId* _Last, std.ObjectIdAllocator* allocator) { }
    internal static unsafe std.ObjectIdAllocator* ObjectIdAllocatorSelf(std.ObjectIdAllocator* @h) { return (std.ObjectIdAllocator*)@h; }

    internal static unsafe void* @new(ulong size, void* _Where, dg.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cb.__clr_placement_new_t tag) { return _Where; }
    /// <summary>
    /// Database lifetime notifications. Every body here is empty, so these callbacks neither reach
    /// managed code nor touch their arguments.
    /// </summary>
    internal static unsafe void DatabaseReactorDatabaseCreated(CadDatabaseLifetimeReactor* @h, Native.ICadDatabase* database) { }

    internal static unsafe void DatabaseReactorBeginInterName(CadDatabaseLifetimeReactor* @h, char* pInterName) { }

    internal static unsafe void DatabaseReactorEndInterName(CadDatabaseLifetimeReactor* @h, char* pInterName) { }

    internal static unsafe void DatabaseReactorAbortInterName(CadDatabaseLifetimeReactor* @h, char* pInterName) { }

    internal static unsafe void DatabaseReactorOtherInterName(CadDatabaseLifetimeReactor* @h, char* pInterName) { }

    internal static unsafe void DatabaseReactorSaveComplete(CadDatabaseLifetimeReactor* @h, Native.ICadDatabase* database, char* pActualName, [MarshalAs(UnmanagedType.U1)] bool isAutoSave) { }

    internal static unsafe void DatabaseReactorBeginDeepClone(CadDatabaseLifetimeReactor* @h, Native.ICadDatabase* database, Native.IDbIdMapping* mapping) { }

    internal static unsafe void DatabaseReactorEndDeepClone(CadDatabaseLifetimeReactor* @h, Native.IDbIdMapping* mapping) { }

    internal static unsafe void DatabaseReactorAbortDeepClone(CadDatabaseLifetimeReactor* @h, Native.IDbIdMapping* mapping) { }

    internal static unsafe void DatabaseReactorDatabaseToBeDestroyed(CadDatabaseLifetimeReactor* @h) { }

    internal static unsafe void DatabaseReactorBeginSave(CadDatabaseLifetimeReactor* @h, Native.ICadDatabase* database, char* intendedName, [MarshalAs(UnmanagedType.U1)] bool isAutoSave) { }
    /// <summary>
    /// Every Get helper of this shape reads the first 8 bytes as a GCHandle value and returns its
    /// Target cast to the expected type. A zero slot, as left by a Free helper, makes the GCHandle
    /// conversion throw InvalidOperationException. A target of another type makes the cast throw
    /// InvalidCastException, and a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ICadDatabaseCachingFactory GetDatabaseCachingFactory(DatabaseCachingFactoryHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (ICadDatabaseCachingFactory)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Services.ICadDatabaseProviderInternal GetDatabaseProvider(DatabaseProviderHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Services.ICadDatabaseProviderInternal)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Objects.CustomObjects.CadDbEntityBase GetEntityBase(pn* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Objects.CustomObjects.CadDbEntityBase)handle.Target;
    }
    /// <summary>
    /// Same body as GetEntityBase; both read the same handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Objects.CustomObjects.CadDbEntityBase GetEntityBaseConst(pn* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Objects.CustomObjects.CadDbEntityBase)handle.Target;
    }
    /// <summary>
    /// Replaces the Target of the existing handle without allocating a new one. The value in the
    /// slot, and any native copy of it, stays valid. The handle must already exist: run
    /// AllocEntityBaseHandle first, because a zero slot makes the conversion throw.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe pn* SetEntityBase(pn* @h, Galmeria.CadInterop.Objects.CustomObjects.CadDbEntityBase t) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (pn*)@h;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot. Later Get or Set calls on this slot then throw instead
    /// of reaching a freed handle, and a second Free throws for the same reason.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeEntityBaseHandle(pn* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    /// <summary>
    /// Creates a normal, non-pinned handle whose target is null, so a Get before SetEntityBase
    /// returns null. The slot is overwritten without freeing any handle it held, so call this only
    /// on a fresh or freed slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe pn* AllocEntityBaseHandle(pn* @h) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (pn*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, ea.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Objects.CustomObjects.CadDbObjectBase GetObjectBase(pq* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Objects.CustomObjects.CadDbObjectBase)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Objects.CustomObjects.CadDbObjectBase GetObjectBaseConst(pq* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Objects.CustomObjects.CadDbObjectBase)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe pq* SetObjectBase(pq* @h, Galmeria.CadInterop.Objects.CustomObjects.CadDbObjectBase t) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (pq*)@h;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeObjectBaseHandle(pq* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe pq* AllocObjectBaseHandle(pq* @h) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (pq*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, ad.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cn.__clr_placement_new_t tag) { return _Where; }
    /// <summary>
    /// The environment's first slot is read as the inheritor-register interface pointer. It is
    /// returned without any reference counting.
    /// </summary>
    internal static unsafe Native.ICadDbObjectInheritorRegister* GetInheritorRegister(Native.NativeCadEnvironment* @h) { return (Native.ICadDbObjectInheritorRegister*)*(long*)@h; }
    /// <summary>
    /// Deleting-destructor shape. djk always tears down the object's contents, but the 40-byte
    /// block itself is released only when bit 0 of flags is set. The return value is h either way,
    /// so after a freeing call it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DatabaseLifetimeReactorDelete(CadDatabaseLifetimeReactor* @h, uint flags) { 
        djk(@h);
        // For example, flags 1 frees the memory, while flags 0 leaves it to whoever owns the
        // storage.
        if ((flags & 1) != 0)
            delete((void*)@h, 40);
        return (void*)@h;
    }
    /// <summary>
    /// Same shape as DatabaseLifetimeReactorDelete, with dnk as the teardown and a 32-byte block.
    /// </summary>
    internal static unsafe void* DbObjectLifetimeReactorDelete(DbObjectLifetimeReactor* @h, uint flags) { 
        dnk(@h);
        if ((flags & 1) != 0)
            delete((void*)@h, 32);
        return (void*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, az.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bl.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bc.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bt.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Points are 24 bytes each, so position 2 lies at base + 48. There is no bounds check.
    /// </summary>
    internal static unsafe Native.Point3D* Point3DVectorAt(std.Point3DVector* @h, ulong _Pos) { return (Native.Point3D*)((long)(_Pos * 24) + *(long*)@h); }

    internal static unsafe void Point3DVectorDestroy(std.Point3DVector* @h) { doe((std.Point3DVector*)@h); }
    internal static unsafe std.Point3DAllocator* Point3DVectorAllocator(std.Point3DVector* @h) { return (std.Point3DAllocator*)@h; }

    internal static unsafe void Point3DVectorOrphanRange(std.Point3DVector* vector, Native.Point3D* _First, Native.Point3D* _Last) { }

    internal static unsafe std.Point3DAllocator* Point3DVectorAllocatorFromPair(std.Point3DVectorPair* @h) { return (std.Point3DAllocator*)@h; }

    internal static unsafe void DestroyPoint3DRange(Native.Point3D* _First, Native.Point3D* _Last, std.Point3DAllocator* allocator) { }
    internal static unsafe std.Point3DAllocator* Point3DAllocatorSelf(std.Point3DAllocator* @h) { return (std.Point3DAllocator*)@h; }
    internal static unsafe void* @new(ulong size, void* _Where, eg.__clr_placement_new_t tag) { return _Where; }
    /// <summary>
    /// Same shape again, with dsu as the teardown and a 32-byte block.
    /// </summary>
    internal static unsafe void* DbObjectReactorDelete(DbObjectReactor* @h, uint flags) { 
        dsu(@h);
        if ((flags & 1) != 0)
            delete((void*)@h, 32);
        return (void*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, bu.__clr_placement_new_t tag) { return _Where; }
    /// <summary>
    /// Creates a new empty menu and attaches it to the window in one step. The result of the attach
    /// call is returned.
    /// </summary>
    internal static unsafe int CreateWindowMenu(CMenu* @h) { return SetWindowMenu((CMenu*)@h, CreateMenu()); }
    /// <summary>
    /// CObject hooks do nothing: construction returns h, and destroy, serialize, validity checks
    /// and dumps are empty.
    /// </summary>
    internal static unsafe CObject* CObjectConstruct(CObject* @h) { return (CObject*)@h; }

    internal static unsafe void CObjectDestroy(CObject* @h) { }

    internal static unsafe void CObjectSerialize(CObject* @h, CArchive* ar) { }

    internal static unsafe void CObjectAssertValid(CObject* @h) { }

    internal static unsafe void CObjectDump(CObject* @h, CDumpContext* dc) { }
    internal static unsafe void CObjectDelete(void* p) { delete(p); }

    internal static unsafe void* CObjectNew(ulong nSize) { return @new(nSize); }

    internal static unsafe void* @new(ulong size, void* _Where, de.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ca.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ef.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cx.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.CustomGrip.ICustomGripData GetGripData(qn* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.CustomGrip.ICustomGripData)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.CustomGrip.ICustomGripData GetGripDataConst(qn* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.CustomGrip.ICustomGripData)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeGripDataHandle(qn* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }

    /// <summary>
    /// Unlike the Alloc helpers that start with a null target, this one stores t at allocation, so
    /// GetGripData works immediately.
    /// </summary>
    internal static unsafe qn* AllocGripDataHandle(qn* @h, Galmeria.CadInterop.CustomGrip.ICustomGripData t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qn*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, dn.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, m.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.CustomOsnapMode.CustomOsnapInfoInternal GetOsnapInfo(qo* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.CustomOsnapMode.CustomOsnapInfoInternal)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe qo* SetOsnapInfo(qo* @h, Galmeria.CadInterop.CustomOsnapMode.CustomOsnapInfoInternal t) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (qo*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeOsnapInfoHandle(qo* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    /// <summary>
    /// Osnap info follows the two-step pattern: allocate with a null target, then fill it with
    /// SetOsnapInfo.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe qo* AllocOsnapInfoHandle(qo* @h) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (qo*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, dv.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ci.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, e.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Copies from a raw wide string. SysAllocString makes a new BSTR, so the caller keeps
    /// ownership of str.
    /// </summary>
    internal static unsafe BstrRaii* BstrRaiiConstruct(BstrRaii* @h, char* str) { 
        *(long*)@h = (long)SysAllocString(str);
        return (BstrRaii*)@h;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.CustomOsnapMode.CustomOsnapModeInternal GetOsnapMode(qp* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.CustomOsnapMode.CustomOsnapModeInternal)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe qp* SetOsnapMode(qp* @h, Galmeria.CadInterop.CustomOsnapMode.CustomOsnapModeInternal t) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (qp*)@h;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeOsnapModeHandle(qp* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe qp* AllocOsnapModeHandle(qp* @h) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (qp*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, bw.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, am.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe IObjectMapping GetObjectMapping(ObjectMappingHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (IObjectMapping)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.DatabaseReactors.DatabaseReactorInternal GetDatabaseReactor(DatabaseReactorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.DatabaseReactors.DatabaseReactorInternal)handle.Target;
    }

    internal static unsafe void* @new(ulong size, void* _Where, eh.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cl.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, af.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bg.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ej.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cy.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, an.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, co.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bv.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, du.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cw.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ch.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ab.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, w.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe int* IntVectorAt(std.IntVector* @h, ulong _Pos) { return (int*)((long)(_Pos * 4) + *(long*)@h); }

    /// <summary>
    /// Teardown of the int vector is done by drp; push-back for ints is done by eky further below.
    /// </summary>
    internal static unsafe void IntVectorDestroy(std.IntVector* @h) { drp((std.IntVector*)@h); }
    internal static unsafe std.IntAllocator* IntVectorAllocator(std.IntVector* @h) { return (std.IntAllocator*)@h; }

    internal static unsafe void IntVectorOrphanRange(std.IntVector* vector, int* _First, int* _Last) { }

    internal static unsafe std.IntAllocator* IntVectorAllocatorFromPair(std.IntVectorPair* @h) { return (std.IntAllocator*)@h; }

    internal static unsafe void DestroyIntRange(int* _First, int* _Last, std.IntAllocator* allocator) { }
    internal static unsafe std.IntAllocator* IntAllocatorSelf(std.IntAllocator* @h) { return (std.IntAllocator*)@h; }

    internal static unsafe void* @new(ulong size, void* _Where, k.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, au.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, aj.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dz.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dx.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, di.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cm.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, aq.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bn.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, av.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dk.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Object lifetime notifications are accepted and ignored. Each body is empty, so none of these
    /// callbacks reaches managed code.
    /// </summary>
    internal static unsafe void ObjectReactorObjectAppended(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, Native.ICadDbObject* @object) { }

    internal static unsafe void ObjectReactorObjectUnappended(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, Native.ICadDbObject* @object) { }

    internal static unsafe void ObjectReactorObjectReappended(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, Native.ICadDbObject* @object) { }

    internal static unsafe void ObjectReactorObjectModified(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, Native.ICadDbObject* @object) { }

    internal static unsafe void ObjectReactorObjectErased(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, Native.ICadDbObject* @object, [MarshalAs(UnmanagedType.U1)] bool erased) { }

    internal static unsafe void ObjectReactorNameWillChange(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, char* name) { }

    internal static unsafe void ObjectReactorNameChanged(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, char* name) { }

    internal static unsafe void ObjectReactorApplicationObjectsChanged(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database, char* appName, Native.ObjectId* objects, int objectsCount) { }

    internal static unsafe void ObjectReactorDatabaseToBeDestroyed(DbObjectLifetimeReactor* @h, Native.ICadDatabase* database) { }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal GetObjectReactorConst(ObjectReactorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal)handle.Target;
    }

    internal static unsafe void* @new(ulong size, void* _Where, ac.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, da.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, el.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ed.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cd.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dl.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, en.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cg.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, o.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cc.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, i.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dp.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dw.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, aa.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ae.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ct.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ec.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cv.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, at.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bk.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe ICadDocumentCachingFactory GetDocumentCachingFactory(qw* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (ICadDocumentCachingFactory)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDocumentCachingFactoryHandle(qw* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }

    /// <summary>
    /// Stores t at allocation. FreeDocumentCachingFactoryHandle releases the handle and zeroes the
    /// slot.
    /// </summary>
    internal static unsafe qw* AllocDocumentCachingFactoryHandle(qw* @h, ICadDocumentCachingFactory t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qw*)@h;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.ApplicationReactors.DocManagerReactorInternal GetDocManagerReactor(DocManagerReactorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.ApplicationReactors.DocManagerReactorInternal)handle.Target;
    }

    internal static unsafe void* @new(ulong size, void* _Where, br.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cr.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dh.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dj.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dm.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bi.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cf.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe ICadDatabaseCachingFactory GetDatabaseCachingFactoryConst(DatabaseCachingFactoryHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (ICadDatabaseCachingFactory)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.ApplicationReactors.EditorReactorInternal GetEditorReactor(EditorReactorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.ApplicationReactors.EditorReactorInternal)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Galmeria.Common.Logging.ILogger GetLogger(qz* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.Common.Logging.ILogger)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeLoggerHandle(qz* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }

    /// <summary>
    /// Logger handles are also allocated with their target. FreeLoggerHandle frees the handle and
    /// zeroes the slot, and GetLogger or GetLoggerConst read it in between.
    /// </summary>
    internal static unsafe qz* AllocLoggerHandle(qz* @h, Galmeria.Common.Logging.ILogger t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qz*)@h;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.EditorContextMenu.IEditorUIContextMenu GetContextMenu(ra* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.EditorContextMenu.IEditorUIContextMenu)handle.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.EditorContextMenu.IEditorUIContextMenu GetContextMenuConst(ra* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.EditorContextMenu.IEditorUIContextMenu)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeContextMenuHandle(ra* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }

    /// <summary>
    /// The context menu handle is allocated with its target too. It must be freed through
    /// FreeContextMenuHandle.
    /// </summary>
    internal static unsafe ra* AllocContextMenuHandle(ra* @h, Galmeria.CadInterop.EditorContextMenu.IEditorUIContextMenu t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (ra*)@h;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.CadEnvironmentProvider GetEnvironmentProvider(rb* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.CadEnvironmentProvider)handle.Target;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeEnvironmentProviderHandle(rb* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }

    internal static unsafe rb* AllocEnvironmentProviderHandle(rb* @h, Galmeria.CadInterop.CadEnvironmentProvider t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (rb*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, bd.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bq.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bh.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dd.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cu.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bx.__clr_placement_new_t tag) { return _Where; }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeFaceterSettingsHandle(rd* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe void* @new(ulong size, void* _Where, bm.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, al.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Services.IFaceterSettings GetFaceterSettings(rd* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Services.IFaceterSettings)handle.Target;
    }

    internal static unsafe rd* AllocFaceterSettingsHandle(rd* @h, Galmeria.CadInterop.Services.IFaceterSettings t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (rd*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, bo.__clr_placement_new_t tag) { return _Where; }
    /// <summary>
    /// The first slot holds a BSTR, the same one ImportResultGetString returns. It is released with
    /// SysFreeString and zeroed, so a second call does nothing.
    /// </summary>
    internal static unsafe void ImportResultDestroy(Native.ParametricModelingImportResult* @h) { 
        ulong num = (ulong)*(long*)@h;
        if (num != 0)
        {
            SysFreeString((char*)num);
            *(long*)@h = 0L;
        }
    }
    /// <summary>
    /// Hands the stored pointer to dwk and zeroes the slot. An empty slot is skipped, so a repeated
    /// release does nothing.
    /// </summary>
    internal static unsafe void WorkPointPtrRelease(Native.pg* @h) { 
        ulong num = (ulong)*(long*)@h;
        if (num != 0)
        {
            dwk(num);
            *(long*)@h = 0L;
        }
    }
    /// <summary>
    /// Starts empty. GetWorkPoint returns null until a pointer is stored in the slot.
    /// </summary>
    internal static unsafe Native.pg* WorkPointPtrConstruct(Native.pg* @h) { 
        *(long*)@h = 0L;
        return (Native.pg*)@h;
    }
    /// <summary>
    /// Same release pattern as WorkPointPtrRelease. The planar sketch and variable holders below
    /// follow it too, each with a constructor that starts the slot at zero.
    /// </summary>
    internal static unsafe void WorkPlanePtrRelease(Native.pf* @h) { 
        ulong num = (ulong)*(long*)@h;
        if (num != 0)
        {
            dwk(num);
            *(long*)@h = 0L;
        }
    }
    internal static unsafe Native.pf* WorkPlanePtrConstruct(Native.pf* @h) { 
        *(long*)@h = 0L;
        return (Native.pf*)@h;
    }
    internal static unsafe void PlanarSketchPtrRelease(Native.ph* @h) { 
        ulong num = (ulong)*(long*)@h;
        if (num != 0)
        {
            dwk(num);
            *(long*)@h = 0L;
        }
    }
    internal static unsafe Native.ph* PlanarSketchPtrConstruct(Native.ph* @h) { 
        *(long*)@h = 0L;
        return (Native.ph*)@h;
    }
    internal static unsafe void VariablePtrRelease(Native.pe* @h) { 
        ulong num = (ulong)*(long*)@h;
        if (num != 0)
        {
            dwk(num);
            *(long*)@h = 0L;
        }
    }
    internal static unsafe Native.pe* VariablePtrConstruct(Native.pe* @h) { 
        *(long*)@h = 0L;
        return (Native.pe*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, eb.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ax.__clr_placement_new_t tag) { return _Where; }
    /// <summary>
    /// The handle arrives as a raw long. Only the guard and Free act on it; the caller's copy is
    /// not cleared, so it must not be used again afterwards.
    /// </summary>
    internal static void FreeHandle(long handlePtrT)
    {
        var Ptr2 = (IntPtr)handlePtrT;
        // A zero value is rejected through the guard, with the parameter name handlePtr, before
        // GCHandle.FromIntPtr is reached.
        Guard.ThrowIf.Variable.IsIntPtrZero(Ptr2, "handlePtr");
        var handle = GCHandle.FromIntPtr(Ptr2);

        handle.Free();
    }

    /// <summary>
    /// Disposes the target, if any, and then frees the handle. A null target skips Dispose but the
    /// handle is still freed.
    /// </summary>
    internal static void DisposeAndFreeHandle(long handlePtrT)
    {
        var Ptr2 = (IntPtr)handlePtrT;
        Guard.ThrowIf.Variable.IsIntPtrZero(Ptr2, "handlePtr");
        var handle = GCHandle.FromIntPtr(Ptr2);

        // A non-null target that does not implement IDisposable makes this cast throw, and then
        // the Free below never runs.
        var target = (IDisposable)handle.Target;
        target?.Dispose();

        handle.Free();
    }
    internal static unsafe void* @new(ulong size, void* _Where, ek.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ba.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, db.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.CustomOsnapMode.GlyphInternal GetGlyph(re* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.CustomOsnapMode.GlyphInternal)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe re* SetGlyph(re* @h, Galmeria.CadInterop.CustomOsnapMode.GlyphInternal t) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (re*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeGlyphHandle(re* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe re* AllocGlyphHandle(re* @h) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (re*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, bz.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ap.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, f.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ee.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dy.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bp.__clr_placement_new_t tag) { return _Where; }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeLevelMonitorHandle(rf* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe void* @new(ulong size, void* _Where, dr.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.InputContextReactors.InputContextReactorInternal GetInputContextReactor(InputContextReactorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.InputContextReactors.InputContextReactorInternal)handle.Target;
    }

    /// <summary>
    /// Reinterprets the 64-bit pattern as a double without numeric conversion. The result is a NaN,
    /// which never equals itself, so test it with double.IsNaN rather than ==.
    /// </summary>
    internal static double QuietNaN() { return BitConverter.Int64BitsToDouble(9221120237041090560L); }
    internal static unsafe void* @new(ulong size, void* _Where, r.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cz.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ay.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ao.__clr_placement_new_t tag) { return _Where; }
    /// <summary>
    /// The first 8 bytes of the parameter block are read as the viewport-draw pointer, with no
    /// reference counting.
    /// </summary>
    internal static unsafe Native.IGiViewportDraw* GetViewportDraw(Native.InputPointMonitorParameters* @h) { return (Native.IGiViewportDraw*)*(long*)@h; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.InputPointMonitoring.InputPointMonitorInternal GetInputPointMonitor(InputPointMonitorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.InputPointMonitoring.InputPointMonitorInternal)handle.Target;
    }

    internal static unsafe void* @new(ulong size, void* _Where, q.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dq.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, dt.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, g.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, cj.__clr_placement_new_t tag) { return _Where; }

    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Logging.ILoggerLevelMonitor GetLevelMonitor(rf* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Logging.ILoggerLevelMonitor)handle.Target;
    }

    /// <summary>
    /// Level monitor handles are allocated with their target and released by
    /// FreeLevelMonitorHandle.
    /// </summary>
    internal static unsafe rf* AllocLevelMonitorHandle(rf* @h, Galmeria.CadInterop.Logging.ILoggerLevelMonitor t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (rf*)@h;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.Common.Logging.ILogger GetLoggerConst(qz* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.Common.Logging.ILogger)handle.Target;
    }
    internal static unsafe void* @new(ulong size, void* _Where, l.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ai.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, ds.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, bs.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.ApplicationReactors.QuitReactorInternal GetQuitReactor(QuitReactorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.ApplicationReactors.QuitReactorInternal)handle.Target;
    }

    internal static unsafe void* @new(ulong size, void* _Where, be.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Appending is done by eam; this wrapper only passes the vector and value through.
    /// </summary>
    internal static unsafe void ObjectIdVectorPushBack(std.ObjectIdVector* @h, Native.ObjectId* _Val) { eam((std.ObjectIdVector*)@h, _Val); }
    internal static unsafe std.SubentPathAllocator* SubentPathVectorAllocator(std.SubentPathVector* @h) { return (std.SubentPathAllocator*)@h; }

    internal static unsafe void SubentPathVectorOrphanRange(std.SubentPathVector* vector, Native.FullSubentPath* first, Native.FullSubentPath* last) { }

    /// <summary>
    /// Largest count whose byte size still fits in a ulong. 576460752303423487 is ulong.MaxValue /
    /// 32 rounded down, and FullSubentPath elements are 32 bytes, as SubentPathVectorAt's stride
    /// shows.
    /// </summary>
    internal static unsafe ulong SubentPathVectorMaxSize(std.SubentPathVector* vector) { return 576460752303423487uL; }

    internal static unsafe void ObjectIdVectorOrphanRangeAfter(std.ObjectIdVector* vector, Native.ObjectId* first, Native.ObjectId* last) { }

    /// <summary>
    /// Same bound for 8-byte ids: 2305843009213693951 is ulong.MaxValue / 8 rounded down.
    /// </summary>
    internal static unsafe ulong ObjectIdVectorMaxSize(std.ObjectIdVector* vector) { return 2305843009213693951uL; }
    internal static unsafe std.SubentPathAllocator* SubentPathAllocatorFromPair(std.SubentPathVectorPair* @h) { return (std.SubentPathAllocator*)@h; }
    internal static unsafe std.SubentPathAllocator* SubentPathVectorAllocatorAlt(std.SubentPathVector* @h) { return (std.SubentPathAllocator*)@h; }

    /// <summary>
    /// The vector pointer doubles as the allocator argument, just as the Allocator accessors return
    /// h unchanged. The moving itself is done by eby.
    /// </summary>
    internal static unsafe void SubentPathVectorMoveRange(std.SubentPathVector* @h, Native.FullSubentPath* _First, Native.FullSubentPath* _Last, Native.FullSubentPath* _Dest) { eby(_First, _Last, _Dest, (std.SubentPathAllocator*)@h); }

    internal static unsafe ulong SubentPathAllocatorMaxSize(std.SubentPathAllocator* allocator) { return 576460752303423487uL; }

    internal static unsafe Native.FullSubentPath* SubentPathAllocate(std.SubentPathAllocator* allocator, ulong _Count)
    {
        // Counts above the limit go to ddf before any multiplication. At the limit,
        // 576460752303423487 * 32 is 18446744073709551584, just below ulong.MaxValue.
        if (_Count > 576460752303423487uL)
        {
            ddf();
        }

        // Examples: 10 paths are 320 bytes, taken from @new. 128 paths are exactly 4096 bytes and
        // go to dik. 0 paths return null.
        var num = _Count * 32uL;
        void* result;
        if (num >= 4096uL)
        {
            result = dik(num);
        }
        else if (num != 0uL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }

        return (Native.FullSubentPath*)result;
    }
    internal static unsafe std.ObjectIdAllocator* ObjectIdVectorAllocatorAlt(std.ObjectIdVector* @h) { return (std.ObjectIdAllocator*)@h; }

    internal static unsafe void ObjectIdVectorMoveRange(std.ObjectIdVector* @h, Native.ObjectId* _First, Native.ObjectId* _Last, Native.ObjectId* _Dest) { eca(_First, _Last, _Dest, (std.ObjectIdAllocator*)@h); }

    internal static unsafe ulong ObjectIdAllocatorMaxSize(std.ObjectIdAllocator* allocator) { return 2305843009213693951uL; }

    /// <summary>
    /// Same plan as SubentPathAllocate, with 8 bytes per id and a limit of ulong.MaxValue / 8.
    /// </summary>
    internal static unsafe Native.ObjectId* ObjectIdAllocate(std.ObjectIdAllocator* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951uL)
        {
            ddf();
        }

        // Examples: 511 ids are 4088 bytes and use @new, while 512 ids are 4096 bytes and use dik.
        var num = _Count * 8uL;
        void* result;
        if (num >= 4096uL)
        {
            result = dik(num);
        }
        else if (num != 0uL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }

        return (Native.ObjectId*)result;
    }
    internal static unsafe std.SubentPathAllocator* SubentPathAllocatorFromPairAlt(std.SubentPathVectorPair* @h) { return (std.SubentPathAllocator*)@h; }

    internal static unsafe void SubentPathVectorMoveRangeTagged(std.SubentPathVector* @h, Native.FullSubentPath* _First, Native.FullSubentPath* _Last, Native.FullSubentPath* _Dest, std.im tag) { eby(_First, _Last, _Dest, (std.SubentPathAllocator*)@h); }
    internal static unsafe std.ObjectIdAllocator* ObjectIdVectorAllocatorFromPairAlt(std.ObjectIdVectorPair* @h) { return (std.ObjectIdAllocator*)@h; }

    internal static unsafe void ObjectIdVectorMoveRangeTagged(std.ObjectIdVector* @h, Native.ObjectId* _First, Native.ObjectId* _Last, Native.ObjectId* _Dest, std.im tag) { eca(_First, _Last, _Dest, (std.ObjectIdAllocator*)@h); }
    internal static unsafe Native.GsMarker* ForwardGsMarker(Native.GsMarker* _Arg) { return _Arg; }
    internal static unsafe Native.FullSubentPath* ForwardSubentPath(Native.FullSubentPath* _Arg) { return _Arg; }
    internal static unsafe Native.FullSubentPath* UnfancySubentPath(Native.FullSubentPath* _Ptr) { return _Ptr; }
    internal static unsafe Native.ObjectId* ForwardObjectId(Native.ObjectId* _Arg) { return _Arg; }
    internal static unsafe Native.ObjectId* UnfancyObjectId(Native.ObjectId* _Ptr) { return _Ptr; }

    /// <summary>
    /// Size-only version of SubentPathAllocate with the same guard. For example, 3 paths give 96
    /// bytes.
    /// </summary>
    internal static ulong SubentPathBytes(ulong _Count)
    {
        if (_Count > 576460752303423487uL)
        {
            ddf();
        }

        return _Count * 32uL;
    }

    /// <summary>
    /// Size-only version for ids with the same guard. For example, 3 ids give 24 bytes.
    /// </summary>
    internal static ulong ObjectIdBytes(ulong _Count)
    {
        if (_Count > 2305843009213693951uL)
        {
            ddf();
        }

        return _Count * 8uL;
    }

    internal static unsafe Native.FullSubentPath* UnwrapSubentPathIterator(Native.FullSubentPath** _It) { return (Native.FullSubentPath*)(*(long*)_It); }

    internal static unsafe Native.ObjectId* GetObjectIdIteratorValue(Native.ObjectId** _It) { return (Native.ObjectId*)(*(long*)_It); }

    internal static unsafe void ReallocGuardDestroy(std.rn* guard) { }

    internal static unsafe Native.FullSubentPath* SubentPathVectorUninitializedMove(std.SubentPathVector* @h, Native.FullSubentPath* _First, Native.FullSubentPath* _Last, Native.FullSubentPath* _Dest) { return eby(_First, _Last, _Dest, (std.SubentPathAllocator*)@h); }

    internal static unsafe Native.ObjectId* ObjectIdVectorUninitializedMove(std.ObjectIdVector* @h, Native.ObjectId* _First, Native.ObjectId* _Last, Native.ObjectId* _Dest) { return eca(_First, _Last, _Dest, (std.ObjectIdAllocator*)@h); }
    internal static unsafe void* VoidifySubentPath(Native.FullSubentPath* _It) { return _It; }
    internal static unsafe void* VoidifyObjectId(Native.ObjectId* _It) { return _It; }

    /// <summary>
    /// Per-element destructor. It frees the buffer held in the element's first slot and zeroes it,
    /// but not the 32-byte element storage itself.
    /// </summary>
    internal static unsafe void SubentPathAllocatorDestroy(std.SubentPathAllocator* allocator, Native.FullSubentPath* _Ptr)
    {
        var num = (ulong)*(long*)_Ptr;
        if (num != 0uL)
        {
            FreeNative((void*)num);
            *(long*)_Ptr = 0L;
        }
    }

    internal static unsafe Native.FullSubentPath* ForwardSubentPathMove(Native.FullSubentPath* _Arg) { return _Arg; }
    internal static unsafe Native.ObjectId* ForwardObjectIdMove(Native.ObjectId* _Arg) { return _Arg; }

    /// <summary>
    /// Same body as FullSubentPathDestroy, followed by an optional sized delete. The 32 bytes match
    /// the stride used by SubentPathVectorAt and SubentPathAllocate.
    /// </summary>
    internal static unsafe void* FullSubentPathDelete(Native.FullSubentPath* @h, uint flags)
    {
        var num = (ulong)*(long*)@h;
        if (num != 0uL)
        {
            FreeNative((void*)num);
            *(long*)@h = 0L;
        }

        // Bit 0 of flags selects whether the element's own block is freed as well as its buffer.
        if ((flags & 1) != 0)
            delete(@h, 32);
        return @h;
    }
    internal static unsafe Native.FullSubentPath* ForwardSubentPathArg(Native.FullSubentPath* _Arg) { return _Arg; }
    internal static unsafe Native.ObjectId* ForwardObjectIdArg(Native.ObjectId* _Arg) { return _Arg; }
    internal static unsafe void* @new(ulong size, void* _Where, ce.__clr_placement_new_t tag) { return _Where; }

    internal static unsafe void SubentPathVectorDestroy(std.SubentPathVector* @h) { edm((std.SubentPathVector*)@h); }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeSelectionSetReactorHandle(rq* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe std.SubentPathAllocator* SubentPathAllocatorSelf(std.SubentPathAllocator* @h) { return (std.SubentPathAllocator*)@h; }
    internal static unsafe void* @new(ulong size, void* _Where, bb.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, c.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.SelectionSetReactor.SelectionSetReactorInternal GetSelectionSetReactor(rq* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.SelectionSetReactor.SelectionSetReactorInternal)handle.Target;
    }

    /// <summary>
    /// Selection set reactor handles are allocated with their target and released by
    /// FreeSelectionSetReactorHandle.
    /// </summary>
    internal static unsafe rq* AllocSelectionSetReactorHandle(rq* @h, Galmeria.CadInterop.Reactors.SelectionSetReactor.SelectionSetReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (rq*)@h;
    }
    internal static unsafe void* @new(ulong size, void* _Where, j.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Converts a Win32 error code to an HRESULT in the standard HRESULT_FROM_WIN32 way.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint num;
        // Any value that is zero or negative as an int passes through: 0 stays 0, and a code that
        // already has the top bit set is left as it is.
        if ((int)x <= 0)
        {
            num = x;
        }
        else
        {
            // A positive code keeps its low 16 bits and is ORed with 0x80070000. For example, 5
            // becomes 0x80070005, which is -2147024891 as an int, and 0x12345 keeps only 0x2345.
            num = ((x & 65535) | 2147942400U);
        }

        return (int)num;
    }

    /// <summary>
    /// Multiplies in 64 bits so the check itself cannot overflow. For example, 65536 * 65535 =
    /// 4294901760 fits, but 70000 * 70000 = 4900000000 does not.
    /// </summary>
    internal static unsafe int MultiplyUInt32(uint* piResult, uint iLeft, uint iRight)
    {
        var num = (ulong)iLeft * (ulong)iRight;
        // On overflow it returns the negative code -2147024362 and leaves *piResult untouched.
        // Because the code is negative, the hr < 0 test in CheckComError treats it as a failure.
        if (num > 4294967295uL)
        {
            return -2147024362;
        }

        *(int*)piResult = (int)num;
        return 0;
    }

    /// <summary>
    /// Raises the given code and flags with no extra arguments.
    /// </summary>
    internal static unsafe void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags) { RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null); }

    /// <summary>
    /// One specific HRESULT goes first to AfxThrowMemoryException. Every other value goes straight
    /// to AfxThrowOleException.
    /// </summary>
    internal static void ThrowOleException(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }

        AfxThrowOleException(hr);
    }

    internal static unsafe void CriticalSectionConstruct(ATL.CComCriticalSection* section) { }

    /// <summary>
    /// Returns 0 on success. On failure GetLastError is converted with the same rule as
    /// HRESULT_FROM_WIN32, written inline: error 8 becomes 0x80070008, and an error of 0 still
    /// gives 0.
    /// </summary>
    internal static unsafe int CriticalSectionInit(ATL.CComCriticalSection* @h)
    {
        var result = 0;
        // InitializeCriticalSectionEx is called with a spin count and flags of 0, and its zero
        // result marks failure.
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)@h, 0, 0) == 0)
        {
            var val = GetLastError();
            uint num;
            if ((int)val <= 0)
            {
                num = val;
            }
            else
            {
                num = ((val & 65535) | 2147942400U);
            }

            result = (int)num;
        }

        return result;
    }

    /// <summary>
    /// Deletion reports no failure, so this always returns 0. The section must have been set up by
    /// CriticalSectionInit first.
    /// </summary>
    internal static unsafe int CriticalSectionTerm(ATL.CComCriticalSection* @h)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)@h);
        return 0;
    }

    /// <summary>
    /// A null BSTR gives null rather than an empty string. Otherwise the result is a new BSTR that
    /// the caller owns and frees with SysFreeString.
    /// </summary>
    internal static unsafe char* BstrCopy(ATL.CComBSTR* @h)
    {
        var num = (ulong)*(long*)@h;
        if ((byte)((num == 0uL) ? 1 : 0) != 0)
        {
            return null;
        }

        if (num != 0uL)
        {
            // The copy is sized by SysStringByteLen, so it has the same byte count as the source,
            // embedded zero characters included.
            return SysAllocStringByteLen((sbyte*)(*(long*)@h), SysStringByteLen((char*)num));
        }

        return SysAllocStringByteLen(null, 0u);
    }

    /// <summary>
    /// Checks only for a null pointer. A non-null empty BSTR counts as not null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BstrIsNull(ATL.CComBSTR* @h) { return (byte)((*(long*)@h == 0L) ? 1 : 0) != 0; }

    /// <summary>
    /// Returns VariantCopy's HRESULT without checking it; unlike VariantCopyConstruct, failures are
    /// left to the caller.
    /// </summary>
    internal static unsafe int VariantCopyFrom(ATL.CComVariant* @h, tagVARIANT* pSrc) { return VariantCopy((tagVARIANT*)@h, pSrc); }

    /// <summary>
    /// Stores the manager pointer in the first slot, with no copy and no reference counting.
    /// </summary>
    internal static unsafe void NilStringDataSetManager(ATL.CNilStringData* @h, ATL.IAtlStringMgr* pMgr) { *(long*)@h = (long)pMgr; }

    /// <summary>
    /// The span is a single 8-byte value, so assignment copies just that.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CFileTimeSpan* FileTimeSpanAssign(ATL.CFileTimeSpan* @h, ATL.CFileTimeSpan* span) { 
        *(long*)@h = *(long*)span;
        return (ATL.CFileTimeSpan*)@h;
    }
    internal static int _AfxInitManaged() { return 0; }

    /// <summary>
    /// Dump context assignment copies nothing and returns h.
    /// </summary>
    [SpecialName]
    internal static unsafe CDumpContext* DumpContextAssign(CDumpContext* @h, CDumpContext* dcSrc) { return (CDumpContext*)@h; }

    /// <summary>
    /// n is the destination and h the source. The source's value moves into n and the source is
    /// zeroed, so only n owns the handle afterwards. Whatever n held before is overwritten without
    /// being closed.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CHandle* HandleMoveAssign(ATL.CHandle* n, ATL.CHandle* @h) { 
        var result = *(long*)@h;
        *(long*)@h = 0L;
        *(long*)n = result;
        return (ATL.CHandle*)n;
    }

    /// <summary>
    /// Stores the raw handle in n, replacing its previous value without closing it.
    /// </summary>
    internal static unsafe void HandleAttach(ATL.CHandle* n, void* @h) { *(long*)n = (long)@h; }

    /// <summary>
    /// Returns the stored value and clears the slot, so ownership passes to the caller.
    /// </summary>
    internal static unsafe void* HandleDetach(ATL.CHandle* @h)
    {
        var result = *(long*)@h;
        *(long*)@h = 0L;
        return (void*)result;
    }
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseManagedClassFactoriesConstruct(ATL.CAtlReleaseManagedClassFactories* @h) { return (ATL.CAtlReleaseManagedClassFactories*)@h; }

    /// <summary>
    /// Registers egv with _atexit_m, so it runs at module exit.
    /// </summary>
    internal static unsafe void RegisterStringManagerCleanup()
    {
        _atexit_m((delegate*<void>)(&egv));
    }
    internal static unsafe ATL.IAtlStringMgr* GetStringManager(ATL.CAtlStringMgr* @h) { return (ATL.IAtlStringMgr*)@h; }
    /// <summary>
    /// Constructing the initializer only runs ehd. InitializeStringManager makes the same call
    /// without an object.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* StringMgrStaticInitializerConstruct(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* @h)
    {
        ehd();
        return (ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer*)@h;
    }
    internal static unsafe void* StringMgrStaticInitializerVoidify(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* @h) { return @h; }
    internal static unsafe void InitializeStringManager()
    {
        ehd();
    }

    /// <summary>
    /// Only negative codes raise an error. 0 and positive success codes such as 1 pass silently.
    /// </summary>
    internal static void CheckComError(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }
    /// <summary>
    /// Copy form. The destination is first set to an empty VARIANT and then filled with a copy of
    /// varSrc.
    /// </summary>
    [SpecialName]
    internal static unsafe _variant_t* VariantCopyConstruct(_variant_t* @h, _variant_t* varSrc)
    {
        // VariantInit comes first so that VariantCopy sees an empty destination rather than
        // leftover bytes.
        VariantInit((tagVARIANT*)@h);
        var num = VariantCopy((tagVARIANT*)@h, (tagVARIANT*)varSrc);
        if (num < 0)
        {
            _com_issue_error(num);
        }

        return (_variant_t*)@h;
    }

    /// <summary>
    /// The check subtracts before adding, so it cannot wrap. For example, ulong.MaxValue - 1 plus 2
    /// fails because 1 &lt; 2, and *ptResult is not written.
    /// </summary>
    internal static unsafe int AddUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (18446744073709551615uL - tLeft < tRight)
        {
            return -2147024362;
        }

        *(long*)ptResult = (long)(tLeft + tRight);
        return 0;
    }
    /// <summary>
    /// Trace categories keep no state. The name is ignored and h is returned unchanged, and the
    /// same holds for every overload below.
    /// </summary>
    internal static unsafe ATL.va* TraceCategoryConstruct(ATL.va* @h, char* categoryName) { return (ATL.va*)@h; }
    internal static unsafe ATL.vd* TraceCategoryConstruct(ATL.vd* @h, char* categoryName) { return (ATL.vd*)@h; }
    internal static unsafe ATL.vf* TraceCategoryConstruct(ATL.vf* @h, char* categoryName) { return (ATL.vf*)@h; }
    internal static unsafe ATL.vh* TraceCategoryConstruct(ATL.vh* @h, char* categoryName) { return (ATL.vh*)@h; }
    internal static unsafe ATL.vj* TraceCategoryConstruct(ATL.vj* @h, char* categoryName) { return (ATL.vj*)@h; }
    internal static unsafe ATL.vl* TraceCategoryConstruct(ATL.vl* @h, char* categoryName) { return (ATL.vl*)@h; }
    internal static unsafe ATL.vn* TraceCategoryConstruct(ATL.vn* @h, char* categoryName) { return (ATL.vn*)@h; }
    internal static unsafe ATL.vp* TraceCategoryConstruct(ATL.vp* @h, char* categoryName) { return (ATL.vp*)@h; }
    internal static unsafe ATL.vr* TraceCategoryConstruct(ATL.vr* @h, char* categoryName) { return (ATL.vr*)@h; }
    internal static unsafe ATL.vt* TraceCategoryConstruct(ATL.vt* @h, char* categoryName) { return (ATL.vt*)@h; }
    internal static unsafe ATL.vv* TraceCategoryConstruct(ATL.vv* @h, char* categoryName) { return (ATL.vv*)@h; }
    internal static unsafe ATL.vx* TraceCategoryConstruct(ATL.vx* @h, char* categoryName) { return (ATL.vx*)@h; }
    internal static unsafe ATL.vz* TraceCategoryConstruct(ATL.vz* @h, char* categoryName) { return (ATL.vz*)@h; }
    internal static unsafe ATL.wb* TraceCategoryConstruct(ATL.wb* @h, char* categoryName) { return (ATL.wb*)@h; }
    internal static unsafe ATL.wd* TraceCategoryConstruct(ATL.wd* @h, char* categoryName) { return (ATL.wd*)@h; }
    internal static unsafe ATL.wf* TraceCategoryConstruct(ATL.wf* @h, char* categoryName) { return (ATL.wf*)@h; }
    internal static unsafe ATL.wh* TraceCategoryConstruct(ATL.wh* @h, char* categoryName) { return (ATL.wh*)@h; }
    internal static unsafe ATL.wj* TraceCategoryConstruct(ATL.wj* @h, char* categoryName) { return (ATL.wj*)@h; }
    internal static unsafe ATL.wl* TraceCategoryConstruct(ATL.wl* @h, char* categoryName) { return (ATL.wl*)@h; }
    internal static unsafe ATL.wn* TraceCategoryConstruct(ATL.wn* @h, char* categoryName) { return (ATL.wn*)@h; }
    internal static unsafe ATL.wp* TraceCategoryConstruct(ATL.wp* @h, char* categoryName) { return (ATL.wp*)@h; }
    internal static unsafe ATL.wr* TraceCategoryConstruct(ATL.wr* @h, char* categoryName) { return (ATL.wr*)@h; }
    internal static unsafe ATL.wt* TraceCategoryConstruct(ATL.wt* @h, char* categoryName) { return (ATL.wt*)@h; }

    /// <summary>
    /// Same failure code as the other checked helpers. *ptResult is written only on success.
    /// </summary>
    internal static unsafe int MultiplyUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        // A zero left operand returns 0 at once, which also avoids dividing by zero in the check
        // below.
        if (tLeft == 0uL)
        {
            *(long*)ptResult = 0L;
            return 0;
        }

        // Division-based check. For example, with 2^32 * 2^32, ulong.MaxValue / 2^32 is 2^32 - 1,
        // which is less than 2^32, so the call fails.
        if (18446744073709551615uL / tLeft < tRight)
        {
            return -2147024362;
        }

        *(long*)ptResult = (long)(tLeft * tRight);
        return 0;
    }
    /// <summary>
    /// For example, 2000000000 + 200000000 fails because int.MaxValue - 2000000000 = 147483647 is
    /// less than 200000000.
    /// </summary>
    internal static unsafe int AddInt32(int* ptResult, int tLeft, int tRight)
    {
        if (int.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }

        *(int*)ptResult = tLeft + tRight;
        return 0;
    }
    internal static unsafe void ReleaseStringData(ATL.un* @h) { eic((ATL.un*)@h); }

    /// <summary>
    /// Rounds n up to a multiple of nAlign, which must be a power of two for the mask to work. For
    /// example, 13 with 8 gives 20 &amp; ~7 = 16, and 16 with 8 stays 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign) { return n + (int)nAlign - 1 & ~((int)nAlign - 1); }
    internal static unsafe int AddUInt32(uint* ptResult, uint tLeft, uint tRight)
    {
        // The comparison is made in ulong, so it cannot wrap. For example, 4000000000 + 300000000
        // fails because 294967295 < 300000000.
        if (4294967295uL - tLeft < tRight)
        {
            return -2147024362;
        }

        *(int*)ptResult = (int)(tLeft + tRight);
        return 0;
    }
    /// <summary>
    /// Wraps a raw native id. ObjectIdGetHandle gives back the same value.
    /// </summary>
    internal static unsafe Native.ObjectId* ObjectIdConstruct(Native.ObjectId* @h, void* id) { 
        *(long*)@h = (long)id;
        return (Native.ObjectId*)@h;
    }
    /// <summary>
    /// These accessors each read the first 8 bytes of a native value as a pointer.
    /// TransparencyGetAlpha instead reads only the first byte.
    /// </summary>
    internal static unsafe void* ObjectIdGetHandle(Native.ObjectId* @h) { return (void*)*(long*)@h; }
    internal static unsafe void* DescriptorGetHandle(Native.CadObjectDescriptor* @h) { return (void*)*(long*)@h; }
    internal static unsafe byte TransparencyGetAlpha(Native.Transparency* @h) { return *(byte*)@h; }
    internal static unsafe void* GsMarkerGetValue(Native.GsMarker* @h) { return (void*)*(long*)@h; }
    internal static unsafe char* ImportResultGetString(Native.ParametricModelingImportResult* @h) { return (char*)*(long*)@h; }
    internal static unsafe Native.IPlanarSketch* GetPlanarSketch(Native.ph* @h) { return (Native.IPlanarSketch*)*(long*)@h; }
    internal static unsafe Native.IWorkPoint* GetWorkPoint(Native.pg* @h) { return (Native.IWorkPoint*)*(long*)@h; }
    internal static unsafe Native.IWorkPlane* GetWorkPlane(Native.pf* @h) { return (Native.IWorkPlane*)*(long*)@h; }
    internal static unsafe Native.IVariable* GetVariable(Native.pe* @h) { return (Native.IVariable*)*(long*)@h; }
    /// <summary>
    /// FullSubentPath elements are 32 bytes, so position 2 lies at base + 64. There is no bounds
    /// check.
    /// </summary>
    internal static unsafe Native.FullSubentPath* SubentPathVectorAt(std.SubentPathVector* @h, ulong _Pos) { return (Native.FullSubentPath*)((long)(_Pos * 32) + *(long*)@h); }

    internal static unsafe void IntVectorPushBack(std.IntVector* @h, int* _Val) { eky((std.IntVector*)@h, _Val); }

    internal static unsafe void Point3DVectorPushBack(std.Point3DVector* @h, Native.Point3D* _Val) { elc((std.Point3DVector*)@h, _Val); }
    internal static unsafe Native.ObjectId* ObjectIdVectorData(std.ObjectIdVector* @h) { return (Native.ObjectId*)*(long*)@h; }

    internal static unsafe void ObjectIdVectorEmplaceBack(std.ObjectIdVector* @h, Native.ObjectId* _Val) { elg((std.ObjectIdVector*)@h, _Val); }

    internal static unsafe void IntVectorOrphanRangeAfter(std.IntVector* vector, int* first, int* last) { }

    /// <summary>
    /// Largest int count whose byte size fits in a ulong: ulong.MaxValue / 4 rounded down.
    /// </summary>
    internal static unsafe ulong IntVectorMaxSize(std.IntVector* vector) { return 4611686018427387903uL; }

    internal static unsafe void Point3DVectorOrphanRangeAfter(std.Point3DVector* vector, Native.Point3D* first, Native.Point3D* last) { }

    /// <summary>
    /// Same bound for 24-byte points: ulong.MaxValue / 24 rounded down.
    /// </summary>
    internal static unsafe ulong Point3DVectorMaxSize(std.Point3DVector* vector) { return 768614336404564650uL; }
    internal static unsafe std.IntAllocator* IntVectorAllocatorAlt(std.IntVector* @h) { return (std.IntAllocator*)@h; }

    internal static unsafe void IntVectorMoveRange(std.IntVector* @h, int* _First, int* _Last, int* _Dest) { emo(_First, _Last, _Dest, (std.IntAllocator*)@h); }

    internal static unsafe ulong IntAllocatorMaxSize(std.IntAllocator* allocator) { return 4611686018427387903uL; }

    internal static unsafe int* IntAllocate(std.IntAllocator* allocator, ulong _Count)
    {
        if (_Count > 4611686018427387903uL)
        {
            ddf();
        }

        var num = _Count * 4uL;
        void* result;
        if (num >= 4096uL)
        {
            result = dik(num);
        }
        else if (num != 0uL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }

        return (int*)result;
    }
    internal static unsafe std.Point3DAllocator* Point3DVectorAllocatorAlt(std.Point3DVector* @h) { return (std.Point3DAllocator*)@h; }

    internal static unsafe void Point3DVectorMoveRange(std.Point3DVector* @h, Native.Point3D* _First, Native.Point3D* _Last, Native.Point3D* _Dest) { emq(_First, _Last, _Dest, (std.Point3DAllocator*)@h); }

    internal static unsafe ulong Point3DAllocatorMaxSize(std.Point3DAllocator* allocator) { return 768614336404564650uL; }

    internal static unsafe Native.Point3D* Point3DAllocate(std.Point3DAllocator* allocator, ulong _Count)
    {
        if (_Count > 768614336404564650uL)
        {
            ddf();
        }

        var num = _Count * 24uL;
        void* result;
        if (num >= 4096uL)
        {
            result = dik(num);
        }
        else if (num != 0uL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }

        return (Native.Point3D*)result;
    }
    internal static unsafe std.IntAllocator* IntVectorAllocatorFromPairAlt(std.IntVectorPair* @h) { return (std.IntAllocator*)@h; }

    internal static unsafe void IntVectorMoveRangeTagged(std.IntVector* @h, int* _First, int* _Last, int* _Dest, std.im tag) { emo(_First, _Last, _Dest, (std.IntAllocator*)@h); }
    internal static unsafe std.Point3DAllocator* Point3DVectorAllocatorFromPairAlt(std.Point3DVectorPair* @h) { return (std.Point3DAllocator*)@h; }

    internal static unsafe void Point3DVectorMoveRangeTagged(std.Point3DVector* @h, Native.Point3D* _First, Native.Point3D* _Last, Native.Point3D* _Dest, std.im tag) { emq(_First, _Last, _Dest, (std.Point3DAllocator*)@h); }
    internal static unsafe int* ForwardInt(int* _Arg) { return _Arg; }
    internal static unsafe int* UnfancyInt(int* _Ptr) { return _Ptr; }

    /// <summary>
    /// Constructs the int by copying it into _Ptr. The allocator is unused, and the move form below
    /// is identical.
    /// </summary>
    internal static unsafe void ConstructInt(std.IntAllocator* allocator, int* _Ptr, int* @h)
    {
        var pv = *(int*)@h;
        *(int*)_Ptr = pv;
    }
    internal static unsafe Native.Point3D* ForwardPoint3D(Native.Point3D* _Arg) { return _Arg; }
    internal static unsafe Native.Point3D* ForwardPoint3DMove(Native.Point3D* _Arg) { return _Arg; }
    internal static unsafe Native.Point3D* UnfancyPoint3D(Native.Point3D* _Ptr) { return _Ptr; }

    /// <summary>
    /// Size-only version of IntAllocate with the same guard. For example, 5 ints give 20 bytes.
    /// </summary>
    internal static ulong IntBytes(ulong _Count)
    {
        if (_Count > 4611686018427387903uL)
        {
            ddf();
        }

        return _Count * 4uL;
    }

    /// <summary>
    /// Size-only version for points with the same guard. For example, 5 points give 120 bytes.
    /// </summary>
    internal static ulong Point3DBytes(ulong _Count)
    {
        if (_Count > 768614336404564650uL)
        {
            ddf();
        }

        return _Count * 24uL;
    }
    internal static unsafe int* UnwrapIntIterator(int** _It) { return (int*)(*(long*)_It); }

    internal static unsafe Native.Point3D* UnwrapPoint3DIterator(Native.Point3D** _It) { return (Native.Point3D*)(*(long*)_It); }

    internal static unsafe void IntReallocGuardDestroy(std.IntReallocGuard* guard) { }

    internal static unsafe void Point3DReallocGuardDestroy(std.Point3DReallocGuard* guard) { }

    internal static unsafe int* IntVectorUninitializedMove(std.IntVector* @h, int* _First, int* _Last, int* _Dest) { return emo(_First, _Last, _Dest, (std.IntAllocator*)@h); }

    internal static unsafe Native.Point3D* Point3DVectorUninitializedMove(std.Point3DVector* @h, Native.Point3D* _First, Native.Point3D* _Last, Native.Point3D* _Dest) { return emq(_First, _Last, _Dest, (std.Point3DAllocator*)@h); }
    internal static unsafe int* ForwardIntMove(int* _Arg) { return _Arg; }
    internal static unsafe void* VoidifyInt(int* _It) { return _It; }
    internal static unsafe void* VoidifyPoint3D(Native.Point3D* _It) { return _It; }
    internal static unsafe int* GetIntPointerValue(int** _Val) { return (int*)(*(long*)_Val); }
    internal static unsafe int* ForwardIntArg(int* _Arg) { return _Arg; }

    internal static unsafe void ConstructIntMove(std.IntAllocator* allocator, int* _Ptr, int* @h)
    {
        var pv = *(int*)@h;
        *(int*)_Ptr = pv;
    }
    internal static unsafe void* @new(ulong size, void* _Where, bj.__clr_placement_new_t tag) { return _Where; }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.ViewReactor.ViewReactorInternal GetViewReactor(ViewReactorHandle* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.ViewReactor.ViewReactorInternal)handle.Target;
    }
    internal static unsafe void* @new(ulong size, void* _Where, em.__clr_placement_new_t tag) { return _Where; }
    internal static unsafe void* @new(ulong size, void* _Where, aw.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Passes every argument to FormatMessageW unchanged and returns its character count.
    /// </summary>
    internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments) { return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments); }
    internal static unsafe void* @new(ulong size, void* _Where, ei.__clr_placement_new_t tag) { return _Where; }

    /// <summary>
    /// Wraps the original load failure and the later cleanup failure together. CleanupAfterFailure
    /// calls it when its own cleanup throws.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) => throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    internal static void ThrowModuleLoadException(string errorMessage) => throw new b.ModuleLoadException(errorMessage);
    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) => throw new b.ModuleLoadException(errorMessage, innerException);
    /// <summary>
    /// Adds handler to the uninitializer's handler list. RegisterUnloadEvents passes DomainUnload
    /// here.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler) => b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

    /// <summary>
    /// Reason values 0 and 1 give false, and every other value gives true; reason 2, for example,
    /// reports managed code as usable.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code() => __scrt_native_dllmain_reason switch
    {
        0x00000000 or
        0x00000001 => false,
        _ => true
    };
    /// <summary>
    /// Boxes int.MaxValue and passes it to GC.KeepAlive. The cookie is never read, and 0 is always
    /// returned.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(Int32.MaxValue);
        return 0;
    }
    /// <summary>
    /// The two branches are checked independently. NativeExitCallback clears cyt and cyz, so after
    /// it runs either branch can report true again.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization() => (eoe() && !cyt) || (eof() && !cyz && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetNativeInitializedFlag() => cyr;

    /// <summary>
    /// These resets only put the flags back to their starting values; none of them runs any
    /// cleanup.
    /// </summary>
    internal static void ResetCurrentDomainInitialized() => currentDomainInitialized = 0;
    internal static void ResetCurrentDomainUninitialized() => currentDomainUninitialized = 0;
    internal static void ResetIsDefaultDomain() => isDefaultDomain = false;

    internal static void ResetPerProcessProgress() => perProcessProgress = b.Progress.Uninitialized;

    internal static void ResetVtablesProgress() => vtablesProgress = b.Progress.Uninitialized;

    internal static void ResetPerAppDomainProgress() => perAppDomainProgress = b.Progress.Uninitialized;

    internal static void ResetNativeProgress() => nativeProgress = b.Progress.Uninitialized;
    /// <summary>
    /// The message is stored before eoi runs. If eoi fails, a later GetErrorMessage on the same
    /// object returns this stage's text.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* pThis)
    {
        var log = (acz*)pThis;
        SetErrorMessage(log, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        eoi();
    }
    /// <summary>
    /// Same pattern: the message is set first, then DomainUnload is registered as the unload
    /// handler.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* pThis)
    {
        var log = (acz*)pThis;
        SetErrorMessage(log, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback() => _app_exit_callback();
    /// <summary>
    /// Runs _exit_callback, then clears cyt. cyz is cleared whether or not the _cexit branch runs,
    /// and both flags feed NeedsInitialization.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        _exit_callback();
        cyt = false;
        // _cexit runs only while cyw is set. Afterwards the native startup state goes back to
        // uninitialized and cyw is cleared, so a second call skips this block.
        if (cyw)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            cyw = false;
        }

        cyz = false;
        return 0;
    }

    /// <summary>
    /// Runs the exit path at most once, and only after initialization.
    /// </summary>
    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object s, EventArgs e)
    {
        // Interlocked.Exchange returns the old value, so only the first caller sees 0 and gets
        // past this test, even if unload is signalled twice or concurrently.
        if (currentDomainInitialized != 0 && Interlocked.Exchange(ref currentDomainUninitialized, 1) == 0)
        {
            // cyu is decremented before the exit callback, but the result is acted on afterwards:
            // eoz runs only for the call that brings the count to zero. With cyu at 2, this call
            // leaves 1 and skips eoz; a later call going from 1 to 0 runs it.
            var flag = Interlocked.Decrement(ref cyu) == 0;
            RunAppExitCallback();
            if ((byte)(flag ? 1 : 0) != 0)
            {
                eoz();
            }
        }
    }

    /// <summary>
    /// Undoes the cyu increment made by InitializeLanguageSupport and runs the exit callback,
    /// without DomainUnload's once-only guard.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void CleanupAfterFailure(b.LanguageSupport* _, Exception innerException)
    {
        try
        {
            // As in DomainUnload, eoz runs only when this decrement reaches zero.
            var flag = (byte)((Interlocked.Decrement(ref cyu) == 0) ? 1 : 0) != 0;

            RunAppExitCallback();

            if (flag)
            {
                eoz();
            }
        }
        catch (Exception e) { ThrowNestedModuleLoadException(innerException, e); }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the empty message handle that every later SetErrorMessage and GetErrorMessage on
    /// this object relies on. LanguageSupportDestroy frees it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe b.LanguageSupport* LanguageSupportConstruct(b.LanguageSupport* pThis)
    {
        var log = (acz*)pThis;
        AllocErrorMessageHandle(log);
        return pThis;
    }

    /// <summary>
    /// After this, the message slot is zero and GetErrorMessage on the object throws.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void LanguageSupportDestroy(b.LanguageSupport* pThis)
    {
        var log = (acz*)pThis;
        FreeErrorMessageHandle(log);
    }

    /// <summary>
    /// Stores a default failure message, raises cyu, then runs eow. Any exception is rethrown as a
    /// module load exception carrying the current message.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void InitializeLanguageSupport(b.LanguageSupport* pThis)
    {
        var flag = false;
        // Prepares the constrained region so the finally block below runs even if preparation
        // would otherwise fail.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            var log = (acz*)pThis;
            SetErrorMessage(log, "The C++ module failed to load.\n");

            RuntimeHelpers.PrepareConstrainedRegions();
            // The empty try with the increment in finally keeps the increment and flag = true
            // together. Finally blocks in a constrained region are not interrupted by a thread
            // abort, so flag is true exactly when cyu was raised.
            try { }
            finally
            {
                Interlocked.Increment(ref cyu);
                flag = true;
            }

            eow(pThis);
        }
        catch (Exception ex)
        {
            // Cleanup decrements cyu again. When the failure came before the increment, flag is
            // false and nothing is undone.
            if (flag)
            {
                CleanupAfterFailure(pThis, ex);
            }

            // GetErrorMessage returns the message stored last. A stage that called SetErrorMessage
            // before failing therefore supplies its own text instead of the default.
            ThrowModuleLoadException(GetErrorMessage((acz*)pThis), ex);
        }
        catch
        {
            if (flag)
            {
                CleanupAfterFailure(pThis, null);
            }

            ThrowModuleLoadException(GetErrorMessage((acz*)pThis), null);
        }
    }

    /// <summary>
    /// The message is a string held by the GCHandle created in LanguageSupportConstruct. It is null
    /// until SetErrorMessage runs.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(acz* @h)
    {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (string)handle.Target;
    }

    /// <summary>
    /// Changes only the target of the existing handle, so setting a message allocates no handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe acz* SetErrorMessage(acz* @h, string t)
    {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (acz*)@h;
    }

    /// <summary>
    /// Called by LanguageSupportDestroy. It zeroes the slot so later reads throw rather than use a
    /// freed handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeErrorMessageHandle(acz* @h)
    {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe acz* AllocErrorMessageHandle(acz* @h)
    {
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (acz*)@h;
    }

    /// <summary>
    /// Widens the int count to ulong and forwards to the ulong overload with the same pointer, size
    /// and destructor.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor) => __ehvec_dtor(ptr, size, (ulong)count, destructor);

    /// <summary>
    /// Returns the lock handle boxed as a ValueType, or null when lockHandle is unset.
    /// SetLockObject always clears lockHandle, so after it runs this returns null.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            var ptr = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(ptr);
        }

        return null;
    }

    /// <summary>
    /// lockHandle is cleared first, and the new object is then handed to epm.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetLockObject(object value)
    {
        lockHandle = null;
        epm(value);
    }

    /// <summary>
    /// The lock counts as initialized exactly when epn returns a non-null object.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized() => epn() switch
    {
        null => false,
        _ => true
    };

    /// <summary>
    /// Reference-counted setup. The first call creates the lock object and resets the count to 0,
    /// then every call adds one: three calls leave lockCount at 3.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LockInitialize()
    {
        // Only when no lock object exists yet is a new one created and the count reset, so later
        // calls keep the existing object.
        if (!IsLockInitialized())
        {
            SetLockObject(new object());
            lockCount = 0;
        }

        lockCount++;
    }

    /// <summary>
    /// Each call removes one reference. epo runs when the count returns to 0, so three releases
    /// undo three LockInitialize calls.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LockRelease()
    {
        lockCount--;
        if (lockCount == 0)
        {
            epo();
        }
    }

    /// <summary>
    /// Monitor.Enter throws ArgumentNullException when epn returns null, so the lock must be
    /// initialized first. TryLockEnter checks that.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LockEnter() => Monitor.Enter(epn());

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LockExit() => Monitor.Exit(epn());

    /// <summary>
    /// Enters only when the lock exists and reports whether it did. A caller should call LockExit
    /// or TryLockExit only after a true result.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryLockEnter()
    {
        var flag = false;
        if (IsLockInitialized())
        {
            LockEnter();
            flag = true;
        }

        return flag;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryLockExit()
    {
        var flag = false;
        if (IsLockInitialized())
        {
            LockExit();
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// Adds a reference through LockInitialize and reports whether a lock object now exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        LockInitialize();
        return IsLockInitialized();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void UninitializeLock() => LockRelease();

    /// <summary>
    /// Returns 1 once the lock is ready and the exit list is set up, otherwise 0.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        var flag = true;
        var result = 0;
        if (InitializeLock() == flag)
        {
            // 256 bytes hold 32 entries of 8 bytes. dbd and dbh both receive the encoded buffer
            // start, so the list begins empty, and dbe records the capacity of 32.
            var nintPtr = Marshal.AllocHGlobal(256);
            dbd = (delegate*<void>*)EncodePointer(nintPtr.ToPointer());
            dbh = dbd;
            dbe = 32;
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// Unlike _initatexit_m, this returns 1 even when the lock could not be initialized. In that
    /// case the list fields keep their old values.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        var flag = true;
        if (InitializeLock() == flag)
        {
            var nintPtr = Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(nintPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }

        return 1;
    }

    /// <summary>
    /// Handle of the module that defines the type b.ThisModule; ResolveFunctionPointer resolves
    /// tokens against it.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle() => typeof(b.ThisModule).Module.ModuleHandle;

    /// <summary>
    /// The incoming value is never called. Its low 32 bits are treated as a metadata token,
    /// resolved to a method in this module, and replaced by that method's native entry address.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        var module = GetModuleHandle();
        // The (int) cast drops every bit above the low 32 before the token is resolved.
        var runtimeMethodHandle = module.ResolveMethodHandle((int)(nint)methodToken);
        var functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
