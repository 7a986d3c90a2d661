/*
 * Brings the module's runtime state up in a fixed order, runs its registered exit functions, keeps
 * one managed object reachable through a GC handle, and starts the program. Main loads the module,
 * builds the application and the main dialog, copies the -qkb and -phonetx values into the
 * dialog's strings at offsets 136 and 132, and runs the message loop only when the dialog is
 * created. InitializeModule steps __native_startup_state through to __initialized, which
 * IsNativeInitPending reads. Each exit callback passes its own begin, end and size fields to
 * RunExitList.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using NativeInterop;


// The C++ runtime part of the module (mstartup/msilexit) that the start-up and exit code calls, and the start.
internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address, so native code may hold
    /// pointers to them; uint.MaxValue marks a reason not yet set.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;


    [FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;


    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;


    [FixedAddressValueType]
    internal static int _initializedCount;


    [FixedAddressValueType]
    internal static bool _initializedPerAppDomain;


    [FixedAddressValueType]
    internal static bool _initializedNative;


    [FixedAddressValueType]
    internal static bool _initializedNativeFromCctor;


    [FixedAddressValueType]
    internal static bool _isInitialized;


    [FixedAddressValueType]
    internal unsafe static void* _onExitBeginM;


    [FixedAddressValueType]
    internal unsafe static void* _onExitEndM;


    [FixedAddressValueType]
    internal static uint _exitListSizeM;


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int RunMessageLoop(CWinApp* p0);


    /// <summary>
    /// Each SetHandleMessage call names the stage that follows it, so a failure in that stage
    /// reports the matching text; _isInitialized becomes true only after the last stage.
    /// </summary>
    internal unsafe static void InitializeModule(CrtDetails.LanguageSupport* _p_)
    {
        SetAppDomainLoadFailure(_p_);
        SetHandleMessage((GcRoot*)_p_, "The C++ module failed to load during native initialization.\n");
        __native_startup_state = __enative_startup_state.__initializing;
        __native_dllmain_reason = 1;
        _initializedNative = true;
        __native_startup_state = __enative_startup_state.__initialized;
        SetHandleMessage((GcRoot*)_p_, "The C++ module failed to load during process initialization.\n");
        _initatexit_m();
        SetHandleMessage((GcRoot*)_p_, "The C++ module failed to load during appdomain initialization.\n");
        _initatexit_app_domain();
        _initializedPerAppDomain = true;
        SetUnloadRegistrationFailure(_p_);
        _appExitCallbackEnabled = 1;
        _isInitialized = true;
    }


    internal static void InitializeDefaultAppDomain()
    {
        _isManagedStartup = true;
        _defaultAppDomainProgress = CrtDetails.Progress.State.Finished;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAppDomainInitPending()
    {
        return _defaultAppDomainProgress != CrtDetails.Progress.State.Finished;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeInitPending()
    {
        return __native_startup_state != __enative_startup_state.__initialized;
    }


    internal unsafe static void RunDomainUnload()
    {
        // Cleanup runs while _isInitialized still reads true; the flag is cleared only afterwards.
        ExitCleanup(null);
        _isInitialized = false;
    }


    internal unsafe static void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }


    internal unsafe static void _exit_callback()
    {
        RunExitList(ref _onExitBeginM, ref _onExitEndM, ref _exitListSizeM);
    }


    // Calls the encoded exit functions (delegate*<void>) of a list, last registered first, then frees the list.
    internal unsafe static void RunExitList(ref void* begin, ref void* end, ref uint size)
    {
        // With no entries, nothing is decoded or freed and the stored pointers stay as they are.
        if (size == 0)
        {
            return;
        }

        void** first = (void**)_decode_pointer(begin);
        void** last = (void**)_decode_pointer(end);
        // The list is emptied before any function runs, so a RunExitList call made from one of
        // those functions finds size 0 and returns.
        size = 0;
        begin = end = _encoded_null();
        // end points one past the last entry, so pre-decrementing calls the newest entry first:
        // with three entries it calls first[2], first[1], then first[0].
        while (--last >= first)
        {
            ((delegate*<void>)_decode_pointer(*last))();
        }

        Marshal.FreeHGlobal((IntPtr)first);
    }


    internal unsafe static void SetManagedObjectHandle(object value)
    {
        // Each call allocates a new normal handle that keeps value reachable; only the pointer
        // stored last is seen by the get and release methods.
        _managedObjectHandle = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }


    internal unsafe static object GetManagedLockObject()
    {
        return _managedObjectHandle == null ? null : GCHandle.FromIntPtr((IntPtr)_managedObjectHandle).Target;
    }


    internal unsafe static void ReleaseManagedLockObject()
    {
        if (_managedObjectHandle != null)
        {
            GCHandle.FromIntPtr((IntPtr)_managedObjectHandle).Free();
            _managedObjectHandle = null;
        }
    }


    // The start (the module initialiser and MFC's WinMain): -qkb <folder> -phonetx <library name>.
    [STAThread]
    internal unsafe static int Main(string[] args)
    {
        CrtDetails.LanguageSupport languageSupport;
        InitLanguageSupport(&languageSupport);
        LoadModule(&languageSupport);
        CPhonetXEditorApp* app = (CPhonetXEditorApp*)AllocateObject(192U);
        ConstructWinApp((CWinApp*)app, null);
        InitInstanceApp(app);
        CPhonetXEditorDlg* dlg = ConstructMainDlg((CPhonetXEditorDlg*)AllocateObject(840U));
        // Arguments are read as key-value pairs; unknown keys are ignored, a repeated key's last
        // value wins, and a lone trailing key is skipped: with -qkb rules -phonetx, i=2 fails the
        // test 3 < 3.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            fixed (char* value = args[i + 1])
            {
                if (args[i] == "-qkb")
                {
                    AssignWideString((CString*)((byte*)dlg + 136UL), (ushort*)value);
                }
                else if (args[i] == "-phonetx")
                {
                    AssignWideString((CString*)((byte*)dlg + 132UL), (ushort*)value);
                }
            }
        }

        // On a zero result the loop is skipped, but ExitInstanceApp and FreeLanguageSupport still
        // run.
        if (CreateMainDialog(dlg) != 0)
        {
            RunMessageLoop((CWinApp*)app);
        }

        int result = ExitInstanceApp(app);
        FreeLanguageSupport(&languageSupport);
        return result;
    }
}
