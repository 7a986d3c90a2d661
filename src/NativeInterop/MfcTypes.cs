/*
 * Fieldless value types whose StructLayout Size gives the byte size of each native class; code
 * reaches their members only through pointers and byte offsets. Heap objects are allocated with
 * exactly these sizes: 192 for the application and 840, 308, 136 and 116 for the four dialogs. A
 * local of one of these types reserves that many bytes for a native call to fill, as the
 * DfbString, CWaitCursor and tagMSG locals do. The sizes must agree with the offsets used
 * elsewhere, so a member placed at an offset ends at or before the next member's offset.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace NativeInterop
{
	/// <summary>
	/// 84 bytes is also the size of the control wrappers below; a control embedded in a dialog
	/// takes that many bytes from its offset, so the slider at 740 ends at 824.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CWnd
	{
	}


	/// <summary>
	/// The dialogs' own members start at offset 116: the main dialog keeps its session pointer
	/// there, and the batch test dialog uses bytes 116 and 117 as flags.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 116)]
	internal struct CDialog
	{
	}


	/// <summary>
	/// Main allocates 192 bytes and constructs them as a CWinApp, the same size as
	/// CPhonetXEditorApp below.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 192)]
	internal struct CWinApp
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 192)]
	internal struct CPhonetXEditorApp
	{
	}


	/// <summary>
	/// Members run from the session pointer at 116, through the strings at 620 to 636 and the drag
	/// list at 640, to the slider at 740; 740 + 84 = 824 stays within 840.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 840)]
	internal struct CPhonetXEditorDlg
	{
	}


	/// <summary>
	/// Two 4-byte strings at 128 and 132 end exactly at 136.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 136)]
	internal struct CAddRule
	{
	}


	/// <summary>
	/// Strings at 128, 132 and 136, a control at 140 (140 + 84 = 224) and another at 224 (224 + 84
	/// = 308) fill it to its end.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 308)]
	internal struct CBatchTest
	{
	}


	/// <summary>
	/// Same size as CDialog, so ConstructAboutDlg attaches no strings and OnAboutDlgButton frees it
	/// without releasing any.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 116)]
	internal struct CAboutDlg
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CListCtrl
	{
	}


	/// <summary>
	/// Built at offset 640 of the main dialog and ending at 740, where the slider starts; code
	/// treats its start as a CListCtrl.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 100)]
	internal struct CDragDropList
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CComboBox
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CSliderCtrl
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CButton
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CScrollBar
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CToolBar
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CToolBarCtrl
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CStatusBar
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CStatusBarCtrl
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CDlgStatusBar
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct CCmdTarget
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct CWinThread
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CObject
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CMenu
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CGdiObject
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CFont
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CBrush
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CDC
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	internal struct CPaintDC
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 20)]
	internal struct CStringArray
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CDataExchange
	{
	}


	/// <summary>
	/// CreateMessageMap allocates these 16 bytes and stores the entry array pointer at offset 8; no
	/// other bytes are written there.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct AFX_MSGMAP
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct AFX_MODULE_STATE
	{
	}


	/// <summary>
	/// Each string member takes 4 bytes, so the main dialog's five strings at 620 through 636 sit
	/// back to back.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CSimpleString
	{
	}


	/// <summary>
	/// Used as stack locals that ConstructDfbString initialises and FreeDfbString releases.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct DfbString
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 260)]
	internal struct CA2W
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CPoint
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CRect
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct tagRECT
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct tagPOINT
	{
	}


	/// <summary>
	/// RunBatchTest keeps one on the stack for PeekMessageW, TranslateMessage and DispatchMessageW.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct tagMSG
	{
	}


	/// <summary>
	/// Passed to the three notify handlers in the main dialog's message map.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct tagNMHDR
	{
	}


	/// <summary>
	/// Received by the help-info handler that each dialog's message map lists.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct tagHELPINFO
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 92)]
	internal struct tagLOGFONTW
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct tagVARIANT
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CComVariant
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CComBSTR
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CTime
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CTimeSpan
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CFileTimeSpan
	{
	}


	/// <summary>
	/// SaveRuleFile's local only gives BeginWaitCursor an address; DestroyWaitCursor never reads
	/// it.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct CWaitCursor
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct CCmdUI
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct CArchive
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct CDumpContext
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct CFileFind
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 600)]
	internal struct CFileDialog
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CEncoding
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct CResizer
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct CCommandLineInfo
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct CCommandLineInfoEx
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct COccManager
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CFormatMsgGUI
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CEditorSelectLocaleGUI
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CVaultGUI
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct DfvVault
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct BlueFusionSingleton
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct DfbAutoSingleton
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct IAtlStringMgr
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct __POSITION
	{
	}


	/// <summary>
	/// Handle types appear only as pointers, such as the progress control handle in RunBatchTest.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HWND__
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HICON__
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HMENU__
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HINSTANCE__
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HFONT__
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HDC__
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HACCEL__
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct HBRUSH__
	{
	}


	/// <summary>
	/// Like df_lock and np_textfile, this is a 1-byte placeholder used only through pointers handed
	/// to the engine and file calls.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct df_session_info_
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct df_lock
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct np_textfile
	{
	}


	/// <summary>
	/// InitializeModule passes its 4-byte LanguageSupport pointer as a GcRoot pointer; both declare
	/// 4 bytes.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct GcRoot
	{
	}


	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct _EXCEPTION_POINTERS
	{
	}
}
