/*
 * Gives managed code pointer-level access to a native MFC and Win32 dialog application. It
 * declares the native entry points it calls and implements small helpers that read window, menu,
 * GDI, list and string objects at fixed byte offsets. It also holds the handlers of several
 * dialogs, most fully the rule editor's main dialog. OnInitMainDlg opens an engine session and a
 * lock, stores both in the dialog object and fills the list and locale combo from the engine;
 * OnDestroyMainDlg releases them in reverse order, while edit handlers share one pair of dirty
 * flags and route through SetModified. The end of the class manages module startup and shutdown: a
 * GCHandle slot holding the current failure message, an init counter that lets the last exit run
 * domain unload, and a reference-counted lock object behind the at-exit tables.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using NativeInterop;

#pragma warning disable 626


internal partial class Module1
{
    /// <summary>
    /// Moves from 0 to 1 in OnAppDomainExit through Interlocked.Exchange, so only the first caller
    /// that passes the enable gate runs the exit callback; ResetAppExitFlag puts it back to 0.
    /// FixedAddressValueType keeps this static at one address, so native code can hold a pointer to
    /// it.
    /// </summary>
    [FixedAddressValueType]
    internal static int _appExitInProgress;


    /// <summary>
    /// ResetDefaultAppDomainProgress returns this to NotStarted; it is a separate value from the B,
    /// C and D progress states below, each with its own reset helper.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtDetails.Progress.State _defaultAppDomainProgress;


    /// <summary>
    /// ResetManagedFlag clears this to false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool _isManagedStartup;


    /// <summary>
    /// Returned to NotStarted by ResetProgressStateB.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtDetails.Progress.State _progressStateB;


    /// <summary>
    /// Gate for OnAppDomainExit: while it is 0 that handler returns at once, so neither the exit
    /// callback nor RunDomainUnload runs. ResetExitCount sets it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int _appExitCallbackEnabled;


    /// <summary>
    /// Returned to NotStarted by ResetProgressStateC.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtDetails.Progress.State _progressStateC;


    /// <summary>
    /// Returned to NotStarted by ResetProgressStateD.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtDetails.Progress.State _progressStateD;


    /// <summary>
    /// Capacity of the app-domain exit table in entries. _initatexit_app_domain sets 32 for a
    /// 128-byte block, which is 4 bytes per entry, the width every pointer has in this class.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;


    // An encoded delegate*<void>*, held as void*: Mono 6.8 aborts on a field of function-pointer type.
    [FixedAddressValueType]
    internal unsafe static void* __onexitbegin_app_domain;


    // An encoded delegate*<void>*, held as void*: Mono 6.8 aborts on a field of function-pointer type.
    [FixedAddressValueType]
    internal unsafe static void* __onexitend_app_domain;


    /// <summary>
    /// Holds a GCHandle for the lock object as its IntPtr value; GetManagedObject rebuilds the
    /// GCHandle from it and null means none is stored. SetManagedObject and EnsureManagedLock set
    /// it to null before SetManagedObjectHandle stores a new one.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* _managedObjectHandle;


    /// <summary>
    /// Reference count of EnsureManagedLock callers. It restarts at 0 when a new lock object is
    /// made, rises by one per call, and when ReleaseLockCount or ReleaseLockCountAgain brings it to
    /// 0 the lock object is released. Example: two ensures then two releases give 1, 2, 1, 0, and
    /// only the last release frees it.
    /// </summary>
    [FixedAddressValueType]
    internal static int _atexitRefCount;


    /// <summary>
    /// Declared with MethodImplOptions.Unmanaged and no DllImport, so its body is native code in
    /// this same image rather than a library export.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [STAThread]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint _wWinMainCRTStartup();


    /// <summary>
    /// ThisCall passes the first argument as the native this pointer, so p0 must be the string
    /// object itself; the same rule holds for every ThisCall declaration below.
    /// </summary>
    [DllImport("*", EntryPoint = "#1078", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* GetStringBuffer(CSimpleString* p0);


    /// <summary>
    /// The bool return is marshaled as one byte. ValidateAndSave uses this on the file path member
    /// at byte 132 of the main dialog to refuse saving with no path.
    /// </summary>
    [DllImport("*", EntryPoint = "#1083", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsStringEmpty(CSimpleString* p0);


    /// <summary>
    /// CreateDialogById calls this with a numeric template id cast into the string pointer
    /// parameter.
    /// </summary>
    [DllImport("*", EntryPoint = "#3965", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int CreateDialogParam(CDialog* p0, ushort* p1, CWnd* p2);


    /// <summary>
    /// A plain Win32 export; EnableWindowTrue and EnableWindowFalse feed it the handle stored at
    /// byte 32 of an MFC window object.
    /// </summary>
    [DllImport("User32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int EnableWindow(HWND__* p0, int p1);


    /// <summary>
    /// Cdecl native call. Every help handler here passes the dialog handle from GetSafeHwnd and one
    /// of the help-topic string fields.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DisplayNewHTMLHelp(HWND__* p0, ushort* p1);


    /// <summary>
    /// Shows the MFC window object p0 with the command value p1; like the other ThisCall wrappers
    /// it takes the object, not its handle.
    /// </summary>
    [DllImport("*", EntryPoint = "#3620", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int ShowWindow(CWnd* p0, int p1);


    /// <summary>
    /// Sets a window's text from a CString, while SetWindowTextW further down takes a raw wide
    /// buffer.
    /// </summary>
    [DllImport("*", EntryPoint = "#3471", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetWindowText(CWnd* p0, CString* p1);


    [DllImport("*", EntryPoint = "#3622", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void OnOKDialog(CDialog* p0);


    /// <summary>
    /// Appends narrow text to a CString and returns the same string object, so calls can be
    /// chained.
    /// </summary>
    [DllImport("*", EntryPoint = "#1079", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AppendString(CString* p0, sbyte* p1);


    /// <summary>
    /// The df_ engine calls are Cdecl, take the session handle first and return 0 on success, which
    /// is how OnInitMainDlg tests df_qkb_path_set, df_phonetx_edit and
    /// df_locale_iso_name_get_by_code. Text goes in and out as narrow sbyte buffers.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_error_info_get(df_session_info_* p0, int* p1, sbyte* p2);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_prepare(df_session_info_* p0, uint p1);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_unload(df_session_info_* p0, uint p1);


    /// <summary>
    /// Adds one rule to phonetx p1 from narrow pattern and replacement strings with two int
    /// settings; the new rule's number is written to p6.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_rule_add(df_session_info_* p0, uint p1, sbyte* p2, sbyte* p3, int p4, int p5, uint* p6);


    /// <summary>
    /// MessageBoxFromWindow forwards to this with the owning MFC window as p0.
    /// </summary>
    [DllImport("*", EntryPoint = "#5895", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int MessageBoxText(CWnd* p0, ushort* p1, ushort* p2, uint p3);


    /// <summary>
    /// Creates a phonetx from the narrow name p1 and writes its id to p2.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_create(df_session_info_* p0, sbyte* p1, uint* p2);


    /// <summary>
    /// Called with 1 before a handler reads member values, so the members hold what is on screen;
    /// OnRunBatchTest and OnSpinCountChanged both do this first.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int UpdateData(CWnd* p0, int p1);


    [DllImport("*", EntryPoint = "#6186", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetOwnerWindow(CWnd* p0, CWnd* p1);


    /// <summary>
    /// Takes position and size, not corners; MoveWindowFromRect does the conversion from a
    /// rectangle.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void MoveWindow(CWnd* p0, int p1, int p2, int p3, int p4, int p5);


    /// <summary>
    /// Creates a control with parent p1, the four ints for its geometry and p6 for its style.
    /// </summary>
    [DllImport("*", EntryPoint = "#7536", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int CreateControl(CWnd* p0, CWnd* p1, int p2, int p3, int p4, int p5, uint p6);


    [DllImport("*", EntryPoint = "#11093", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetFocusControl(CWnd* p0, int p1);


    /// <summary>
    /// Adjusts the rectangle at p1 in place for window p0.
    /// </summary>
    [DllImport("*", EntryPoint = "#7029", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void CalcWindowRect(CWnd* p0, tagRECT* p1);


    /// <summary>
    /// Fills the rectangle with the window's outer bounds; GetWindowRectFromWnd supplies the handle
    /// from byte 32.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowRect", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetWindowRect(HWND__* p0, tagRECT* p1);


    /// <summary>
    /// Fills the rectangle with the client area; used through GetClientRectFromWnd.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetClientRect", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetClientRect(HWND__* p0, tagRECT* p1);


    /// <summary>
    /// Returns an MFC wrapper for control id p1; OnInitMainDlg casts the result to a combo box, so
    /// the id must name a combo.
    /// </summary>
    [DllImport("*", EntryPoint = "#8318", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CWnd* GetDlgItem(CWnd* p0, int p1);


    /// <summary>
    /// Most helpers below are this call on the handle read from byte 32 of an MFC window object.
    /// wParam is uint and lParam int, so pointers travel as 32-bit ints in lParam.
    /// </summary>
    [DllImport("User32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);


    /// <summary>
    /// Binds a raw GDI handle to an MFC wrapper; CreateFontFromLogFont and CreateBrushForColor
    /// create the handle and attach it in one step.
    /// </summary>
    [DllImport("*", EntryPoint = "#3228", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int AttachGdiObject(CGdiObject* p0, void* p1);


    /// <summary>
    /// Gdi32 export used only through CreateFontFromLogFont here.
    /// </summary>
    [DllImport("Gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HFONT__* CreateFontIndirectW(tagLOGFONTW* p0);


    /// <summary>
    /// Fills the given LOGFONTW with the data font settings.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void dfGetDataFont(tagLOGFONTW* p0);


    [DllImport("*", EntryPoint = "#6212", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetWindowTextW(CWnd* p0, ushort* p1);


    /// <summary>
    /// Runs the dialog modally and returns its end code.
    /// </summary>
    [DllImport("*", EntryPoint = "#3664", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int DoModal(CDialog* p0);


    /// <summary>
    /// StdCall, unlike most MFC wrappers here. It moves text between control p1 and the CString p2
    /// in the direction recorded in the exchange object, so one routine serves both loading and
    /// saving.
    /// </summary>
    [DllImport("*", EntryPoint = "#6016", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DDX_Text(CDataExchange* p0, int p1, CString* p2);


    /// <summary>
    /// Appends a wide string to a CString and returns the same string object.
    /// </summary>
    [DllImport("*", EntryPoint = "#2004", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AppendWideString(CString* p0, ushort* p1);


    [DllImport("*", EntryPoint = "#3012", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int DeleteGdiObject(CGdiObject* p0);


    /// <summary>
    /// Part of the native C++ exception bookkeeping: objects registered with
    /// __CxxRegisterExceptionObject are unregistered through this.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);


    [DllImport("KERNELBASE", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxQueryExceptionSize();


    /// <summary>
    /// Reports whether the exception record p0 is a rethrow.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int __CxxDetectRethrow(void* p0);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);


    /// <summary>
    /// Exception filter used while matching a native C++ exception against a handler.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);


    /// <summary>
    /// Shows a message box with wide text, style p1 and help id p2.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int AfxMessageBox(ushort* p0, uint p1, uint p2);


    /// <summary>
    /// Returns a CString's wide buffer. Helpers pass CString pointers cast to CSimpleString*, which
    /// depends on a CString starting with its CSimpleString part.
    /// </summary>
    [DllImport("*", EntryPoint = "#1085", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* GetStringBufferW(CSimpleString* p0);


    /// <summary>
    /// Frees a CString; OnInitMainDlg calls it after every ToWideString so each loop pass leaves no
    /// temporary behind.
    /// </summary>
    [DllImport("*", EntryPoint = "#1181", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ReleaseString(CString* p0);


    /// <summary>
    /// Detaches the buffer of a CString and returns the string object.
    /// </summary>
    [DllImport("*", EntryPoint = "#1189", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* DetachString(CString* p0);


    /// <summary>
    /// Base dialog initialization; OnInitMainDlg calls it before touching any control.
    /// </summary>
    [DllImport("*", EntryPoint = "#1208", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void OnInitDialog(CDialog* p0);


    /// <summary>
    /// Constructs a dialog in place from template id p1 with parent p2 and returns the same
    /// pointer.
    /// </summary>
    [DllImport("*", EntryPoint = "#4720", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CDialog* ConstructDialog(CDialog* p0, uint p1, CWnd* p2);


    /// <summary>
    /// Releases a block from AllocateMemory; FreeObject and the ExitInstanceApp failure path use
    /// delete instead.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void FreeMemory(void* p0);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void delete(void* p0);


    /// <summary>
    /// Assigns p1 to p0 and returns p0; the wide, narrow and CString forms below follow the same
    /// pattern.
    /// </summary>
    [DllImport("*", EntryPoint = "#1186", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AssignString(CString* p0, CSimpleString* p1);


    [DllImport("*", EntryPoint = "#1186", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AssignWideString(CString* p0, ushort* p1);


    [DllImport("*", EntryPoint = "#1186", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AssignAnsiString(CString* p0, sbyte* p1);


    /// <summary>
    /// Reports the text encoding of an open text file.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int np_fio_text_getenc(np_textfile* p0);


    /// <summary>
    /// Closes a running file search on the finder object.
    /// </summary>
    [DllImport("*", EntryPoint = "#5582", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void CloseFileFind(CFileFind* p0);


    /// <summary>
    /// No EntryPoint is given, so the library export is found by this method's own name.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int FindFile(CFileFind* p0, ushort* p1, uint p2);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void FindNextFile(CFileFind* p0);


    /// <summary>
    /// Returns the finder object itself.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CFileFind* GetFileFindHandle(CFileFind* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void OnCancelDialog(CDialog* p0);


    /// <summary>
    /// Returns the current MFC thread object.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CWinThread* AfxGetThread();


    /// <summary>
    /// Checks the message queue without waiting; the flags in p4 decide whether the message is
    /// removed.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int PeekMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);


    /// <summary>
    /// Runs phonetx p1 on narrow input p2 and writes to the narrow output buffer p3, whose size is
    /// p4.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_execute(df_session_info_* p0, uint p1, sbyte* p2, sbyte* p3, uint p4);


    /// <summary>
    /// Fills the CString p0 from narrow text p1; OnInitMainDlg passes a fresh local and frees it
    /// with ReleaseString after each use.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* ToWideString(CString* p0, sbyte* p1);


    /// <summary>
    /// Reads one line into the buffer p1 of size p2 and writes the length to p3.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int np_fio_text_readline(np_textfile* p0, sbyte* p1, int p2, int* p3);


    /// <summary>
    /// Ends the wait cursor begun by BeginCmdTargetWaitCursor on the same object.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void EndCmdTargetWaitCursor(CCmdTarget* p0);


    /// <summary>
    /// BeginWaitCursor calls this on the application object rather than on the cursor object.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void BeginCmdTargetWaitCursor(CCmdTarget* p0);


    /// <summary>
    /// The module state holds the application pointer at byte 4, the instance handle at byte 8 and
    /// the resource handle at byte 12, read by AfxGetApp, AfxGetInstanceHandle and
    /// AfxGetResourceHandle.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern AFX_MODULE_STATE* AfxGetModuleState();


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int np_fio_text_writeline(np_textfile* p0, sbyte* p1);


    /// <summary>
    /// SetTimeNow passes null, so only the returned time is stored.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern long _time64(long* p0);


    /// <summary>
    /// Closes a file opened by np_fio_text_open.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void np_fio_text_close(np_textfile* p0);


    /// <summary>
    /// Narrow buffer of a DfbString, the form the df_ engine calls take; OnInitMainDlg passes it to
    /// df_qkb_path_set and df_phonetx_edit.
    /// </summary>
    [DllImport("*", EntryPoint = "#1089", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern sbyte* GetDfbStringBuffer(DfbString* p0);


    /// <summary>
    /// Opens narrow path p0 with three int settings and writes the file handle to p4.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int np_fio_text_open(sbyte* p0, int p1, int p2, int p3, np_textfile** p4);


    /// <summary>
    /// Assigns wide text into a DfbString, which keeps it as narrow text for the engine.
    /// </summary>
    [DllImport("*", EntryPoint = "#1202", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern DfbString* AssignDfbString(DfbString* p0, ushort* p1);


    /// <summary>
    /// Frees a DfbString; OnInitMainDlg calls it on both the failure and the success path.
    /// </summary>
    [DllImport("*", EntryPoint = "#1274", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void FreeDfbString(DfbString* p0);


    /// <summary>
    /// Must run on a DfbString before any assignment to it, as OnInitMainDlg does with its local.
    /// </summary>
    [DllImport("*", EntryPoint = "#1210", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern DfbString* ConstructDfbString(DfbString* p0);


    /// <summary>
    /// Returns the MFC parent window of p0.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CWnd* GetParentWindow(CWnd* p0);


    /// <summary>
    /// Adjusts a combo box's drop-down width.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetComboWidth(CComboBox* p0);


    /// <summary>
    /// Sets code page p1 on an encoding object; GetEncodingCodePage reads it back.
    /// </summary>
    [DllImport("*", EntryPoint = "#10", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetEncodingCodePage(CEncoding* p0, int p1);


    [DllImport("*", EntryPoint = "#2004", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* EncodeString(CEncoding* p0, CString* p1, int p2);


    [DllImport("*", EntryPoint = "#2008", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetEncodingCodePage(CEncoding* p0);


    /// <summary>
    /// Returns an encoding object to its initial state.
    /// </summary>
    [DllImport("*", EntryPoint = "#9", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResetEncoding(CEncoding* p0);


    [DllImport("*", EntryPoint = "#3012", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CEncoding* CloneEncoding(CEncoding* p0);


    /// <summary>
    /// Joins two CString objects and returns a CString pointer.
    /// </summary>
    [DllImport("*", EntryPoint = "#1186", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* ConcatString(CString* p0, CString* p1);


    /// <summary>
    /// Sets the title of a file dialog from a CString.
    /// </summary>
    [DllImport("*", EntryPoint = "#13043", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* SetFileDialogTitle(CFileDialog* p0, CString* p1);


    [DllImport("*", EntryPoint = "#13048", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetFileDialogResult(CFileDialog* p0);


    [DllImport("*", EntryPoint = "#13092", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ShowFileDialog(CFileDialog* p0);


    /// <summary>
    /// Constructs a file dialog in place; p1 selects open or save, p2 and p3 are the default
    /// extension and file name, p4 the flags, p5 the filter, p6 the parent.
    /// </summary>
    [DllImport("*", EntryPoint = "#13144", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CFileDialog* CreateFileDialog(CFileDialog* p0, int p1, ushort* p2, ushort* p3, uint p4, ushort* p5, CWnd* p6, uint p7,
        int p8);


    /// <summary>
    /// Bound by export name, unlike most MFC imports here. It attaches control id p1 to the wrapper
    /// object p2 so later calls through the wrapper reach that control.
    /// </summary>
    [DllImport("*", EntryPoint = "DDX_Control", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DDX_Control(CDataExchange* p0, int p1, CWnd* p2);


    /// <summary>
    /// Returns the window that should own a popup for p0.
    /// </summary>
    [DllImport("*", EntryPoint = "#7109", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CWnd* GetSafeOwner(CWnd* p0);


    /// <summary>
    /// Lets a wrapper set itself up just before it subclasses a window.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void PreSubclassWindow(CWnd* p0);


    /// <summary>
    /// Empties a combo box; OnInitMainDlg calls it before adding locales so a reinit does not
    /// duplicate entries.
    /// </summary>
    [DllImport("*", EntryPoint = "#7006", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResetContent(CComboBox* p0);


    /// <summary>
    /// Compares a CString with a wide buffer: 0 when equal, negative or positive otherwise.
    /// StringsEqual and CompareStringObjects build on it.
    /// </summary>
    [DllImport("*", EntryPoint = "#9097", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int CompareString(CString* p0, ushort* p1);


    [DllImport("*", EntryPoint = "#2000", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* CopyStringObject(CString* p0);


    [DllImport("*", EntryPoint = "#3012", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AppendWideChars(CString* p0, ushort* p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern DfbString* ConcatDfbString(DfbString* p0, DfbString* p1);


    /// <summary>
    /// Creates a vault object from an int and two narrow strings.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern DfvVault* createVaultInstance(int p0, sbyte* p1, sbyte* p2);


    /// <summary>
    /// Formats a CString with a wide format string.
    /// </summary>
    [DllImport("*", EntryPoint = "#388", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* FormatString(CString* p0, ushort* p1);


    /// <summary>
    /// Sets the narrow path from which vault plugins are loaded.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void setVaultPluginPath(sbyte* p0);


    /// <summary>
    /// Returns the executable path as a wide string.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* dfGetExePath();


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* ToWideStringFromDfb(CString* p0, DfbString* p1);


    /// <summary>
    /// Assigns narrow text into a DfbString; the one-byte bool p2 is passed through as given.
    /// </summary>
    [DllImport("*", EntryPoint = "#1207", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern DfbString* AssignDfbAnsi(DfbString* p0, sbyte* p1, [MarshalAs(UnmanagedType.U1)] bool p2);


    /// <summary>
    /// Writes the parent locale code of locale p1 to p2.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_parent_locale_get(df_session_info_* p0, uint p1, uint* p2);


    /// <summary>
    /// AddStringToArray passes the current count as p1, so the new element lands right after the
    /// last one.
    /// </summary>
    [DllImport("*", EntryPoint = "#1192", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetAtStringArray(CStringArray* p0, int p1, CString* p2);


    /// <summary>
    /// Writes the narrow ISO name of locale code p1 to p2 and returns nonzero once no locale has
    /// that code, which ends the combo fill loop in OnInitMainDlg.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_locale_iso_name_get_by_code(df_session_info_* p0, uint p1, sbyte* p2);


    /// <summary>
    /// Removes p2 elements starting at index p1; RemoveAllStrings passes 0 and -1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void RemoveAtStringArray(CStringArray* p0, int p1, int p2);


    /// <summary>
    /// Sets the knowledge base path for the session; OnInitMainDlg treats a nonzero result as fatal
    /// for the dialog.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_qkb_path_set(df_session_info_* p0, sbyte* p1);


    /// <summary>
    /// Sets the text encoding the session uses.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_session_encoding_set(df_session_info_* p0, df_enc_type p1);


    /// <summary>
    /// Called by the bounds checks in GetStringAtIndex, GetStringAtIndexRef, GetNextObject and
    /// GetNextObjectRef.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowInvalidArgException();


    [DllImport("*", EntryPoint = "#1180", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* FormatAnsiString(CString* p0, sbyte* p1);


    /// <summary>
    /// Opens a session in edit mode and writes the handle through p0; InitBFEdit reaches it through
    /// InitBFEditWithOptions.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_init_edit_mode(df_session_info_** p0, sbyte* p1);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void UpgradeVault(ushort* p0);


    /// <summary>
    /// Plain Win32 message box; the MessageBox helper forwards to it.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int MessageBoxW(HWND__* p0, ushort* p1, ushort* p2, uint p3);


    /// <summary>
    /// Reads setting p1 from the ini file p0 and returns it as a wide string.
    /// </summary>
    [DllImport("*", EntryPoint = "#816", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* dfReadIniFile(ushort* p0, ushort* p1);


    [DllImport("*", EntryPoint = "#1196", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void FreeStringArray(CStringArray* p0);


    /// <summary>
    /// Returns the array object itself.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CStringArray* CloneStringArray(CStringArray* p0);


    [DllImport("*", EntryPoint = "#3012", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern BlueFusionSingleton* GetBlueFusionInstance(BlueFusionSingleton* p0);


    /// <summary>
    /// Initializes a command line info object in place.
    /// </summary>
    [DllImport("*", EntryPoint = "#686", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CCommandLineInfoEx* GetCommandLineInfoEx(CCommandLineInfoEx* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResetCommandLineInfoEx(CCommandLineInfoEx* p0);


    /// <summary>
    /// Case-insensitive counterpart of CompareString: 0 when equal.
    /// </summary>
    [DllImport("*", EntryPoint = "#778", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int CompareStringNoCase(CString* p0, ushort* p1);


    /// <summary>
    /// Base application exit; ExitInstanceApp returns its result as the process exit code.
    /// </summary>
    [DllImport("*", EntryPoint = "#179", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int ExitInstance(CWinApp* p0);


    /// <summary>
    /// Called by ExitInstanceApp after the singleton is released.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void dfShutdownApp();


    /// <summary>
    /// Releases a singleton and reports through a one-byte bool; ExitInstanceApp ignores that
    /// result.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool ReleaseAutoSingleton(DfbAutoSingleton* p0);


    /// <summary>
    /// Loaded from a named library, unlike most imports here; ExitInstanceApp calls this before any
    /// other shutdown step.
    /// </summary>
    [DllImport("dfCheckGraph.public.file.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void FreeLicenses();


    [DllImport("*", EntryPoint = "#1158", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AssignStringObject(CString* p0, CString* p1);


    /// <summary>
    /// Parses the process command line into p1.
    /// </summary>
    [DllImport("*", EntryPoint = "#111", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ParseCommandLine(CWinApp* p0, CCommandLineInfo* p1);


    /// <summary>
    /// Same named library as FreeLicenses.
    /// </summary>
    [DllImport("dfCheckGraph.public.file.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int CheckLicenses();


    /// <summary>
    /// Shuts down the singleton object p0.
    /// </summary>
    [DllImport("*", EntryPoint = "#676", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ShutdownBlueFusion(BlueFusionSingleton* p0);


    /// <summary>
    /// Raw allocation; ExitInstanceApp asks for 16 bytes to hold the singleton.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void* AllocateMemory(uint p0);


    /// <summary>
    /// Bool in and out are one byte each; p1 points to an argument array and p3 is an int setting.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool dfStartupApp([MarshalAs(UnmanagedType.U1)] bool p0, ushort** p1, ushort* p2, int p3);


    /// <summary>
    /// Turns on ActiveX control hosting with the manager p0.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void AfxEnableControlContainer(COccManager* p0);


    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void InitCommonControls();


    /// <summary>
    /// Base MFC application init; InitInstanceApp only forwards to it.
    /// </summary>
    [DllImport("*", EntryPoint = "#173", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void InitInstance(CWinApp* p0);


    /// <summary>
    /// Constructs the application object in place with the wide name p1.
    /// </summary>
    [DllImport("*", EntryPoint = "#171", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CWinApp* ConstructWinApp(CWinApp* p0, ushort* p1);


    /// <summary>
    /// Handles one command line flag p1 and writes any value to p2.
    /// </summary>
    [DllImport("*", EntryPoint = "#116", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int ParseCommandFlag(CCommandLineInfoEx* p0, ushort* p1, CString* p2);


    /// <summary>
    /// Cuts the next token from p1 using the separators in p2, starting at the position held in p3,
    /// and stores it in p0.
    /// </summary>
    [DllImport("*", EntryPoint = "#725", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* ExtractStringPart(CString* p0, CString* p1, ushort* p2, int* p3);


    /// <summary>
    /// Position of a wide character in a CString.
    /// </summary>
    [DllImport("*", EntryPoint = "#1214", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int FindChar(CString* p0, ushort p1);


    /// <summary>
    /// Writes into p0 a part of p1 chosen by p2; SubstringTo and MidString have the same shape.
    /// </summary>
    [DllImport("*", EntryPoint = "#192", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* SubstringFrom(CString* p0, CString* p1, int p2);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* SubstringTo(CString* p0, CString* p1, int p2);


    [DllImport("*", EntryPoint = "#1262", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* MidString(CString* p0, CString* p1, int p2);


    /// <summary>
    /// Formats into the buffer of p0; p2 and p4 carry sizes for the buffers p1 and p3.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void FormatWideBuffer(CSimpleString* p0, ushort* p1, int p2, ushort* p3, int p4);


    /// <summary>
    /// Constructs a CString that allocates through the string manager p1.
    /// </summary>
    [DllImport("mfc42u.dll", EntryPoint = "#573", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AssignStringManaged(CString* p0, IAtlStringMgr* p1);


    [DllImport("*", EntryPoint = "#2689", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* AssignAnsiStringManaged(CString* p0, sbyte* p1, IAtlStringMgr* p2);


    /// <summary>
    /// Returns the string manager a CString allocates with.
    /// </summary>
    [DllImport("*", EntryPoint = "#1119", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern IAtlStringMgr* GetStringManager(CString* p0);


    /// <summary>
    /// Zero-filled allocation; AllocateStringBuffer uses it for the first heap buffer.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void* calloc(uint p0, uint p1);


    /// <summary>
    /// Resizes a block keeping its contents; AllocateStringBuffer uses it to grow a heap buffer
    /// that already exists.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void* _recalloc(void* p0, uint p1, uint p2);


    /// <summary>
    /// Frees buffers from calloc or _recalloc; FreeFixedString and AllocateStringBuffer call it
    /// only for heap buffers, never for the inline one.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void FreeMemoryBlock(void* p0);


    /// <summary>
    /// Read by ConvertAnsiToWide and ThrowLastWin32Error right after a failing call, before
    /// anything else can change it.
    /// </summary>
    [DllImport("*", EntryPoint = "#2678", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint GetLastError();


    /// <summary>
    /// Length of a narrow string without its terminator; ConvertAnsiToWide adds 1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int lstrlenA(sbyte* p0);


    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int DeleteFileW(ushort* p0);


    /// <summary>
    /// Returns a new message formatting dialog object.
    /// </summary>
    [DllImport("mfc42u.dll", EntryPoint = "#3859", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CFormatMsgGUI* CreateFormatMsgGUI();


    /// <summary>
    /// Base dialog message translation; PreTranslateMainDlg falls back to it when no accelerator
    /// matched.
    /// </summary>
    [DllImport("*", EntryPoint = "#3672", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int PreTranslateDialogMessage(CDialog* p0, tagMSG* p1);


    /// <summary>
    /// Returns nonzero when the message matched an accelerator and was sent on as a command.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int TranslateAcceleratorW(HWND__* p0, HACCEL__* p1, tagMSG* p2);


    /// <summary>
    /// Upper-cases narrow text p1 into the buffer p3 of size p4.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_uppercase(df_session_info_* p0, sbyte* p1, sbyte* p2, sbyte* p3, uint p4);


    /// <summary>
    /// For the rule file opened for editing, writes the locale ISO name to p1, its description to
    /// p2 and its code to p3.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_edit_locale_info_get(df_session_info_* p0, sbyte* p1, sbyte* p2, uint* p3);


    /// <summary>
    /// Reads rule p1 of the opened file: pattern into p2, replacement into p3 and two int settings
    /// into p4 and p5. OnInitMainDlg calls it for indexes 0 to count-1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_edit_rule_get(df_session_info_* p0, uint p1, sbyte* p2, sbyte* p3, int* p4, int* p5);


    /// <summary>
    /// Number of rules in the file opened for editing.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_edit_rule_count_get(df_session_info_* p0, uint* p1);


    [DllImport("user32.dll", EntryPoint = "CheckMenuItem", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern uint CheckMenuItem(HMENU__* p0, uint p1, uint p2);


    [DllImport("user32.dll", EntryPoint = "GetMenuState", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern uint GetMenuState(HMENU__* p0, uint p1, uint p2);


    /// <summary>
    /// Stores two narrow strings on phonetx p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_vault_info_set(df_session_info_* p0, uint p1, sbyte* p2, sbyte* p3);


    /// <summary>
    /// Stores locale name, description and code on phonetx p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_locale_info_set(df_session_info_* p0, uint p1, sbyte* p2, sbyte* p3, uint p4);


    /// <summary>
    /// GetButtonStyle reads index -16 through this.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowLongW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetWindowLongW(HWND__* p0, int p1);


    /// <summary>
    /// Sets the state bits in p3 selected by mask p2 on item p1; OnInitMainDlg selects row 0 with 3
    /// and 3.
    /// </summary>
    [DllImport("*", EntryPoint = "#7442", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetListItemState(CListCtrl* p0, int p1, uint p2, uint p3);


    /// <summary>
    /// Sets fields of an existing item chosen by mask p3; SetItemData uses only the data field.
    /// </summary>
    [DllImport("*", EntryPoint = "#7430", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetListItem(CListCtrl* p0, int p1, int p2, uint p3, ushort* p4, int p5, uint p6, uint p7, int p8);


    [DllImport("*", EntryPoint = "#7580", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetListItemText(CListCtrl* p0, int p1, int p2, ushort* p3);


    /// <summary>
    /// Inserts an item using mask p1; InsertListItemText passes 1 and only the text.
    /// </summary>
    [DllImport("*", EntryPoint = "#7612", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int InsertListItem(CListCtrl* p0, uint p1, int p2, ushort* p3, uint p4, uint p5, int p6, int p7);


    /// <summary>
    /// Shows a popup menu at screen point p2, p3 with owner p4.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int TrackPopupMenu(CMenu* p0, uint p1, int p2, int p3, CWnd* p4, tagRECT* p5);


    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HMENU__* GetSubMenu(HMENU__* p0, int p1);


    /// <summary>
    /// Position of the last message as a packed value; SetPointFromLong unpacks such values.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetMessagePos", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint GetMessagePos();


    /// <summary>
    /// Moves the dragged row to index p1 at drop point p2; OnNotifyDragList calls it only after the
    /// current rule commits.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DragDropInsertAt(CDragDropList* p0, int p1, CPoint p2);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CEditorSelectLocaleGUI* CreateEditorSelectLocaleGUI();


    /// <summary>
    /// Frees the engine's edit copy of the rules; OnInitMainDlg calls it once every rule is in the
    /// list.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_edit_free(df_session_info_* p0);


    /// <summary>
    /// Opens narrow file p1 for editing under lock p2; a 0 result means the file exists and was
    /// opened.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_edit(df_session_info_* p0, sbyte* p1, df_lock* p2);


    /// <summary>
    /// Starts a new phonetx file from two narrow strings under lock p3.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_edit_new(df_session_info_* p0, sbyte* p1, sbyte* p2, df_lock* p3);


    /// <summary>
    /// Creates the lock used by later open, save and close calls and writes it through p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_lock_init(df_session_info_* p0, df_lock** p1);


    /// <summary>
    /// Saves phonetx p1 under lock p2.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_save(df_session_info_* p0, uint p1, df_lock* p2);


    /// <summary>
    /// Returns 0 for text that does not start with a number, which OnSpinCountChanged then raises
    /// to 1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int _wtoi(ushort* p0);


    /// <summary>
    /// Base scroll handling for window p0.
    /// </summary>
    [DllImport("*", EntryPoint = "#8100", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void OnScrollMessage(CWnd* p0, uint p1, uint p2, CScrollBar* p3);


    /// <summary>
    /// Queues the message and returns at once; OnNotifyListChanging uses it so its follow-up runs
    /// after the notification is over.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "PostMessageW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int PostMessageW(HWND__* p0, uint p1, uint p2, int p3);


    /// <summary>
    /// Returns the state bits of item p1.
    /// </summary>
    [DllImport("*", EntryPoint = "#7420", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern uint GetListItemState(CListCtrl* p0, int p1);


    /// <summary>
    /// Frees a lock; OnDestroyMainDlg calls it after df_phonetx_close and before df_close.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_lock_free(df_session_info_* p0, df_lock* p1);


    /// <summary>
    /// Closes the file opened under lock p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_phonetx_close(df_session_info_* p0, df_lock* p1);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CVaultGUI* CreateVaultGUI();


    /// <summary>
    /// Returns the colour of system element p0.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint GetSysColor(int p0);


    /// <summary>
    /// Creates a brush for colour p1 on the wrapper p0.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CBrush* AttachBrushColor(CBrush* p0, uint p1);


    /// <summary>
    /// Base colour handling; returns the brush to paint the control with.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HBRUSH__* OnCtlColor(CWnd* p0, CDC* p1, CWnd* p2, uint p3);


    /// <summary>
    /// Reads error p1 of the session: the code into p2 and narrow text into p3.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_error_info_get_by_index(df_session_info_* p0, uint p1, int* p2, sbyte* p3);


    /// <summary>
    /// Number of errors the session holds.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_error_count_get(df_session_info_* p0, uint* p1);


    /// <summary>
    /// Loads locale p1 with setting p2 from the knowledge base.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_qkb_locale_load(df_session_info_* p0, uint p1, uint p2);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_qkb_locale_unload(df_session_info_* p0, uint p1);


    /// <summary>
    /// Win32 key state; a negative result means the key is down.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetKeyState", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern short GetKeyState(int p0);


    /// <summary>
    /// Sets the smallest size the resizer allows.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResizerSetMinSize(CResizer* p0, CRect p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResizerInitDialog(CDialog* p0);


    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int DrawIcon(HDC__* p0, int p1, int p2, HICON__* p3);


    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int GetSystemMetrics(int p0);


    /// <summary>
    /// Begins painting on a paint DC object.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void BeginPaint(CPaintDC* p0);


    /// <summary>
    /// Constructs a paint DC in place for window p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CPaintDC* CreatePaintDC(CPaintDC* p0, CWnd* p1);


    [DllImport("user32.dll", EntryPoint = "IsIconic", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int IsIconic(HWND__* p0);


    /// <summary>
    /// Reports nonzero while the dialog is busy.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int IsDialogBusy(CDialog* p0);


    /// <summary>
    /// Reads setting p1 of section p0 from the system-wide configuration; dfReadUserAppConfig reads
    /// the per-user one.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* dfReadSystemAppConfig(ushort* p0, ushort* p1);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* dfReadUserAppConfig(ushort* p0, ushort* p1);


    /// <summary>
    /// Works out a file locale from four CString inputs into p0.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* GetFileLocale(CString* p0, CString* p1, CString* p2, CString* p3, CString* p4);


    [DllImport("user32.dll", EntryPoint = "KillTimer", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int KillTimer(HWND__* p0, uint p1);


    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int EnableMenuItem(HMENU__* p0, uint p1, uint p2);


    /// <summary>
    /// Registers control p1 with the resizer together with the anchor handles and four int
    /// settings.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResizerAddControl(CResizer* p0, HWND__* p1, HWND__* p2, int p3, int p4, int p5, int p6, HWND__* p7);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResizerSetControlRect(CResizer* p0, HWND__* p1, CRect p2);


    /// <summary>
    /// Sets slider limits p1 to p2 with redraw p3; OnInitMainDlg sets 1 to 100.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetSliderRange(CSliderCtrl* p0, int p1, int p2, int p3);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetStatusPaneInfo(CStatusBar* p0, int p1, uint p2, uint p3, int p4);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void GetStatusPaneInfo(CStatusBar* p0, int p1, uint* p2, uint* p3, int* p4);


    /// <summary>
    /// Inserts column p1 titled p2 with format p3 and width p4.
    /// </summary>
    [DllImport("*", EntryPoint = "#7371", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int InsertListColumn(CListCtrl* p0, int p1, ushort* p2, int p3, int p4, int p5);


    [DllImport("*", EntryPoint = "#10319", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetWindowStyleFlag(CWnd* p0, int p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void CalcWindowPosition(CWnd* p0, uint p1, uint p2, uint p3, uint p4, tagRECT* p5, tagRECT* p6, int p7);


    /// <summary>
    /// Loads the toolbar from a resource id passed as a pointer by LoadToolBarResource.
    /// </summary>
    [DllImport("*", EntryPoint = "#10393", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int LoadToolBarBitmap(CToolBar* p0, ushort* p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetStatusPaneWidths(CStatusBar* p0, uint* p1, int p2);


    /// <summary>
    /// Inserts a menu item at p1 with flags p2, id p3 and text p4.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "InsertMenuW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int InsertMenuW(HMENU__* p0, uint p1, uint p2, uint p3, ushort* p4);


    [DllImport("user32.dll", EntryPoint = "GetMenuItemCount", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetMenuItemCount(HMENU__* p0);


    /// <summary>
    /// Wraps a raw menu handle in an MFC CMenu object.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CMenu* GetCMenuFromHandle(HMENU__* p0);


    [DllImport("user32.dll", EntryPoint = "GetSystemMenu", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HMENU__* GetSystemMenu(HWND__* p0, int p1);


    /// <summary>
    /// Builds into p0 a text for the knowledge base path p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* GetQKBDescription(CString* p0, ushort* p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetAtStringArrayW(CStringArray* p0, int p1, ushort* p2);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void SetStringBufferLength(CSimpleString* p0, int p1);


    /// <summary>
    /// Writes value p2 under key p1 to the ini file p0.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int dfWriteIniFile(ushort* p0, ushort* p1, ushort* p2);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void RemoveAllObjects(CObList* p0);


    /// <summary>
    /// Closes the session; the last call OnDestroyMainDlg makes.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_close(df_session_info_* p0);


    /// <summary>
    /// Finds the list position holding object p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern __POSITION* FindObjectPosition(CObList* p0, CObject* p1);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_parent_locale_nonloaded_get_from_file(df_session_info_* p0, sbyte* p1, sbyte* p2);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_locale_description_get_by_code(df_session_info_* p0, uint p1, sbyte* p2);


    /// <summary>
    /// Writes the code of the locale with ISO name p1 to p2.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int df_locale_code_get_by_iso_name(df_session_info_* p0, sbyte* p1, uint* p2);


    /// <summary>
    /// During saving, fails the exchange when the text in p1 is longer than p2 characters.
    /// </summary>
    [DllImport("mfc42u.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DDV_MaxChars(CDataExchange* p0, CString* p1, int p2);


    /// <summary>
    /// Moves a check box state to or from an int member.
    /// </summary>
    [DllImport("mfc42u.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DDX_Check(CDataExchange* p0, int p1, int* p2);


    /// <summary>
    /// OnInitMainDlg loads table 131 with this and keeps it at byte 836 of the dialog.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HACCEL__* LoadAcceleratorsW(HINSTANCE__* p0, ushort* p1);


    /// <summary>
    /// Loads icon p1 from module p0; LoadAppIcon picks the module with AfxFindResourceHandle.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HICON__* LoadIconW(HINSTANCE__* p0, ushort* p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ResetSlider(CSliderCtrl* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DestroyDragDropList(CDragDropList* p0);


    /// <summary>
    /// Constructs the drag and drop list object in place.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CDragDropList* ConstructDragDropList(CDragDropList* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void FreeObList(CObList* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CObList* GetObListAt(CObList* p0, int p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DestroyDlgStatusBar(CDlgStatusBar* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CDlgStatusBar* GetDlgStatusBarBase(CDlgStatusBar* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DestroyToolBar(CToolBar* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CToolBar* GetToolBarBase(CToolBar* p0);


    [DllImport("*", EntryPoint = "#8224", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void DestroyResizer(CResizer* p0);


    [DllImport("*", EntryPoint = "#8228", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CResizer* GetResizerBase(CResizer* p0);


    /// <summary>
    /// The About dialog's help and lib check handlers end here.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ShowLibCheck_Customize();


    /// <summary>
    /// Passes the current message to default window processing; several empty-looking handlers
    /// below do only this.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int Default(CWnd* p0);


    [DllImport("user32.dll", EntryPoint = "LoadCursorW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HICON__* LoadCursorW(HINSTANCE__* p0, ushort* p1);


    /// <summary>
    /// Finds which module holds resource p0 of type p1.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HINSTANCE__* AfxFindResourceHandle(ushort* p0, ushort* p1);


    [DllImport("user32.dll", EntryPoint = "SetCursor", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HICON__* SetCursor(HICON__* p0);


    /// <summary>
    /// Takes the point by value; RectContainsPoint casts a CRect for it.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int PtInRect(tagRECT* p0, tagPOINT p1);


    [DllImport("user32.dll", EntryPoint = "GetCursorPos", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetCursorPos(tagPOINT* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int SetDCMapMode(CDC* p0, int p1);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int IsWindowEnabledState(CWnd* p0);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void GetAboutText(CString* p0);


    /// <summary>
    /// Returns the version as a wide string.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* dfGetVersion();


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetStringLength(CSimpleString* p0);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int ResizeStringBuffer(CString* p0, uint p1);


    /// <summary>
    /// Loaded from KERNELBASE. With a null output buffer and size 0 it returns the wide length
    /// needed, which ConvertAnsiToWide uses on its retry.
    /// </summary>
    [DllImport("KERNELBASE", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, ushort* p4, int p5);


    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CGdiObject* GetCGdiObjectFromHandle(void* p0);


    /// <summary>
    /// Copies up to p1 bytes about GDI object p0 into p2; GetFontLogFont asks for 92.
    /// </summary>
    [DllImport("*", EntryPoint = "#3249", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int GetObjectW(void* p0, int p1, void* p2);


    [DllImport("Gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern HBRUSH__* CreateSolidBrush(uint p0);


    /// <summary>
    /// ThrowIfFailed calls this for the out-of-memory code only.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowMemoryException();


    /// <summary>
    /// ThrowIfFailed calls this for every other code.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowOleException(int p0);


    /// <summary>
    /// Ties a string to the string manager p1.
    /// </summary>
    [DllImport("*", EntryPoint = "#1118", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CSimpleString* AttachStringManager(CSimpleString* p0, IAtlStringMgr* p1);


    /// <summary>
    /// Returns the MFC string manager; GetStringManagerInstance forwards to it.
    /// </summary>
    [DllImport("mfc42u.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern IAtlStringMgr* AfxGetStringManager();


    /// <summary>
    /// Ends direct writing to a string buffer.
    /// </summary>
    [DllImport("*", EntryPoint = "#1183", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void ReleaseStringBuffer(CSimpleString* p0);


    /// <summary>
    /// Byte length of a BSTR without its terminator; AssignBstr and CopyBstr copy exactly that many
    /// bytes.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern uint SysStringByteLen(ushort* p0);


    /// <summary>
    /// Allocates a BSTR of the given byte length from p0.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern ushort* SysAllocStringByteLen(sbyte* p0, uint p1);


    /// <summary>
    /// Copies one VARIANT into another; the destination must be a valid VARIANT, which
    /// AssignVariant ensures by setting its type to 0 first.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);


    /// <summary>
    /// Native code in this image, like _wWinMainCRTStartup.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _getFiberPtrId();


    /// <summary>
    /// Ends the process with runtime error p0.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _amsg_exit(int p0);


    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();


    [DllImport("KERNEL32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void Sleep(uint p0);


    /// <summary>
    /// LoadModule passes the failure text held in the handle slot together with the exception.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ReportManagedError(string p0, Exception p1);


    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ReportErrorMessage(string p0);


    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void ReportUnhandledError();


    /// <summary>
    /// OnLoadFailure uses this to attach a cleanup exception to the exception that started the
    /// failure instead of losing one of them.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AddSuppressedException(Exception p0, Exception p1);


    /// <summary>
    /// SetUnloadRegistrationFailure registers OnAppDomainExit through this.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void RegisterExitHandler(EventHandler p0);


    /// <summary>
    /// Native runtime teardown; ExitCleanup calls it only when native init had run.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _cexit();


    /// <summary>
    /// Frame unwind filter for the exception record p0.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);


    /// <summary>
    /// Ends the process the way an unhandled C++ exception does.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void terminate();


    /// <summary>
    /// _initatexit_m and _initatexit_app_domain store their table addresses in this encoded form;
    /// _decode_pointer reverses it.
    /// </summary>
    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void* _encode_pointer(void* p0);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void* _decode_pointer(void* p0);


    [DllImport("*", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern void* _encoded_null();


    /// <summary>
    /// Binds control 1023 to the CString at byte 128 of the add-rule dialog and control 1022 to the
    /// one at byte 132; the two members are 4 bytes apart because each CString is one pointer.
    /// These offsets must match the native object layout.
    /// </summary>
    internal unsafe static void DoDataExchangeAddRule(CAddRule* _p_, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1023, (CString*)((byte*)_p_ + 128UL));
        DDX_Text(pDX, 1022, (CString*)((byte*)_p_ + 132UL));
    }


    /// <summary>
    /// Ignores the instance and returns the class-wide message map, so every add-rule dialog shares
    /// one table; the other GetMessageMap helpers work the same way.
    /// </summary>
    internal unsafe static AFX_MSGMAP* GetMessageMapAddRule(CAddRule* _p_)
    {
        return GetThisMessageMapAddRule();
    }


    /// <summary>
    /// The pattern and replacement change notifications both route to UpdateAddRuleFields, so a
    /// change to either field runs the same refresh.
    /// </summary>
    internal unsafe static void OnChangePatternAddRule(CAddRule* _p_)
    {
        UpdateAddRuleFields(_p_);
    }


    internal unsafe static void OnChangeReplacementAddRule(CAddRule* _p_)
    {
        UpdateAddRuleFields(_p_);
    }


    /// <summary>
    /// Opens help on the dialog's own window with the _addRuleHelpTopic field and returns 1 so MFC
    /// treats the help request as handled.
    /// </summary>
    internal unsafe static int OnHelpInfoAddRule(CAddRule* _p_, tagHELPINFO* pHelpInfo)
    {
        DisplayNewHTMLHelp(GetSafeHwnd((CWnd*)_p_), _addRuleHelpTopic);
        return 1;
    }


    /// <summary>
    /// Passes a numeric template id where a name pointer is expected: the id is cut to 16 bits and
    /// then cast to a pointer, so id 102 arrives as address 102. An id above 65535 would lose its
    /// high bits.
    /// </summary>
    internal unsafe static int CreateDialogById(CDialog* _p_, uint nIDTemplate, CWnd* pParentWnd)
    {
        return CreateDialogParam(_p_, (ushort*)(ushort)nIDTemplate, pParentWnd);
    }


    /// <summary>
    /// Reads the window handle at byte 32 of the MFC window object and enables it; there is no null
    /// check, so the object must be valid. EnableWindowFalse is the same call with 0.
    /// </summary>
    internal unsafe static void EnableWindowTrue(CWnd* _p_)
    {
        EnableWindow((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1);
    }


    internal unsafe static void EnableWindowFalse(CWnd* _p_)
    {
        EnableWindow((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 0);
    }


    /// <summary>
    /// Unlike most helpers here it accepts a null object and returns a null handle; otherwise it
    /// reads the 32-bit handle at byte 32.
    /// </summary>
    internal unsafe static HWND__* GetSafeHwnd(CWnd* _p_)
    {
        HWND__* num;
        if (_p_ != null)
        {
            num = (HWND__*)(*(int*)((byte*)_p_ + 32UL));
        }
        else
        {
            num = null;
        }

        return num;
    }


    /// <summary>
    /// Sends message 1025 with the control id in wParam; OnCommandHelp sends the same message with
    /// id 1014.
    /// </summary>
    internal unsafe static void SetDefID(CDialog* _p_, uint nID)
    {
        SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1025, nID, 0);
    }


    internal unsafe static int MessageBoxFromWindow(CWnd* _p_, ushort* lpszText, ushort* lpszCaption, uint nType)
    {
        return MessageBoxText(_p_, lpszText, lpszCaption, nType);
    }


    /// <summary>
    /// Converts a rectangle of left, top, right, bottom ints into the position and size MoveWindow
    /// takes. Example: left 10, top 20, right 110, bottom 70 moves to (10, 20) with width 100 and
    /// height 50.
    /// </summary>
    internal unsafe static void MoveWindowFromRect(CWnd* _p_, tagRECT* lpRect, int bRepaint)
    {
        int left = *(int*)lpRect;
        int top = *(int*)((byte*)lpRect + 4);
        MoveWindow(_p_, left, top, *(int*)((byte*)lpRect + 8) - left, *(int*)((byte*)lpRect + 12) - top, bRepaint);
    }


    internal unsafe static void GetWindowRectFromWnd(CWnd* _p_, tagRECT* lpRect)
    {
        GetWindowRect((HWND__*)(*(int*)((byte*)_p_ + 32UL)), lpRect);
    }


    /// <summary>
    /// Reinterprets the CRect pointer as a RECT pointer, which works because both hold the same
    /// four ints in the same order; nothing is copied.
    /// </summary>
    internal unsafe static tagRECT* CRectToRect(CRect* _p_)
    {
        return (tagRECT*)_p_;
    }


    internal unsafe static void GetClientRectFromWnd(CWnd* _p_, tagRECT* lpRect)
    {
        GetClientRect((HWND__*)(*(int*)((byte*)_p_ + 32UL)), lpRect);
    }


    internal unsafe static CRect* CRectAsRect(CRect* _p_)
    {
        return _p_;
    }


    internal unsafe static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }


    /// <summary>
    /// MFC GDI wrappers keep their handle at byte 4; a null wrapper gives a null handle rather than
    /// a failed read.
    /// </summary>
    internal unsafe static void* GetGdiObjectHandle(CGdiObject* _p_)
    {
        void* result;
        if (_p_ != null)
        {
            result = (void*)(*(int*)((byte*)_p_ + 4UL));
        }
        else
        {
            result = null;
        }

        return result;
    }


    /// <summary>
    /// Reads the font handle at byte 4 of the CFont, with null for a null font, and sends message
    /// 48 with the handle in wParam and the redraw flag in lParam. A null CFont therefore sends a
    /// null handle instead of failing.
    /// </summary>
    internal unsafe static void SetFontForWindow(CWnd* _p_, CFont* pFont, int bRedraw)
    {
        void* result;
        if (pFont != null)
        {
            result = (void*)(*(int*)((byte*)pFont + 4UL));
        }
        else
        {
            result = null;
        }

        SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 48, (uint)result, bRedraw);
    }


    /// <summary>
    /// Creates the font from the LOGFONTW and attaches the new handle to the wrapper in one step;
    /// the result is what AttachGdiObject returns.
    /// </summary>
    internal unsafe static int CreateFontFromLogFont(CFont* _p_, tagLOGFONTW* lpLogFont)
    {
        return AttachGdiObject((CGdiObject*)_p_, (void*)CreateFontIndirectW(lpLogFont));
    }


    /// <summary>
    /// Plain windows bind no controls, so their data exchange has nothing to do; each dialog has
    /// its own exchange routine.
    /// </summary>
    internal unsafe static void DoDataExchangeWnd(CWnd* _p_, CDataExchange* pDX)
    {
    }


    /// <summary>
    /// Returns its argument unchanged; the four object hooks after it have empty bodies, so
    /// validity checks, serialization and dumps do nothing for these objects.
    /// </summary>
    internal unsafe static CObject* GetObjectSelf(CObject* _p_)
    {
        return _p_;
    }

    internal unsafe static void AssertValidObject(CObject* _p_)
    {
    }

    internal unsafe static void SerializeObject(CObject* _p_, CArchive* ar)
    {
    }

    internal unsafe static void DumpObjectStub(CObject* _p_)
    {
    }

    internal unsafe static void DumpObject(CObject* _p_, CDumpContext* dc)
    {
    }

    /// <summary>
    /// Binds three text controls to consecutive CString members at bytes 128, 132 and 136 and
    /// attaches two control wrappers at 140 and 224, which leaves 84 bytes for the first embedded
    /// control object.
    /// </summary>
    internal unsafe static void DoDataExchangeBatchTest(CBatchTest* _p_, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1028, (CString*)((byte*)_p_ + 128UL));
        DDX_Text(pDX, 1024, (CString*)((byte*)_p_ + 132UL));
        DDX_Text(pDX, 1026, (CString*)((byte*)_p_ + 136UL));
        DDX_Control(pDX, 1036, (CWnd*)((byte*)_p_ + 140UL));
        DDX_Control(pDX, 1037, (CWnd*)((byte*)_p_ + 224UL));
    }


    internal unsafe static AFX_MSGMAP* GetMessageMapBatchTest(CBatchTest* _p_)
    {
        return GetThisMessageMapBatchTest();
    }


    /// <summary>
    /// When the byte at 117 is nonzero, closing only sets the byte at 116 to 1 and the dialog stays
    /// open; otherwise it cancels the dialog. A close while 117 is set is thus recorded as a
    /// request rather than acted on.
    /// </summary>
    internal unsafe static void OnCloseBatchTest(CBatchTest* _p_)
    {
        if (*(byte*)((byte*)_p_ + 117UL) != 0)
        {
            *(sbyte*)((byte*)_p_ + 116UL) = 1;
        }
        else
        {
            OnCancelDialog((CDialog*)_p_);
        }
    }


    internal unsafe static int OnHelpInfoBatchTest(CBatchTest* _p_, tagHELPINFO* pHelpInfo)
    {
        DisplayNewHTMLHelp(GetSafeHwnd((CWnd*)_p_), _batchTestHelpTopic);
        return 1;
    }


    /// <summary>
    /// UpdateData with 1 runs first so the members at 128 to 136 hold what the user typed before
    /// RunBatchTest reads them.
    /// </summary>
    internal unsafe static void OnRunBatchTest(CBatchTest* _p_)
    {
        UpdateData((CWnd*)_p_, 1);
        RunBatchTest(_p_);
    }


    /// <summary>
    /// Message 326 on the combo's handle; the count comes straight from the control, so it includes
    /// items added by AddComboString.
    /// </summary>
    internal unsafe static int GetComboCount(CComboBox* _p_)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 326, 0, 0);
    }


    /// <summary>
    /// A CTimeSpan is one 64-bit value at offset 0; this getter reads it and SetTimeSpanTicks
    /// overwrites it and returns the same object for chaining.
    /// </summary>
    internal unsafe static long GetTimeSpanTicks(CTimeSpan* _p_)
    {
        return *(long*)_p_;
    }


    internal unsafe static CTimeSpan* SetTimeSpanTicks(CTimeSpan* _p_, long time)
    {
        *(long*)_p_ = time;
        return _p_;
    }

    /// <summary>
    /// Reads the application pointer from byte 4 of the module state as a 32-bit int, the width
    /// every pointer field has in this class.
    /// </summary>
    internal unsafe static CWinApp* AfxGetApp()
    {
        return (CWinApp*)(*(int*)((byte*)AfxGetModuleState() + 4UL));
    }


    /// <summary>
    /// Starts the wait cursor on the application object rather than on the CWaitCursor, and returns
    /// the CWaitCursor unchanged; DeleteWaitCursor is the matching end.
    /// </summary>
    internal unsafe static CWaitCursor* BeginWaitCursor(CWaitCursor* _p_)
    {
        BeginCmdTargetWaitCursor((CCmdTarget*)AfxGetApp());
        return _p_;
    }


    internal unsafe static CTime* SetTimeTicks(CTime* _p_, long time)
    {
        *(long*)_p_ = time;
        return _p_;
    }


    /// <summary>
    /// _time64 gets a null pointer, so the time reaches the object only through the return value,
    /// stored in the 64-bit field at offset 0.
    /// </summary>
    internal unsafe static CTime* SetTimeNow(CTime* _p_)
    {
        *(long*)_p_ = _time64(null);
        return _p_;
    }


    /// <summary>
    /// Each combo helper is one message on the handle at byte 32: 336 reads item data, 327 the
    /// selection, 334 sets the selection, 337 stores item data passed in lParam, and 323 appends a
    /// string whose pointer travels in lParam.
    /// </summary>
    internal unsafe static uint GetComboItemData(CComboBox* _p_, int nIndex)
    {
        return (uint)SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 336, (uint)nIndex, 0);
    }


    internal unsafe static int GetComboCurSel(CComboBox* _p_)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 327, 0, 0);
    }


    internal unsafe static int SetComboCurSel(CComboBox* _p_, int nSelect)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 334, (uint)nSelect, 0);
    }


    internal unsafe static int SetComboItemData(CComboBox* _p_, int nIndex, uint dwItemData)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 337, (uint)nIndex, (int)dwItemData);
    }


    internal unsafe static int AddComboString(CComboBox* _p_, ushort* lpszString)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 323, 0, (int)lpszString);
    }


    /// <summary>
    /// Passes the second string's wide buffer to CompareString with the first string as the object,
    /// so the sign of the result follows CompareString.
    /// </summary>
    internal unsafe static int CompareStringObjects(CString* pstr1, CString* pstr2)
    {
        return CompareString(pstr1, GetStringBufferW((CSimpleString*)pstr2));
    }


    /// <summary>
    /// Opens an engine session with no options; the handle is written to *handle, which
    /// OnInitMainDlg stores at byte 116 of the dialog.
    /// </summary>
    internal unsafe static int InitBFEdit(df_session_info_** handle)
    {
        return InitBFEditWithOptions(handle, null);
    }


    /// <summary>
    /// True only when CompareString gives exactly 0; StringsEqualCase further down makes the same
    /// call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringsEqual(CString* str1, CString* str2)
    {
        return CompareString(str1, GetStringBufferW((CSimpleString*)str2)) == 0;
    }


    /// <summary>
    /// The element block pointer sits at byte 4 of the array object and the count at byte 8.
    /// </summary>
    internal unsafe static CString* GetStringArrayData(CStringArray* _p_)
    {
        return (CString*)(*(int*)((byte*)_p_ + 4UL));
    }


    /// <summary>
    /// Checks the index against the count at byte 8, then returns base plus index times 4, since
    /// each CString is one 4-byte pointer. Example: base 0x1000 and index 3 give 0x100C. A negative
    /// index or one not below the count goes to AfxThrowInvalidArgException, and the null after it
    /// is reached only if that call returns.
    /// </summary>
    internal unsafe static CString* GetStringAtIndex(CStringArray* _p_, int nIndex)
    {
        if (nIndex >= 0)
        {
            int num = *(int*)((byte*)_p_ + 8UL);
            if (num > nIndex)
            {
                int num2 = *(int*)((byte*)_p_ + 4UL);
                return (CString*)(nIndex * 4 + num2);
            }
        }

        AfxThrowInvalidArgException();
        return null;
    }


    /// <summary>
    /// Same check and address arithmetic as GetStringAtIndex.
    /// </summary>
    internal unsafe static CString* GetStringAtIndexRef(CStringArray* _p_, int nIndex)
    {
        if (nIndex >= 0)
        {
            int num = *(int*)((byte*)_p_ + 8UL);
            if (num > nIndex)
            {
                int num2 = *(int*)((byte*)_p_ + 4UL);
                return (CString*)(nIndex * 4 + num2);
            }
        }

        AfxThrowInvalidArgException();
        return null;
    }


    internal unsafe static int GetStringArraySize(CStringArray* _p_)
    {
        return *(int*)((byte*)_p_ + 8UL);
    }


    /// <summary>
    /// Uses the current count as the target index, so the new element follows the last one and its
    /// index is returned; with 5 elements it writes index 5 and returns 5.
    /// </summary>
    internal unsafe static int AddStringToArray(CStringArray* _p_, CString* newElement)
    {
        int num = *(int*)((byte*)_p_ + 8UL);
        SetAtStringArray(_p_, num, newElement);
        return num;
    }


    /// <summary>
    /// Removes from index 0 with a count of -1, passed to RemoveAtStringArray as given.
    /// </summary>
    internal unsafe static void RemoveAllStrings(CStringArray* _p_)
    {
        RemoveAtStringArray(_p_, 0, -1);
    }


    internal unsafe static int MessageBox(HWND__* hWnd, ushort* lpText, ushort* lpCaption, uint uType)
    {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }


    internal unsafe static AFX_MSGMAP* GetMessageMapApp(CPhonetXEditorApp* _p_)
    {
        return GetThisMessageMapApp();
    }


    internal unsafe static void InitInstanceApp(CPhonetXEditorApp* _p_)
    {
        InitInstance((CWinApp*)_p_);
    }


    /// <summary>
    /// Shutdown runs in order: licenses are freed, a 16-byte singleton is allocated and
    /// initialized, the auto singleton is released, dfShutdownApp runs, and the base ExitInstance
    /// supplies the return value. A null allocation skips construction and passes null to
    /// ReleaseAutoSingleton.
    /// </summary>
    internal unsafe static int ExitInstanceApp(CPhonetXEditorApp* _p_)
    {
        FreeLicenses();
        BlueFusionSingleton* memory = (BlueFusionSingleton*)AllocateMemory(16U);
        bool constructed = false;
        BlueFusionSingleton* singleton;
        try
        {
            if (memory != null)
            {
                singleton = GetBlueFusionInstance(memory);
            }
            else
            {
                singleton = null;
            }

            // Reached only when construction returns normally; if GetBlueFusionInstance throws,
            // the flag stays false and the finally block deletes the raw block so it is not lost.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }

        ReleaseAutoSingleton((DfbAutoSingleton*)singleton);
        dfShutdownApp();
        return ExitInstance((CWinApp*)_p_);
    }


    /// <summary>
    /// AllocateObject and FreeObject form a matched pair: memory from AllocateMemory is released
    /// with delete.
    /// </summary>
    internal static unsafe void* AllocateObject(uint nSize)
    {
        return AllocateMemory(nSize);
    }


    internal static unsafe void FreeObject(void* p)
    {
        delete(p);
    }


    internal unsafe static void DoDataExchangeAboutDlg(CAboutDlg* _p_, CDataExchange* pDX)
    {
    }


    internal unsafe static AFX_MSGMAP* GetMessageMapAboutDlg(CAboutDlg* _p_)
    {
        return GetThisMessageMapAboutDlg();
    }


    /// <summary>
    /// F1 help and the lib check button both end in ShowLibCheck_Customize, so the About dialog has
    /// no help topic of its own.
    /// </summary>
    internal unsafe static int OnHelpInfoAboutDlg(CAboutDlg* _p_, tagHELPINFO* pHelpInfo)
    {
        ShowLibCheckFromAbout(_p_);
        return 1;
    }


    internal unsafe static void OnLibCheckAboutDlg(CAboutDlg* _p_)
    {
        ShowLibCheckFromAbout(_p_);
    }


    internal unsafe static void ShowLibCheckFromAbout(CAboutDlg* _p_)
    {
        ShowLibCheck_Customize();
    }


    /// <summary>
    /// Attaches the list control at byte 640 and the slider at 740, binds three check boxes to ints
    /// at 608, 612 and 616, and five text boxes to CString members from 620 to 636. These offsets
    /// are shared with every other main dialog handler below.
    /// </summary>
    internal unsafe static void DoDataExchangeMainDlg(CPhonetXEditorDlg* _p_, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1000, (CWnd*)((byte*)_p_ + 640UL));
        DDX_Control(pDX, 1005, (CWnd*)((byte*)_p_ + 740UL));
        DDX_Check(pDX, 1008, (int*)((byte*)_p_ + 608UL));
        DDX_Check(pDX, 1006, (int*)((byte*)_p_ + 612UL));
        DDX_Check(pDX, 1007, (int*)((byte*)_p_ + 616UL));
        DDX_Text(pDX, 1010, (CString*)((byte*)_p_ + 620UL));
        DDX_Text(pDX, 1003, (CString*)((byte*)_p_ + 624UL));
        DDX_Text(pDX, 1011, (CString*)((byte*)_p_ + 628UL));
        DDX_Text(pDX, 1002, (CString*)((byte*)_p_ + 632UL));
        // Taken once so DDV_MaxChars checks the same member DDX_Text just filled; it rejects more
        // than 3 characters when saving, and OnSpinCountChanged reads this member as a number.
        CString* pValue = (CString*)((byte*)_p_ + 636UL);
        DDX_Text(pDX, 1018, pValue);
        DDV_MaxChars(pDX, pValue, 3);
    }


    internal unsafe static AFX_MSGMAP* GetMessageMapMainDlg(CPhonetXEditorDlg* _p_)
    {
        return GetThisMessageMapMainDlg();
    }


    /// <summary>
    /// Creates the dialog from template 102 with no parent, through CreateDialogById, instead of
    /// running it modally.
    /// </summary>
    internal unsafe static int CreateMainDialog(CPhonetXEditorDlg* _p_)
    {
        return CreateDialogById((CDialog*)_p_, 102, null);
    }


    /// <summary>
    /// Always runs the cursor's cleanup and frees the memory only when bit 0 of flags is set: flags
    /// 0 ends an embedded object, flags 1 ends and deletes a heap one. The pointer is returned
    /// either way.
    /// </summary>
    internal static unsafe void* DeleteWaitCursor(CWaitCursor* _p_, uint flags)
    {
        DestroyWaitCursor(_p_);
        if ((flags & 1) != 0)
        {
            delete(_p_);
        }

        return _p_;
    }


    /// <summary>
    /// The icon handle OnInitMainDlg loads is kept at byte 832.
    /// </summary>
    internal unsafe static HICON__* GetMainDlgIcon(CPhonetXEditorDlg* _p_)
    {
        return (HICON__*)(*(int*)((byte*)_p_ + 832UL));
    }


    /// <summary>
    /// Order matters: base init, icons and accelerators, list columns and slider range, then the
    /// engine session, whose handle is stored at byte 116 before any engine call that can fail. The
    /// knowledge base path comes from the CString at byte 136 and the rule file path from byte 132.
    /// If setting the path fails, the dialog shows the engine error and cancels before any lock is
    /// created.
    /// </summary>
    internal unsafe static void OnInitMainDlg(CPhonetXEditorDlg* _p_)
    {
        OnInitDialog((CDialog*)_p_);
        // The same icon is set as both big (1) and small (0) icon, and its handle is kept at byte
        // 832 for GetMainDlgIcon.
        HICON__* icon = LoadAppIcon(AfxGetApp(), 128);
        *(int*)((byte*)_p_ + 832UL) = (int)icon;
        SetWindowIcon((CWnd*)_p_, icon, 1);
        SetWindowIcon((CWnd*)_p_, icon, 0);
        *(int*)((byte*)_p_ + 836UL) = (int)LoadAcceleratorsW(AfxGetResourceHandle(), (ushort*)131);
        CListCtrl* list = (CListCtrl*)((byte*)_p_ + 640UL);
        // fixed pins the two string literals so their character pointers stay valid during the
        // InsertListColumn calls; both columns are 180 wide.
        fixed (char* pattern = "Pattern", replacement = "Replacement")
        {
            InsertListColumn(list, 0, (ushort*)pattern, 0, 180, -1);
            InsertListColumn(list, 1, (ushort*)replacement, 0, 180, -1);
        }

        // The same 1 to 100 limits OnSpinCountChanged clamps to.
        SetSliderRange((CSliderCtrl*)((byte*)_p_ + 740UL), 1, 100, 1);
        df_session_info_* session;
        // The session is stored in the dialog right away, so OnDestroyMainDlg can close it even
        // when this method returns early.
        InitBFEdit(&session);
        *(int*)((byte*)_p_ + 116UL) = (int)session;
        DfbString text;
        // One DfbString serves both paths: first the knowledge base path, then the rule file; each
        // exit path frees it once.
        ConstructDfbString(&text);
        AssignDfbString(&text, GetStringBufferW((CSimpleString*)((byte*)_p_ + 136UL)));
        // A nonzero result is a failure: the text is freed, the engine's error is shown, and the
        // dialog is cancelled.
        if (df_qkb_path_set(session, GetDfbStringBuffer(&text)) != 0)
        {
            FreeDfbString(&text);
            ShowEngineError((CWnd*)_p_, session);
            OnCancelDialog((CDialog*)_p_);
            return;
        }

        df_lock* lockHandle;
        // The lock is stored at byte 124, where OnDestroyMainDlg picks it up for close and free.
        df_lock_init(session, &lockHandle);
        *(int*)((byte*)_p_ + 124UL) = (int)lockHandle;
        AssignDfbString(&text, GetStringBufferW((CSimpleString*)((byte*)_p_ + 132UL)));
        // A 0 result means the rule file was opened for editing; the outcome is kept at byte 122,
        // where ValidateAndSave picks saving in place or Save As.
        bool exists = df_phonetx_edit(session, GetDfbStringBuffer(&text), lockHandle) == 0;
        FreeDfbString(&text);
        *(sbyte*)((byte*)_p_ + 122UL) = (sbyte)(exists ? 1 : 0);
        // Two 256-byte stack buffers receive narrow text from the engine; they hold locale name
        // and description first and then each rule's pattern and replacement.
        sbyte* iso = stackalloc sbyte[256];
        sbyte* description = stackalloc sbyte[256];
        CComboBox* combo = (CComboBox*)GetDlgItem((CWnd*)_p_, 1002);
        ResetContent(combo);
        CString wide;
        // Locale codes are tried from 1 upward until the engine returns nonzero, so the combo
        // lists codes 1 to n in order and stops at the first code with no name.
        for (uint code = 1; df_locale_iso_name_get_by_code(session, code, iso) == 0; code++)
        {
            ToWideString(&wide, iso);
            AddComboString(combo, GetStringBufferW((CSimpleString*)&wide));
            ReleaseString(&wide);
        }

        // Only an existing file fills the locale fields at 632 and 628 and the rule list; a new
        // file starts empty.
        if (exists)
        {
            uint code, count;
            df_phonetx_edit_locale_info_get(session, iso, description, &code);
            AssignAnsiString((CString*)((byte*)_p_ + 632UL), iso);
            AssignAnsiString((CString*)((byte*)_p_ + 628UL), description);
            df_phonetx_edit_rule_count_get(session, &count);
            // Rule i is read as pattern, replacement and two ints, widened into CString
            // temporaries, inserted at row i, and both temporaries are released before the next
            // pass.
            for (uint i = 0; i < count; i++)
            {
                int flags, times;
                df_phonetx_edit_rule_get(session, i, iso, description, &flags, &times);
                CString pattern;
                ToWideString(&pattern, iso);
                ToWideString(&wide, description);
                InsertRuleRow(list, (int)i, GetStringBufferW((CSimpleString*)&pattern), GetStringBufferW((CSimpleString*)&wide), flags, times);
                ReleaseString(&pattern);
                ReleaseString(&wide);
            }

            // Frees the engine's edit copy once every rule has been copied into the list.
            df_phonetx_edit_free(session);
            if (count > 0)
            {
                // Selects row 0 when rules exist, so LoadSelectedRule below has a current rule to
                // show.
                SetListItemState(list, 0, 3, 3);
            }
        }

        LoadSelectedRule(_p_);
        UpdateControlStates(_p_);
        // A new file is marked modified from the start; a loaded file starts unmodified.
        SetModified(_p_, !exists);
    }


    /// <summary>
    /// Releases engine resources in reverse order of creation: close the opened file with its lock,
    /// free the lock, then close the session. The lock is used only when the session is non-null,
    /// and both stored handles are zeroed afterwards, so a second call does nothing.
    /// </summary>
    internal unsafe static void OnDestroyMainDlg(CPhonetXEditorDlg* _p_)
    {
        df_session_info_* session = (df_session_info_*)(*(int*)((byte*)_p_ + 116UL));
        df_lock* lockHandle = (df_lock*)(*(int*)((byte*)_p_ + 124UL));
        if (session != null)
        {
            if (lockHandle != null)
            {
                df_phonetx_close(session, lockHandle);
                df_lock_free(session, lockHandle);
            }

            df_close(session);
        }

        *(int*)((byte*)_p_ + 116UL) = 0;
        *(int*)((byte*)_p_ + 124UL) = 0;
    }


    /// <summary>
    /// Decides whether the list may move the selection away from a row, writing 1 to *pResult to
    /// block it.
    /// </summary>
    internal unsafe static void OnNotifyListChanging(CPhonetXEditorDlg* _p_, tagNMHDR* pNMHDR, int* pResult)
    {
        *pResult = 0;
        // Acts only when bit 8 is set in the int at byte 28 and the new state at byte 20 is 0,
        // that is a row losing all its state bits.
        if ((*(int*)((byte*)pNMHDR + 28UL) & 8) != 0)
        {
            if (*(int*)((byte*)pNMHDR + 20UL) == 0)
            {
                int oldState = *(int*)((byte*)pNMHDR + 24UL);
                // With bit 1 in the old state at byte 24, a failed CommitCurrentRule blocks the
                // change. Old state 3 takes this branch only, so no message is posted for it.
                if ((oldState & 1) != 0)
                {
                    if (!CommitCurrentRule(_p_))
                    {
                        *pResult = 1;
                    }
                }
                else if ((oldState & 2) != 0 && !CommitCurrentRule(_p_))
                {
                    // With bit 2 and a failed commit, message 32771 is posted once: byte 123 is
                    // set so later failures do not post again until something clears it. The
                    // change is blocked either way.
                    if (*(byte*)((byte*)_p_ + 123UL) == 0)
                    {
                        *(sbyte*)((byte*)_p_ + 123UL) = 1;
                        PostMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 32771, 0, 0);
                    }

                    *pResult = 1;
                }
            }
        }
    }


    /// <summary>
    /// Reloads the editor fields and control states whenever bit 2 is in the new state at byte 20
    /// or the old state at byte 24, so gaining and losing that bit both refresh them.
    /// </summary>
    internal unsafe static void OnNotifySelectionChanged(CPhonetXEditorDlg* _p_, tagNMHDR* pNMHDR, int* pResult)
    {
        *pResult = 0;
        if ((*(int*)((byte*)pNMHDR + 28UL) & 8) != 0)
        {
            if ((*(int*)((byte*)pNMHDR + 20UL) & 2) != 0 || (*(int*)((byte*)pNMHDR + 24UL) & 2) != 0)
            {
                LoadSelectedRule(_p_);
                UpdateControlStates(_p_);
            }
        }
    }


    /// <summary>
    /// Any edit sets byte 120 and clears byte 121, then marks the document modified; the check and
    /// combo handlers below do exactly the same. ValidateAndSave refuses to save while byte 121 is
    /// nonzero, so an edit makes saving possible again.
    /// </summary>
    internal unsafe static void OnEditChangedSetDirty(CPhonetXEditorDlg* _p_)
    {
        *(sbyte*)((byte*)_p_ + 120UL) = 1;
        *(sbyte*)((byte*)_p_ + 121UL) = 0;
        SetModified(_p_, true);
    }


    internal unsafe static void OnCheckChangedSetDirty(CPhonetXEditorDlg* _p_)
    {
        *(sbyte*)((byte*)_p_ + 120UL) = 1;
        *(sbyte*)((byte*)_p_ + 121UL) = 0;
        SetModified(_p_, true);
    }


    internal unsafe static void OnComboChangedSetDirty(CPhonetXEditorDlg* _p_)
    {
        *(sbyte*)((byte*)_p_ + 120UL) = 1;
        *(sbyte*)((byte*)_p_ + 121UL) = 0;
        SetModified(_p_, true);
    }


    /// <summary>
    /// The bool from ValidateAndSave is dropped here; a refused save leaves the dialog as it was.
    /// </summary>
    internal unsafe static void OnSaveClicked(CPhonetXEditorDlg* _p_)
    {
        ValidateAndSave(_p_);
    }


    /// <summary>
    /// Saves in place directly, without the empty path and byte 121 checks that ValidateAndSave
    /// makes.
    /// </summary>
    internal unsafe static void OnApplyClicked(CPhonetXEditorDlg* _p_)
    {
        SaveRuleFile(_p_);
    }


    /// <summary>
    /// Returns false without saving when the file path at byte 132 is empty or byte 121 is nonzero.
    /// Otherwise a file that existed at startup (byte 122) is saved in place and a new one goes
    /// through Save As, and that save's result is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ValidateAndSave(CPhonetXEditorDlg* _p_)
    {
        if (IsStringEmpty((CSimpleString*)((byte*)_p_ + 132UL)))
        {
            return false;
        }

        if (*(byte*)((byte*)_p_ + 121UL) != 0)
        {
            return false;
        }

        if (*(byte*)((byte*)_p_ + 122UL) != 0)
        {
            return SaveRuleFile(_p_);
        }

        return SaveRuleFileAs(_p_);
    }


    /// <summary>
    /// Ignores drops whose target index at byte 12 is -1 and moves a row only after the current
    /// rule commits, so a rule that fails to commit blocks reordering. The drop point is copied
    /// from the ints at bytes 32 and 36 into a CPoint, and after the move byte 121 is cleared and
    /// the document marked modified.
    /// </summary>
    internal unsafe static void OnNotifyDragList(CPhonetXEditorDlg* _p_, tagNMHDR* pNMHDR, int* pResult)
    {
        *pResult = 0;
        if (*(int*)((byte*)pNMHDR + 12UL) != -1 && CommitCurrentRule(_p_))
        {
            CPoint point;
            *(int*)&point = *(int*)((byte*)pNMHDR + 32UL);
            *(int*)((byte*)&point + 4UL) = *(int*)((byte*)pNMHDR + 36UL);
            DragDropInsertAt((CDragDropList*)((byte*)_p_ + 640UL), *(int*)((byte*)pNMHDR + 12UL), point);
            *(sbyte*)((byte*)_p_ + 121UL) = 0;
            SetModified(_p_, true);
        }
    }


    /// <summary>
    /// Pulls control values into members, parses the count text at byte 636 and moves the slider to
    /// it, clamped to 1 to 100. The handle at byte 772 is the handle field (offset 32) of the
    /// slider embedded at 740. Examples: "0" or text that is not a number gives 1, "250" gives 100,
    /// "42" gives 42; the clamp changes only the slider, not the text member.
    /// </summary>
    internal unsafe static void OnSpinCountChanged(CPhonetXEditorDlg* _p_)
    {
        UpdateData((CWnd*)_p_, 1);
        int count = _wtoi(GetStringBufferW((CSimpleString*)((byte*)_p_ + 636UL)));
        if (count < 1)
        {
            SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 772UL)), 1029, 1, 1);
        }
        else if (count > 100)
        {
            SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 772UL)), 1029, 1, 100);
        }
        else
        {
            SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 772UL)), 1029, 1, count);
        }

        *(sbyte*)((byte*)_p_ + 120UL) = 1;
        *(sbyte*)((byte*)_p_ + 121UL) = 0;
        SetModified(_p_, true);
    }


    internal unsafe static void OnHelpButton(CPhonetXEditorDlg* _p_)
    {
        DisplayNewHTMLHelp(GetSafeHwnd((CWnd*)_p_), _mainHelpTopic);
    }


    internal unsafe static int OnHelpInfoMainDlg(CPhonetXEditorDlg* _p_, tagHELPINFO* pHelpInfo)
    {
        DisplayNewHTMLHelp(GetSafeHwnd((CWnd*)_p_), _mainHelpTopic);
        return 1;
    }


    /// <summary>
    /// Adds a rule and returns 0 as the message result.
    /// </summary>
    internal unsafe static int OnCommandAdd(CPhonetXEditorDlg* _p_, uint wParam, int lParam)
    {
        AddRule(_p_);
        return 0;
    }


    /// <summary>
    /// Sends the same message SetDefID uses, with id 1014, to the dialog's own handle.
    /// </summary>
    internal unsafe static int OnCommandHelp(CPhonetXEditorDlg* _p_, uint wParam, int lParam)
    {
        SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1025, 1014, 0);
        return 0;
    }


    /// <summary>
    /// Accelerators loaded in OnInitMainDlg get the first chance at each message; a matched key
    /// returns 1 and ends processing, otherwise the message goes to the dialog's normal
    /// translation. A null table at byte 836 skips the accelerator step.
    /// </summary>
    internal unsafe static int PreTranslateMainDlg(CPhonetXEditorDlg* _p_, tagMSG* pMsg)
    {
        HACCEL__* accelerators = (HACCEL__*)(*(int*)((byte*)_p_ + 836UL));
        if (accelerators != null && TranslateAcceleratorW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), accelerators, pMsg) != 0)
        {
            return 1;
        }

        return PreTranslateDialogMessage((CDialog*)_p_, pMsg);
    }


    /// <summary>
    /// Points the buffer field at offset 0 at the inline buffer from byte 4, which the
    /// ConvertAnsiToWide path treats as 128 wide characters, then converts with code page 3. Only
    /// longer text moves the pointer to the heap.
    /// </summary>
    internal unsafe static CA2W* InitFixedString(CA2W* _p_, sbyte* psz)
    {
        *(int*)_p_ = (int)((byte*)_p_ + 4);
        ConvertAnsiToWide(_p_, psz, 3U);
        return _p_;
    }


    /// <summary>
    /// Frees the buffer only if it moved to the heap; while the pointer equals the inline buffer at
    /// byte 4, nothing is released.
    /// </summary>
    internal unsafe static void FreeFixedString(CA2W* _p_)
    {
        ushort* ptr = (ushort*)(*(int*)_p_);
        if ((byte*)ptr != (byte*)_p_ + 4UL)
        {
            FreeMemoryBlock(ptr);
        }
    }


    /// <summary>
    /// Returns whichever buffer is current, inline or heap.
    /// </summary>
    internal unsafe static ushort* GetFixedStringBuffer(CA2W* _p_)
    {
        return (ushort*)(*(int*)_p_);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringsEqualCase(CString* str1, CString* str2)
    {
        return CompareString(str1, GetStringBufferW((CSimpleString*)str2)) == 0;
    }


    /// <summary>
    /// Measures the input with its terminator, makes the buffer hold that many wide characters, and
    /// converts. If conversion fails with last error 122, it asks for the exact wide length with a
    /// null output buffer, resizes and tries once more; any other failure or a second failure
    /// throws through ThrowLastWin32Error. A null input stores a null buffer pointer. Example:
    /// "abc" gives 4, which fits the 128-character inline buffer.
    /// </summary>
    internal unsafe static void ConvertAnsiToWide(CA2W* _p_, sbyte* psz, uint nCodePage)
    {
        if (psz != null)
        {
            int num = lstrlenA(psz) + 1;
            AllocateStringBuffer((ushort**)_p_, num, (ushort*)((byte*)_p_ + 4UL), 128);
            if (MultiByteToWideChar(nCodePage, 0U, psz, num, (ushort*)(*(int*)_p_), num) == 0)
            {
                bool converted = false;
                if (GetLastError() == 122)
                {
                    int num2 = MultiByteToWideChar(nCodePage, 0U, psz, num, null, 0);
                    AllocateStringBuffer((ushort**)_p_, num2, (ushort*)((byte*)_p_ + 4UL), 128);
                    converted = MultiByteToWideChar(nCodePage, 0U, psz, num, (ushort*)(*(int*)_p_), num2) != 0;
                }

                if (!converted)
                {
                    ThrowLastWin32Error();
                }
            }
        }
        else
        {
            *(int*)_p_ = 0;
        }
    }


    /// <summary>
    /// Frees the buffer unless it is the inline one; the length argument does not affect the
    /// result.
    /// </summary>
    internal unsafe static void FreeStringBufferIfNotFixed(ushort* pBuff, ushort* pszFixedBuffer, int nFixedBufferLength)
    {
        if (pBuff != pszFixedBuffer)
        {
            FreeMemoryBlock(pBuff);
        }
    }


    /// <summary>
    /// Keeps *ppBuff pointing at room for at least nLength wide characters. Lengths up to
    /// nFixedBufferLength use the inline buffer, freeing any heap buffer; longer ones grow an
    /// existing heap buffer with _recalloc or, coming from the inline buffer, get a new one from
    /// calloc. Example with 128: length 100 stays inline, 300 from inline calls calloc(300, 2), 300
    /// from a heap buffer calls _recalloc(old, 300, 2).
    /// </summary>
    internal unsafe static void AllocateStringBuffer(ushort** ppBuff, int nLength, ushort* pszFixedBuffer, int nFixedBufferLength)
    {
        if (ppBuff == null)
        {
            // A null pointer, negative length or null inline buffer each raise an error through
            // ThrowIfFailed before any buffer is touched.
            ThrowIfFailed(-2147024809);
        }

        if (nLength < 0)
        {
            ThrowIfFailed(-2147024809);
        }

        if (pszFixedBuffer == null)
        {
            ThrowIfFailed(-2147024809);
        }

        uint num = (uint)(*(int*)ppBuff);
        // The current pointer differs from the inline buffer, so a heap buffer is in use.
        if (num != (uint)pszFixedBuffer)
        {
            if (nLength <= nFixedBufferLength)
            {
                FreeMemoryBlock((void*)num);
                *(int*)ppBuff = (int)pszFixedBuffer;
            }
            else
            {
                // _recalloc keeps the old contents and zero-fills new space; on failure it leaves
                // the old block as it was and the memory error is raised.
                ushort* ptr = (ushort*)_recalloc((void*)num, (uint)nLength, 2U);
                if (ptr == null)
                {
                    ThrowIfFailed(-2147024882);
                }

                *(int*)ppBuff = (int)ptr;
            }
        }
        else if (nLength <= nFixedBufferLength)
        {
            *(int*)ppBuff = (int)pszFixedBuffer;
        }
        else
        {
            *(int*)ppBuff = (int)calloc((uint)nLength, 2U);
        }

        // This last check covers a calloc failure, which the branches above do not test.
        if (*(int*)ppBuff == 0)
        {
            ThrowIfFailed(-2147024882);
        }
    }


    /// <summary>
    /// Values that are 0 or negative as ints pass through unchanged; positive codes keep their low
    /// 16 bits and get the prefix 0x80070000. Example: 122 becomes 0x8007007A and 5 becomes
    /// 0x80070005.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint result;
        if ((int)x <= 0)
        {
            result = x;
        }
        else
        {
            result = ((x & 65535) | 2147942400);
        }

        return (int)result;
    }


    /// <summary>
    /// Applies the same mapping as HRESULT_FROM_WIN32 to the last error and throws; a last error of
    /// 0 passes 0 to ThrowIfFailed, which still ends in AfxThrowOleException.
    /// </summary>
    internal static void ThrowLastWin32Error()
    {
        uint num = GetLastError();
        uint num2;
        if ((int)num <= 0)
        {
            num2 = num;
        }
        else
        {
            num2 = ((num & 65535) | 2147942400);
        }

        ThrowIfFailed((int)num2);
    }


    internal unsafe static int DeleteFile(ushort* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    /// <summary>
    /// An MFC CMenu keeps its menu handle at byte 4; all the CMenu helpers here read it from there.
    /// </summary>
    internal unsafe static uint CheckMenuItemCmd(CMenu* _p_, uint nIDCheckItem, uint nCheck)
    {
        return CheckMenuItem((HMENU__*)(*(int*)((byte*)_p_ + 4UL)), nIDCheckItem, nCheck);
    }


    internal unsafe static uint GetMenuItemState(CMenu* _p_, uint nID, uint nFlags)
    {
        return GetMenuState((HMENU__*)(*(int*)((byte*)_p_ + 4UL)), nID, nFlags);
    }


    /// <summary>
    /// Reads window long -16 and keeps only its low 16 bits; SetButtonStyle sends the new value
    /// with message 244.
    /// </summary>
    internal unsafe static uint GetButtonStyle(CButton* _p_)
    {
        return (uint)(GetWindowLongW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), -16) & 0xffff);
    }


    internal unsafe static void SetButtonStyle(CButton* _p_, uint nStyle, int bRedraw)
    {
        SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 244, nStyle, bRedraw);
    }


    /// <summary>
    /// bPartialOK travels as its low 16 bits in lParam.
    /// </summary>
    internal unsafe static int EnsureVisibleItem(CListCtrl* _p_, int nItem, int bPartialOK)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4115, (uint)nItem, (ushort)bPartialOK);
    }


    internal unsafe static int DeleteItem(CListCtrl* _p_, int nItem)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4104, (uint)nItem, 0);
    }


    /// <summary>
    /// Sets only the item's data (mask 4) through SetListItem; the text, state and image arguments
    /// are null or 0.
    /// </summary>
    internal unsafe static int SetItemData(CListCtrl* _p_, int nItem, uint dwData)
    {
        return SetListItem(_p_, nItem, 0, 4U, null, 0, 0U, 0U, (int)dwData);
    }


    /// <summary>
    /// Inserts with mask 1, so only the text is set.
    /// </summary>
    internal unsafe static int InsertListItemText(CListCtrl* _p_, int nItem, ushort* lpszItem)
    {
        return InsertListItem(_p_, 1U, nItem, lpszItem, 0U, 0U, 0, 0);
    }


    /// <summary>
    /// Turns the raw submenu handle into an MFC CMenu object through GetCMenuFromHandle.
    /// </summary>
    internal unsafe static CMenu* GetSubMenuAt(CMenu* _p_, int nPos)
    {
        return GetCMenuFromHandle(GetSubMenu((HMENU__*)(*(int*)((byte*)_p_ + 4UL)), nPos));
    }


    /// <summary>
    /// Splits a packed 32-bit position into signed 16-bit halves: the low word is x and the high
    /// word is y, each sign-extended. Example: 0xFFFE0010 gives x 16 and y -2.
    /// </summary>
    internal unsafe static CPoint* SetPointFromLong(CPoint* _p_, int dwPoint)
    {
        *(int*)_p_ = (short)dwPoint;
        *(int*)((byte*)_p_ + 4UL) = (short)((uint)dwPoint >> 16);
        return _p_;
    }


    internal unsafe static int GetSliderPos(CSliderCtrl* _p_)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1024, 0, 0);
    }


    internal unsafe static int PostMessageToWindow(CWnd* _p_, uint message, uint wParam, int lParam)
    {
        return PostMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), message, wParam, lParam);
    }

    /// <summary>
    /// The list control helpers below are single messages on the handle at byte 32; GetNextItem
    /// passes its flags as their low 16 bits.
    /// </summary>
    internal unsafe static int GetSelectedCount(CListCtrl* _p_)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4146, 0, 0);
    }


    internal unsafe static int GetItemCount(CListCtrl* _p_)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4100, 0, 0);
    }


    internal unsafe static int GetNextItem(CListCtrl* _p_, int nItem, int nFlags)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4108, (uint)nItem, (ushort)nFlags);
    }


    /// <summary>
    /// Writes 1 to the int at byte 28 of the command UI object, marking the command enabled.
    /// </summary>
    internal unsafe static void SetCmdUIEnabled(CCmdUI* _p_)
    {
        *(int*)((byte*)_p_ + 28UL) = 1;
    }


    /// <summary>
    /// The resource handle sits at byte 12 of the module state.
    /// </summary>
    internal static unsafe HINSTANCE__* AfxGetResourceHandle()
    {
        return (HINSTANCE__*)(*(int*)((byte*)AfxGetModuleState() + 12UL));
    }


    /// <summary>
    /// The width travels as its low 16 bits in lParam.
    /// </summary>
    internal unsafe static int SetColumnWidth(CListCtrl* _p_, int nCol, int cx)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4126, (uint)nCol, (ushort)cx);
    }


    /// <summary>
    /// Same result as GetSafeHwnd: null for a null object, otherwise the handle at byte 32.
    /// </summary>
    internal unsafe static HWND__* GetWindowHandle(CWnd* _p_)
    {
        HWND__* result;
        if (_p_ != null)
        {
            result = (HWND__*)(*(int*)((byte*)_p_ + 32UL));
        }
        else
        {
            result = null;
        }

        return result;
    }


    /// <summary>
    /// Hands the current message to default processing and does not use its arguments; the command,
    /// timer and set-cursor handlers below do the same.
    /// </summary>
    internal unsafe static void OnSizeWindow(CWnd* _p_, uint nType, int cx, int cy)
    {
        Default(_p_);
    }


    /// <summary>
    /// An MFC CDC keeps its device context handle at byte 4.
    /// </summary>
    internal unsafe static int DrawIconInDC(CDC* _p_, int x, int y, HICON__* hIcon)
    {
        return DrawIcon((HDC__*)(*(int*)((byte*)_p_ + 4UL)), x, y, hIcon);
    }


    /// <summary>
    /// Right minus left. Example: left 10 and right 110 give 100; a rectangle with right below left
    /// gives a negative width.
    /// </summary>
    internal unsafe static int GetRectWidth(CRect* _p_)
    {
        return *(int*)((byte*)_p_ + 8UL) - *(int*)_p_;
    }


    internal unsafe static HDC__* GetDCHandle(CDC* _p_)
    {
        HDC__* result;
        if (_p_ != null)
        {
            result = (HDC__*)(*(int*)((byte*)_p_ + 4UL));
        }
        else
        {
            result = null;
        }

        return result;
    }


    /// <summary>
    /// SendMessageToWindow and SendMessageToWindowAlt make the same call.
    /// </summary>
    internal unsafe static int SendMessageToWindow(CWnd* _p_, uint message, uint wParam, int lParam)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), message, wParam, lParam);
    }


    internal unsafe static int SendMessageToWindowAlt(CWnd* _p_, uint message, uint wParam, int lParam)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), message, wParam, lParam);
    }


    internal unsafe static int IsWindowIconic(CWnd* _p_)
    {
        return IsIconic((HWND__*)(*(int*)((byte*)_p_ + 32UL)));
    }


    internal unsafe static void OnCommandWindow(CWnd* _p_, uint nID, int lParam)
    {
        Default(_p_);
    }


    internal unsafe static void OnTimerWindow(CWnd* _p_, uint nIDEvent)
    {
        Default(_p_);
    }


    /// <summary>
    /// A plain cast: the toolbar object serves as its control wrapper, whose handle is still read
    /// at byte 32.
    /// </summary>
    internal unsafe static CToolBarCtrl* GetToolBarCtrl(CToolBar* _p_)
    {
        return (CToolBarCtrl*)_p_;
    }


    /// <summary>
    /// Message 1025 here goes to a toolbar control, so it does not mean what SetDefID means by the
    /// same number; bEnable travels as its low 16 bits.
    /// </summary>
    internal unsafe static int EnableToolBarButton(CToolBarCtrl* _p_, int nID, int bEnable)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1025, (uint)nID, (ushort)bEnable);
    }


    internal unsafe static int KillWindowTimer(CWnd* _p_, uint nIDEvent)
    {
        return KillTimer((HWND__*)(*(int*)((byte*)_p_ + 32UL)), nIDEvent);
    }


    internal unsafe static uint EnableMenuItemCmd(CMenu* _p_, uint nIDEnableItem, uint nEnable)
    {
        return (uint)EnableMenuItem((HMENU__*)(*(int*)((byte*)_p_ + 4UL)), nIDEnableItem, nEnable);
    }


    /// <summary>
    /// Same message OnSpinCountChanged sends to the slider, with 1 in wParam and the position in
    /// lParam.
    /// </summary>
    internal unsafe static void SetSliderPos(CSliderCtrl* _p_, int nPos)
    {
        SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1029, 1, nPos);
    }


    internal unsafe static void SetSliderFreq(CSliderCtrl* _p_, int nFreq)
    {
        SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1044, (uint)nFreq, 0);
    }


    /// <summary>
    /// The widths array pointer travels in lParam as a 32-bit int; GetStatusParts fills an array
    /// the same way.
    /// </summary>
    internal unsafe static int SetStatusParts(CStatusBarCtrl* _p_, int nParts, int* pWidths)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1028, (uint)nParts, (int)pWidths);
    }


    internal unsafe static int GetStatusParts(CStatusBarCtrl* _p_, int nParts, int* pParts)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1030, (uint)nParts, (int)pParts);
    }


    /// <summary>
    /// Bottom minus top, read from bytes 12 and 4.
    /// </summary>
    internal unsafe static int GetRectHeight(CRect* _p_)
    {
        return *(int*)((byte*)_p_ + 12UL) - *(int*)((byte*)_p_ + 4UL);
    }


    /// <summary>
    /// The resource id is passed as a pointer the same way CreateDialogById passes a template id.
    /// </summary>
    internal unsafe static int LoadToolBarResource(CToolBar* _p_, uint nIDResource)
    {
        return LoadToolBarBitmap(_p_, (ushort*)(ushort)nIDResource);
    }


    /// <summary>
    /// Writes the four corners in order left, top, right, bottom and returns the rectangle for
    /// chaining.
    /// </summary>
    internal unsafe static CRect* SetRectCoords(CRect* _p_, int l, int t, int r, int b)
    {
        *(int*)_p_ = l;
        *(int*)((byte*)_p_ + 4UL) = t;
        *(int*)((byte*)_p_ + 8UL) = r;
        *(int*)((byte*)_p_ + 12UL) = b;
        return _p_;
    }


    internal unsafe static uint GetExtendedStyle(CListCtrl* _p_)
    {
        return (uint)SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4151, 0, 0);
    }


    /// <summary>
    /// The new style travels in lParam and the previous style is returned.
    /// </summary>
    internal unsafe static uint SetExtendedStyle(CListCtrl* _p_, uint dwNewStyle)
    {
        return (uint)SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 4150, 0, (int)dwNewStyle);
    }


    /// <summary>
    /// Message 128 with wParam 1 for the big icon and 0 for the small one; OnInitMainDlg sets both.
    /// The previous icon handle comes back.
    /// </summary>
    internal unsafe static HICON__* SetWindowIcon(CWnd* _p_, HICON__* hIcon, int bBigIcon)
    {
        return (HICON__*)SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 128, (uint)bBigIcon, (int)hIcon);
    }


    internal unsafe static int InsertMenuItem(CMenu* _p_, uint nPosition, uint nFlags, uint nIDNewItem, ushort* lpszNewItem)
    {
        return InsertMenuW((HMENU__*)(*(int*)((byte*)_p_ + 4UL)), nPosition, nFlags, nIDNewItem, lpszNewItem);
    }


    internal unsafe static uint GetMenuCount(CMenu* _p_)
    {
        return (uint)GetMenuItemCount((HMENU__*)(*(int*)((byte*)_p_ + 4UL)));
    }


    internal unsafe static CMenu* GetSystemMenuCmd(CWnd* _p_, int bRevert)
    {
        return GetCMenuFromHandle(GetSystemMenu((HWND__*)(*(int*)((byte*)_p_ + 32UL)), bRevert));
    }


    /// <summary>
    /// Pane index and type are ORed into wParam: pane 2 with type 0 gives 2.
    /// </summary>
    internal unsafe static int SetStatusText(CStatusBarCtrl* _p_, ushort* lpszText, int nPane, int nType)
    {
        return SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 1035, (uint)(nPane | nType), (int)lpszText);
    }


    internal unsafe static CStatusBarCtrl* GetStatusBarCtrl(CStatusBar* _p_)
    {
        return (CStatusBarCtrl*)_p_;
    }


    /// <summary>
    /// Same append rule as AddStringToArray, but from a raw wide buffer.
    /// </summary>
    internal unsafe static int AddWideStringToArray(CStringArray* _p_, ushort* newElement)
    {
        int num = *(int*)((byte*)_p_ + 8UL);
        SetAtStringArrayW(_p_, num, newElement);
        return num;
    }


    /// <summary>
    /// A position is a node pointer; a node keeps the next node at offset 0 and the stored object
    /// at byte 8. The position moves on before the object is returned, so a loop ends once it
    /// becomes null. Example: with nodes A then B, starting at A returns A's object and leaves the
    /// position at B.
    /// </summary>
    internal static unsafe CObject* GetNextObject(CObList* _p_, __POSITION** rPosition)
    {
        CObList.CNode* ptr = (CObList.CNode*)(*(int*)rPosition);
        if (ptr == null)
        {
            AfxThrowInvalidArgException();
        }

        *(int*)rPosition = *(int*)ptr;
        return (CObject*)(*(int*)((byte*)ptr + 8UL));
    }


    /// <summary>
    /// The element count sits at byte 12 of the list and the head node at byte 4.
    /// </summary>
    internal unsafe static int GetObListCount(CObList* _p_)
    {
        return *(int*)((byte*)_p_ + 12UL);
    }


    /// <summary>
    /// Same walk as GetNextObject, but returns the slot address at byte 8 so the caller can replace
    /// the stored object.
    /// </summary>
    internal unsafe static CObject** GetNextObjectRef(CObList* _p_, __POSITION** rPosition)
    {
        CObList.CNode* ptr = (CObList.CNode*)(*(int*)rPosition);
        if (ptr == null)
        {
            AfxThrowInvalidArgException();
        }

        *(int*)rPosition = *(int*)ptr;
        return (CObject**)((byte*)ptr + 8UL);
    }


    internal unsafe static __POSITION* GetHeadPosition(CObList* _p_)
    {
        return (__POSITION*)(*(int*)((byte*)_p_ + 4UL));
    }

    /// <summary>
    /// The instance handle sits at byte 8 of the module state.
    /// </summary>
    internal static unsafe HINSTANCE__* AfxGetInstanceHandle()
    {
        return (HINSTANCE__*)(*(int*)((byte*)AfxGetModuleState() + 8UL));
    }


    /// <summary>
    /// The id is cut to 16 bits and passed as a pointer, both to find the module holding the
    /// resource of type 14 and to load the icon from it.
    /// </summary>
    internal unsafe static HICON__* LoadAppIcon(CWinApp* _p_, uint nIDResource)
    {
        ushort wIDResource = (ushort)nIDResource;
        return LoadIconW(AfxFindResourceHandle((ushort*)wIDResource, (ushort*)14), (ushort*)wIDResource);
    }


    internal unsafe static int OnSetCursorWindow(CWnd* _p_, CWnd* pWnd, uint nHitTest, uint message)
    {
        return Default(_p_);
    }


    /// <summary>
    /// Same lookup as LoadAppIcon with resource type 12.
    /// </summary>
    internal unsafe static HICON__* LoadAppCursor(CWinApp* _p_, uint nIDResource)
    {
        ushort wIDResource = (ushort)nIDResource;
        return LoadCursorW(AfxFindResourceHandle((ushort*)wIDResource, (ushort*)12), (ushort*)wIDResource);
    }


    internal unsafe static int RectContainsPoint(CRect* _p_, tagPOINT point)
    {
        return PtInRect((tagRECT*)_p_, point);
    }


    /// <summary>
    /// Same null handling as GetGdiObjectHandle: a brush wrapper keeps its handle at byte 4.
    /// </summary>
    internal unsafe static HBRUSH__* GetBrushHandle(CBrush* _p_)
    {
        HBRUSH__* result;
        if (_p_ != null)
        {
            result = (HBRUSH__*)(*(int*)((byte*)_p_ + 4UL));
        }
        else
        {
            result = null;
        }

        return result;
    }


    internal static uint GetMaxMenuId()
    {
        return 3U;
    }


    internal unsafe static CFont* GetCFontFromHandle(HFONT__* hFont)
    {
        return (CFont*)GetCGdiObjectFromHandle((void*)hFont);
    }


    /// <summary>
    /// Message 49 returns the window's font handle, which is then turned into an MFC CFont object.
    /// </summary>
    internal unsafe static CFont* GetWindowFont(CWnd* _p_)
    {
        return (CFont*)GetCGdiObjectFromHandle((void*)SendMessageW((HWND__*)(*(int*)((byte*)_p_ + 32UL)), 49, 0, 0));
    }


    internal unsafe static int GetObject(void* h, int c, void* pv)
    {
        return GetObjectW(h, c, pv);
    }


    /// <summary>
    /// Asks for 92 bytes, the size of LOGFONTW: five 4-byte ints (20), eight single bytes (8) and a
    /// 32-character wide face name (64).
    /// </summary>
    internal unsafe static int GetFontLogFont(CFont* _p_, tagLOGFONTW* pLogFont)
    {
        return GetObjectW((void*)(*(int*)((byte*)_p_ + 4UL)), 92, (void*)pLogFont);
    }


    internal unsafe static int CreateBrushForColor(CBrush* _p_, uint crColor)
    {
        return AttachGdiObject((CGdiObject*)_p_, (void*)CreateSolidBrush(crColor));
    }


    /// <summary>
    /// Maps the out-of-memory code to an MFC memory exception and every other value, including 0,
    /// to an OLE exception. It is the same code that AllocateStringBuffer and AssignBstr pass when
    /// an allocation fails.
    /// </summary>
    internal static void ThrowIfFailed(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }

        AfxThrowOleException(hr);
    }


    internal static unsafe IAtlStringMgr* GetStringManagerInstance()
    {
        return AfxGetStringManager();
    }


    /// <summary>
    /// Copies the source BSTR by byte length, so embedded zeros survive. A null source gives a null
    /// result without error; a failed copy of a non-null source raises the memory error after the
    /// null result has been stored.
    /// </summary>
    [SpecialName]
    internal static unsafe CComBSTR* AssignBstr(CComBSTR* _p_, CComBSTR* src)
    {
        uint num = (uint)(*(int*)src);
        ushort* result;
        if (num == 0)
        {
            result = null;
        }
        else
        {
            result = SysAllocStringByteLen((sbyte*)(*(int*)src), SysStringByteLen((ushort*)num));
        }

        *(int*)_p_ = (int)result;
        if (*(int*)src != 0 && result == null)
        {
            ThrowIfFailed(-2147024882);
        }

        return _p_;
    }


    /// <summary>
    /// Returns a new copy sized by byte length, or null for a null source.
    /// </summary>
    internal static unsafe ushort* CopyBstr(CComBSTR* _p_)
    {
        uint num = (uint)(*(int*)_p_);
        if (num == 0)
        {
            return null;
        }

        return SysAllocStringByteLen((sbyte*)(*(int*)_p_), SysStringByteLen((ushort*)num));
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBstrEmpty(CComBSTR* _p_)
    {
        return *(int*)_p_ == 0;
    }


    /// <summary>
    /// Sets the destination type to 0 before VariantCopy so it is treated as empty. On failure the
    /// destination becomes type 10 with the error code at byte 8, then the error is raised.
    /// </summary>
    [SpecialName]
    internal static unsafe CComVariant* AssignVariant(CComVariant* _p_, CComVariant* varSrc)
    {
        *(short*)_p_ = 0;
        int num = VariantCopy((tagVARIANT*)_p_, (tagVARIANT*)varSrc);
        if (num < 0)
        {
            *(short*)_p_ = 10;
            *(int*)((byte*)_p_ + 8UL) = num;
            ThrowIfFailed(num);
        }

        return _p_;
    }


    internal static unsafe int CopyVariant(CComVariant* _p_, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)_p_, pSrc);
    }


    /// <summary>
    /// Like AssignVariant but without setting the type first, so the destination must already be a
    /// valid VARIANT.
    /// </summary>
    internal static unsafe void SetVariant(CComVariant* _p_, tagVARIANT* pSrc)
    {
        int num = VariantCopy((tagVARIANT*)_p_, pSrc);
        if (num < 0)
        {
            *(short*)_p_ = 10;
            *(int*)((byte*)_p_ + 8UL) = num;
            ThrowIfFailed(num);
        }
    }


    /// <summary>
    /// A file time span is one 64-bit value; assignment copies it and returns the destination.
    /// </summary>
    [SpecialName]
    internal static unsafe CFileTimeSpan* AssignFileTimeSpan(CFileTimeSpan* _p_, CFileTimeSpan* span)
    {
        *(long*)_p_ = *(long*)span;
        return _p_;
    }


    internal static int _AfxInitManaged()
    {
        return 0;
    }


    [SpecialName]
    internal static unsafe CArchive* AssignArchive(CArchive* _p_, CArchive* arSrc)
    {
        DetachString((CString*)((byte*)_p_ + 20UL));
        return _p_;
    }


    [SpecialName]
    internal static unsafe CDumpContext* AssignDumpContext(CDumpContext* _p_, CDumpContext* dcSrc)
    {
        return _p_;
    }


    /// <summary>
    /// uint.MaxValue in __native_dllmain_reason counts as not attached; any other value counts as
    /// attached.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainAttached()
    {
        bool result;
        if (__native_dllmain_reason == uint.MaxValue)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }


    /// <summary>
    /// Reason 1 is treated as process attach and reason 0 as process detach.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllProcessAttach()
    {
        return __native_dllmain_reason == 1;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllProcessDetach()
    {
        return __native_dllmain_reason == 0;
    }


    /// <summary>
    /// Same rule as IsDllMainAttached, applied to __native_vcclrit_reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVcclritAttached()
    {
        bool result;
        if (__native_vcclrit_reason == uint.MaxValue)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }


    /// <summary>
    /// True when no dllmain reason is recorded, when a vcclrit reason is, or when the recorded
    /// reason is neither 1 nor 0. Example: reason 1 with vcclrit at uint.MaxValue gives false;
    /// reason 2 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRuntimeShuttingDown()
    {
        if (!IsDllMainAttached())
        {
            return true;
        }

        if (IsVcclritAttached())
        {
            return true;
        }

        bool result;
        if (__native_dllmain_reason != 1 && __native_dllmain_reason != 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }


    /// <summary>
    /// Does not use the cookie; it keeps a boxed int alive and reports 0.
    /// </summary>
    internal static unsafe int OnRuntimeCookie(void* cookie)
    {
        GC.KeepAlive((object)int.MaxValue);
        return 0;
    }


    /// <summary>
    /// True while per-domain setup is pending and not done, or native setup is pending, was not
    /// done from the static constructor, and the native state is still 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStartupInProgress()
    {
        bool result;
        if ((IsAppDomainInitPending() && !_initializedPerAppDomain) ||
            (IsNativeInitPending() && !_initializedNativeFromCctor && (int)__native_startup_state == 0))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitialized()
    {
        return _isInitialized;
    }


    /// <summary>
    /// Each reset helper returns one piece of startup state to its initial value; zeroing this gate
    /// turns OnAppDomainExit into a no-op.
    /// </summary>
    internal static void ResetExitCount()
    {
        _appExitCallbackEnabled = 0;
    }


    internal static void ResetAppExitFlag()
    {
        _appExitInProgress = 0;
    }


    internal static void ResetManagedFlag()
    {
        _isManagedStartup = false;
    }


    internal static void ResetProgressStateC()
    {
        _progressStateC = CrtDetails.Progress.State.NotStarted;
    }


    internal static void ResetProgressStateB()
    {
        _progressStateB = CrtDetails.Progress.State.NotStarted;
    }


    internal static void ResetProgressStateD()
    {
        _progressStateD = CrtDetails.Progress.State.NotStarted;
    }


    internal static void ResetDefaultAppDomainProgress()
    {
        _defaultAppDomainProgress = CrtDetails.Progress.State.NotStarted;
    }


    /// <summary>
    /// Stores this failure text in the handle slot before the step runs; LoadModule reports
    /// whatever text the slot holds when an exception reaches it, so each step sets its own text
    /// first.
    /// </summary>
    internal unsafe static void SetAppDomainLoadFailure(CrtDetails.LanguageSupport* _p_)
    {
        SetHandleMessage((GcRoot*)_p_, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultAppDomain();
    }


    /// <summary>
    /// Same pattern for registering OnAppDomainExit as the handler for unload events.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void SetUnloadRegistrationFailure(CrtDetails.LanguageSupport* _p_)
    {
        SetHandleMessage((GcRoot*)_p_, "The C++ module failed to load during registration for the unload events.\n");
        RegisterExitHandler(new EventHandler(OnAppDomainExit));
    }


    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }


    /// <summary>
    /// Runs exit callbacks and clears per-domain init; native teardown with _cexit and the native
    /// state reset happen only when native init had run, so a second call skips them. Returns 0 and
    /// does not use the cookie.
    /// </summary>
    internal unsafe static int ExitCleanup(void* cookie)
    {
        _exit_callback();
        _initializedPerAppDomain = false;
        if (_initializedNative)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            _initializedNative = false;
        }

        _initializedNativeFromCctor = false;
        return 0;
    }


    /// <summary>
    /// Runs at most once until ResetAppExitFlag: the gate must be nonzero and Interlocked.Exchange
    /// lets only the first caller through. It then decrements the shared init count, runs the exit
    /// callback, and calls RunDomainUnload only if this decrement reached 0. Example: with a count
    /// of 2 the first exit leaves 1 and skips unload.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnAppDomainExit(object source, EventArgs arguments)
    {
        if (_appExitCallbackEnabled != 0)
        {
            if (Interlocked.Exchange(ref _appExitInProgress, 1) == 0)
            {
                bool flag = Interlocked.Decrement(ref _initializedCount) == 0;
                _app_exit_callback();
                if (flag)
                {
                    RunDomainUnload();
                }
            }
        }
    }


    /// <summary>
    /// Undoes LoadModule's increment and follows the same exit path as OnAppDomainExit. An
    /// exception during that cleanup is attached to the original with AddSuppressedException
    /// instead of replacing it; a throw that is not an Exception is recorded as null.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal unsafe static void OnLoadFailure(CrtDetails.LanguageSupport* _p_, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref _initializedCount) == 0;
            RunAppExitCallback();
            if (flag)
            {
                RunDomainUnload();
            }
        }
        catch (Exception ex)
        {
            AddSuppressedException(innerException, ex);
        }
        catch
        {
            AddSuppressedException(innerException, null);
        }
    }


    /// <summary>
    /// Stores a general failure text, counts this load, then runs InitializeModule; on any
    /// exception the count is undone through OnLoadFailure only if it was taken, and the text
    /// currently in the slot is reported with the exception.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void LoadModule(CrtDetails.LanguageSupport* _p_)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleMessage((GcRoot*)_p_, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag share an empty try's finally, which a thread abort cannot
            // interrupt, so the flag is true exactly when the count was raised.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref _initializedCount);
                flag = true;
            }

            InitializeModule(_p_);
        }
        catch (Exception ex)
        {
            if (flag)
            {
                OnLoadFailure(_p_, ex);
            }

            ReportManagedError(GetHandleMessage((GcRoot*)_p_), ex);
        }
        catch
        {
            if (flag)
            {
                OnLoadFailure(_p_, null);
            }

            ReportManagedError(GetHandleMessage((GcRoot*)_p_), null);
        }
    }


    /// <summary>
    /// LanguageSupport starts with the handle slot, so the pointer is cast to GcRoot;
    /// FreeLanguageSupport releases the same slot.
    /// </summary>
    internal unsafe static CrtDetails.LanguageSupport* InitLanguageSupport(CrtDetails.LanguageSupport* _p_)
    {
        AllocateHandleSlot((GcRoot*)_p_);
        return _p_;
    }


    internal unsafe static void FreeLanguageSupport(CrtDetails.LanguageSupport* _p_)
    {
        FreeHandleSlot((GcRoot*)_p_);
    }


    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its IntPtr as a 32-bit int at offset
    /// 0; SetHandleMessage later places a string in it.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static GcRoot* AllocateHandleSlot(GcRoot* _p_)
    {
        *(int*)_p_ = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return _p_;
    }


    /// <summary>
    /// Zeroing after Free leaves the slot reading 0 rather than a freed handle value.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeHandleSlot(GcRoot* _p_)
    {
        GCHandle.FromIntPtr((IntPtr)(*(int*)_p_)).Free();
        *(int*)_p_ = 0;
    }


    /// <summary>
    /// Replaces the handle's target, so only the latest message is kept.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static GcRoot* SetHandleMessage(GcRoot* _p_, string t)
    {
        GCHandle handle = GCHandle.FromIntPtr((IntPtr)(*(int*)_p_));
        handle.Target = t;
        return _p_;
    }


    internal unsafe static string GetHandleMessage(GcRoot* _p_)
    {
        return (string)GCHandle.FromIntPtr((IntPtr)(*(int*)_p_)).Target;
    }


    /// <summary>
    /// Rebuilds the GCHandle from the stored value and returns it boxed as ValueType, or null when
    /// nothing is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ValueType GetManagedObject()
    {
        if (_managedObjectHandle != null)
        {
            return GCHandle.FromIntPtr((IntPtr)_managedObjectHandle);
        }

        return null;
    }


    [DebuggerStepThrough]
    internal static unsafe void SetManagedObject(object value)
    {
        _managedObjectHandle = null;
        SetManagedObjectHandle(value);
    }


    /// <summary>
    /// Goes by GetManagedLockObject rather than by the stored handle value.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasManagedObject()
    {
        bool result;
        if (GetManagedLockObject() == null)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }


    /// <summary>
    /// Makes a new lock object only when none exists, resetting the count to 0 at that moment, then
    /// counts this caller. Example: the first call makes the object and leaves 1; a second call
    /// keeps it and leaves 2.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void EnsureManagedLock()
    {
        if (!HasManagedObject())
        {
            object value = new object();
            _managedObjectHandle = null;
            SetManagedObjectHandle(value);
            _atexitRefCount = 0;
        }

        _atexitRefCount = _atexitRefCount + 1;
    }


    /// <summary>
    /// Every call lowers the count by one; the object is released only when it reaches 0.
    /// ReleaseLockCountAgain does the same.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseLockCount()
    {
        _atexitRefCount = _atexitRefCount - 1;
        if (_atexitRefCount == 0)
        {
            ReleaseManagedLockObject();
        }
    }


    /// <summary>
    /// Enter and Exit must be paired on the same thread, as Monitor requires; neither checks that a
    /// lock object exists.
    /// </summary>
    [DebuggerStepThrough]
    internal static void EnterManagedLock()
    {
        Monitor.Enter(GetManagedLockObject());
    }


    [DebuggerStepThrough]
    internal static void ExitManagedLock()
    {
        Monitor.Exit(GetManagedLockObject());
    }


    /// <summary>
    /// Locks only when an object exists and reports whether it did; TryExitManagedLock should
    /// follow only a true result.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterManagedLock()
    {
        bool result = false;
        if (HasManagedObject())
        {
            Monitor.Enter(GetManagedLockObject());
            result = true;
        }

        return result;
    }


    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitManagedLock()
    {
        bool result = false;
        if (HasManagedObject())
        {
            Monitor.Exit(GetManagedLockObject());
            result = true;
        }

        return result;
    }


    /// <summary>
    /// Takes no Monitor lock: it raises the reference count through EnsureManagedLock and reports
    /// whether an object now exists.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureManagedLockAcquired()
    {
        EnsureManagedLock();
        return HasManagedObject();
    }


    [DebuggerStepThrough]
    internal static void ReleaseLockCountAgain()
    {
        _atexitRefCount = _atexitRefCount - 1;
        if (_atexitRefCount == 0)
        {
            ReleaseManagedLockObject();
        }
    }


    /// <summary>
    /// Allocates a 128-byte table for 32 entries and stores its encoded address as both begin and
    /// end, which marks the list as empty; returns 1. With no lock object it returns 0 and
    /// allocates nothing.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (EnsureManagedLockAcquired())
        {
            IntPtr handle = Marshal.AllocHGlobal(128);
            _onExitBeginM = (delegate*<void>*)_encode_pointer(handle.ToPointer());
            _onExitEndM = _onExitBeginM;
            _exitListSizeM = 32u;
            result = 1;
        }

        return result;
    }


    /// <summary>
    /// Same setup for the app-domain table, except it returns 1 even when no lock object exists and
    /// nothing was allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (EnsureManagedLockAcquired())
        {
            IntPtr handle = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(handle.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }


    /// <summary>
    /// Module handle of the module that defines CrtDetails.ThisModule, used to resolve tokens in
    /// ResolveMethodPointer.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CrtDetails.ThisModule).Module.ModuleHandle;
    }


    /// <summary>
    /// Treats the incoming pointer value as a method metadata token of this module, taking its low
    /// 32 bits, resolves it to a method handle and returns that method's native entry address.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle handle = GetThisModuleHandle();
        RuntimeMethodHandle method = handle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = method.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
