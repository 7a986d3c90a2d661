/*
 * Builds the native dialog objects by hand and drives the main dialog's rule editor. Each
 * Construct function runs the base dialog constructor, installs a vtable made once by
 * CreateVtable, and attaches string managers at fixed offsets; each GetThisMessageMap function
 * builds its map of 32-byte entries on first use. The main dialog shows one rule at a time:
 * LoadSelectedRule copies the selected list row into member fields, and CommitCurrentRule writes
 * them back when the byte at 120 marks them changed. Each row's item data packs the count above
 * the flag bits. BuildDefinition turns the list into a loaded engine definition, which
 * SaveRuleFile saves and RunBatchTest runs over a text file, each unloading it afterwards.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using NativeInterop;


// The dialogs' constructors, vtables and message maps, and the main dialog's rule editing, saving,
// adding and batch testing.
internal partial class Module1
{
    /// <summary>
    /// Unmanaged zero-terminated UTF-16 copies made with Marshal.StringToHGlobalUni when Module1's
    /// statics are initialised, so a native pointer to them stays valid.
    /// </summary>
    internal unsafe static ushort* _mainHelpTopic = (ushort*)Marshal.StringToHGlobalUni("phonetx_editor.htm");


    internal unsafe static ushort* _addRuleHelpTopic = (ushort*)Marshal.StringToHGlobalUni("phonetx_add_rule.htm");


    internal unsafe static ushort* _batchTestHelpTopic = (ushort*)Marshal.StringToHGlobalUni("phonetx_batch_test.htm");


    /// <summary>
    /// Null until the first construction of that dialog type; every later instance shares the same
    /// table.
    /// </summary>
    internal unsafe static void** _vtableMainDlg, _vtableAddRule, _vtableBatchTest, _vtableAboutDlg;


    /// <summary>
    /// Each stays null until its GetThisMessageMap function first runs, then holds that cached map.
    /// </summary>
    internal unsafe static AFX_MSGMAP* _messageMapMainDlg, _messageMapAddRule, _messageMapBatchTest, _messageMapAboutDlg, _messageMapApp;


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern CString* GetItemText(CListCtrl* p0, CString* p1, int p2, int p3);


    [DllImport("*", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern uint GetItemData(CListCtrl* p0, int p1);


    [DllImport("user32.dll", EntryPoint = "TranslateMessage", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int TranslateMessage(tagMSG* p0);


    [DllImport("user32.dll", EntryPoint = "DispatchMessageW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe static extern int DispatchMessageW(tagMSG* p0);


    /// <summary>
    /// The block is 48 bytes and only slots 0, 1, 2 and 5 are written; the three secondary dialogs
    /// pass null for slots 2 and 5.
    /// </summary>
    internal unsafe static void** CreateVtable(void* getMessageMap, void* doDataExchange, void* onInitDialog, void* preTranslateMessage)
    {
        void** vtable = (void**)AllocateObject(48U);
        vtable[0] = getMessageMap;
        vtable[1] = doDataExchange;
        vtable[2] = onInitDialog;
        vtable[5] = preTranslateMessage;
        return vtable;
    }


    internal unsafe static AFX_MSGMAP* CreateMessageMap(int count)
    {
        // The entry array gets one more 32-byte entry than count, and the getters write only
        // indices 0 to count - 1, so the final entry is never set here; 20 entries allocate 672
        // bytes.
        AFX_MSGMAP* map = (AFX_MSGMAP*)AllocateObject(16U);
        *(void**)((byte*)map + 8UL) = AllocateObject((uint)(count + 1) * 32U);
        return map;
    }


    /// <summary>
    /// Writes message, code, first id, last id, signature and handler at offsets 0, 4, 8, 12, 16
    /// and 24 of the entry and leaves bytes 20 to 23 and 28 to 31 alone; index must stay within the
    /// count + 1 entries CreateMessageMap allocated.
    /// </summary>
    internal unsafe static void SetMessageMapEntry(AFX_MSGMAP* map, int index, uint message, uint code, uint id, uint lastId, int sig, void* pfn)
    {
        byte* entry = *(byte**)((byte*)map + 8UL) + index * 32;
        *(uint*)entry = message;
        *(uint*)(entry + 4) = code;
        *(uint*)(entry + 8) = id;
        *(uint*)(entry + 12) = lastId;
        *(int*)(entry + 16) = sig;
        *(void**)(entry + 24) = pfn;
    }


    internal unsafe static AFX_MSGMAP* GetThisMessageMapMainDlg()
    {
        // Built on the first call and cached, so later calls return the same map.
        if (_messageMapMainDlg == null)
        {
            AFX_MSGMAP* map = CreateMessageMap(20);
            // Negative codes are stored through unchecked, so -100 becomes 4294967196; all three
            // notify entries cover control 1000 only.
            SetMessageMapEntry(map, 0, 78, unchecked((uint)-100), 1000, 1000, 2, (delegate*<CPhonetXEditorDlg*, tagNMHDR*, int*, void>)&OnNotifyListChanging);
            SetMessageMapEntry(map, 1, 78, unchecked((uint)-101), 1000, 1000, 2, (delegate*<CPhonetXEditorDlg*, tagNMHDR*, int*, void>)&OnNotifySelectionChanged);
            SetMessageMapEntry(map, 2, 78, unchecked((uint)-1100), 1000, 1000, 2, (delegate*<CPhonetXEditorDlg*, tagNMHDR*, int*, void>)&OnNotifyDragList);
            // Entries 3 to 5 route code 768 from three edit controls to one dirty handler; entry 6
            // covers ids 1006 through 1008 in one entry because its lastId is 1008.
            SetMessageMapEntry(map, 3, 273, 768, 1010, 1010, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnEditChangedSetDirty);
            SetMessageMapEntry(map, 4, 273, 768, 1003, 1003, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnEditChangedSetDirty);
            SetMessageMapEntry(map, 5, 273, 768, 1011, 1011, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnEditChangedSetDirty);
            SetMessageMapEntry(map, 6, 273, 0, 1006, 1008, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnCheckChangedSetDirty);
            // Combo box 1002 has two entries, for codes 1 and 5, both marking the rule changed.
            SetMessageMapEntry(map, 7, 273, 1, 1002, 1002, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnComboChangedSetDirty);
            SetMessageMapEntry(map, 8, 273, 5, 1002, 1002, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnComboChangedSetDirty);
            SetMessageMapEntry(map, 9, 273, 768, 1018, 1018, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnSpinCountChanged);
            SetMessageMapEntry(map, 10, 273, 0, 1012, 1012, 3, (delegate*<CPhonetXEditorDlg*, uint, int, int>)&OnCommandAdd);
            // Ids 1013 and 1015 are the two controls SetModified enables and disables.
            SetMessageMapEntry(map, 11, 273, 0, 1013, 1013, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnSaveClicked);
            SetMessageMapEntry(map, 12, 273, 0, 1015, 1015, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnApplyClicked);
            SetMessageMapEntry(map, 13, 273, 0, 1014, 1014, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnHelpButton);
            SetMessageMapEntry(map, 14, 273, 0, 1016, 1016, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnBatchTestButton);
            SetMessageMapEntry(map, 15, 273, 0, 1017, 1017, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnAboutDlgButton);
            SetMessageMapEntry(map, 16, 83, 0, 0, 0, 4, (delegate*<CPhonetXEditorDlg*, tagHELPINFO*, int>)&OnHelpInfoMainDlg);
            SetMessageMapEntry(map, 17, 32771, 0, 0, 0, 3, (delegate*<CPhonetXEditorDlg*, uint, int, int>)&OnCommandHelp);
            SetMessageMapEntry(map, 18, 2, 0, 0, 0, 1, (delegate*<CPhonetXEditorDlg*, void>)&OnDestroyMainDlg);
            SetMessageMapEntry(map, 19, 55, 0, 0, 0, 5, (delegate*<CPhonetXEditorDlg*, HICON__*>)&GetMainDlgIcon);
            _messageMapMainDlg = map;
        }

        return _messageMapMainDlg;
    }


    internal unsafe static AFX_MSGMAP* GetThisMessageMapAddRule()
    {
        if (_messageMapAddRule == null)
        {
            AFX_MSGMAP* map = CreateMessageMap(3);
            SetMessageMapEntry(map, 0, 273, 768, 1023, 1023, 1, (delegate*<CAddRule*, void>)&OnChangePatternAddRule);
            SetMessageMapEntry(map, 1, 273, 768, 1022, 1022, 1, (delegate*<CAddRule*, void>)&OnChangeReplacementAddRule);
            SetMessageMapEntry(map, 2, 83, 0, 0, 0, 4, (delegate*<CAddRule*, tagHELPINFO*, int>)&OnHelpInfoAddRule);
            _messageMapAddRule = map;
        }

        return _messageMapAddRule;
    }


    internal unsafe static AFX_MSGMAP* GetThisMessageMapBatchTest()
    {
        if (_messageMapBatchTest == null)
        {
            AFX_MSGMAP* map = CreateMessageMap(3);
            SetMessageMapEntry(map, 0, 273, 0, 1037, 1037, 1, (delegate*<CBatchTest*, void>)&OnRunBatchTest);
            SetMessageMapEntry(map, 1, 273, 0, 2, 2, 1, (delegate*<CBatchTest*, void>)&OnCloseBatchTest);
            SetMessageMapEntry(map, 2, 83, 0, 0, 0, 4, (delegate*<CBatchTest*, tagHELPINFO*, int>)&OnHelpInfoBatchTest);
            _messageMapBatchTest = map;
        }

        return _messageMapBatchTest;
    }


    internal unsafe static AFX_MSGMAP* GetThisMessageMapAboutDlg()
    {
        if (_messageMapAboutDlg == null)
        {
            AFX_MSGMAP* map = CreateMessageMap(2);
            SetMessageMapEntry(map, 0, 273, 0, 1001, 1001, 1, (delegate*<CAboutDlg*, void>)&OnLibCheckAboutDlg);
            SetMessageMapEntry(map, 1, 83, 0, 0, 0, 4, (delegate*<CAboutDlg*, tagHELPINFO*, int>)&OnHelpInfoAboutDlg);
            _messageMapAboutDlg = map;
        }

        return _messageMapAboutDlg;
    }


    internal unsafe static AFX_MSGMAP* GetThisMessageMapApp()
    {
        if (_messageMapApp == null)
        {
            // With count 0 the map holds just the one extra entry.
            _messageMapApp = CreateMessageMap(0);
        }

        return _messageMapApp;
    }


    /// <summary>
    /// Attaches the shared string manager to a 4-byte string member at each offset;
    /// OnBatchTestButton and AddRule release the same offsets before freeing the object.
    /// </summary>
    internal unsafe static void ConstructStrings(void* _p_, params int[] offsets)
    {
        foreach (int offset in offsets)
        {
            AttachStringManager((CSimpleString*)((byte*)_p_ + offset), GetStringManagerInstance());
        }
    }


    internal unsafe static CPhonetXEditorDlg* ConstructMainDlg(CPhonetXEditorDlg* _p_)
    {
        ConstructDialog((CDialog*)_p_, 102, null);
        // The vtable pointer is stored after the base constructor returns, replacing whatever
        // ConstructDialog put in the object's first slot.
        if (_vtableMainDlg == null)
        {
            _vtableMainDlg = CreateVtable((delegate*<CPhonetXEditorDlg*, AFX_MSGMAP*>)&GetMessageMapMainDlg, (delegate*<CPhonetXEditorDlg*, CDataExchange*, void>)&DoDataExchangeMainDlg,
                (delegate*<CPhonetXEditorDlg*, void>)&OnInitMainDlg, (delegate*<CPhonetXEditorDlg*, tagMSG*, int>)&PreTranslateMainDlg);
        }

        *(void***)_p_ = _vtableMainDlg;
        // The strings at 132 and 136 receive the -phonetx and -qkb values in Main; 620 to 636 hold
        // the pattern, replacement, description, locale name and count text.
        ConstructStrings(_p_, 132, 136, 620, 624, 628, 632, 636);
        // The list control fills 640 to 740; the row index at 128 then starts at -1, meaning no
        // rule is loaded.
        ConstructDragDropList((CDragDropList*)((byte*)_p_ + 640UL));
        *(int*)((byte*)_p_ + 128UL) = -1;
        return _p_;
    }


    internal unsafe static CAddRule* ConstructAddRule(CAddRule* _p_, CWnd* pParent)
    {
        ConstructDialog((CDialog*)_p_, 129, pParent);
        if (_vtableAddRule == null)
        {
            _vtableAddRule = CreateVtable((delegate*<CAddRule*, AFX_MSGMAP*>)&GetMessageMapAddRule, (delegate*<CAddRule*, CDataExchange*, void>)&DoDataExchangeAddRule, null, null);
        }

        *(void***)_p_ = _vtableAddRule;
        ConstructStrings(_p_, 128, 132);
        return _p_;
    }


    internal unsafe static CBatchTest* ConstructBatchTest(CBatchTest* _p_, CWnd* pParent)
    {
        ConstructDialog((CDialog*)_p_, 130, pParent);
        if (_vtableBatchTest == null)
        {
            _vtableBatchTest = CreateVtable((delegate*<CBatchTest*, AFX_MSGMAP*>)&GetMessageMapBatchTest, (delegate*<CBatchTest*, CDataExchange*, void>)&DoDataExchangeBatchTest, null, null);
        }

        *(void***)_p_ = _vtableBatchTest;
        ConstructStrings(_p_, 128, 132, 136);
        return _p_;
    }


    internal unsafe static CAboutDlg* ConstructAboutDlg(CAboutDlg* _p_, CWnd* pParent)
    {
        ConstructDialog((CDialog*)_p_, 100, pParent);
        if (_vtableAboutDlg == null)
        {
            _vtableAboutDlg = CreateVtable((delegate*<CAboutDlg*, AFX_MSGMAP*>)&GetMessageMapAboutDlg, (delegate*<CAboutDlg*, CDataExchange*, void>)&DoDataExchangeAboutDlg, null, null);
        }

        *(void***)_p_ = _vtableAboutDlg;
        return _p_;
    }


    /// <summary>
    /// The three strings attached by ConstructBatchTest are released before FreeObject returns the
    /// 308-byte block.
    /// </summary>
    internal unsafe static void OnBatchTestButton(CPhonetXEditorDlg* _p_)
    {
        CBatchTest* dlg = ConstructBatchTest((CBatchTest*)AllocateObject(308U), (CWnd*)_p_);
        DoModal((CDialog*)dlg);
        ReleaseString((CString*)((byte*)dlg + 128UL));
        ReleaseString((CString*)((byte*)dlg + 132UL));
        ReleaseString((CString*)((byte*)dlg + 136UL));
        FreeObject(dlg);
    }


    internal unsafe static void OnAboutDlgButton(CPhonetXEditorDlg* _p_)
    {
        CAboutDlg* dlg = ConstructAboutDlg((CAboutDlg*)AllocateObject(116U), (CWnd*)_p_);
        DoModal((CDialog*)dlg);
        FreeObject(dlg);
    }


    internal unsafe static int InitBFEditWithOptions(df_session_info_** handle, sbyte* options)
    {
        return df_init_edit_mode(handle, options);
    }


    internal unsafe static void DestroyWaitCursor(CWaitCursor* _p_)
    {
        // _p_ is never read; the wait cursor is ended through the application object returned by
        // AfxGetApp.
        EndCmdTargetWaitCursor((CCmdTarget*)AfxGetApp());
    }


    internal unsafe static void ShowEngineError(CWnd* _p_, df_session_info_* session)
    {
        int code;
        // The engine writes its message as a narrow string into this 256-byte buffer; it is
        // widened into a CString for the message box, which gets flag value 16 where ShowMessage
        // passes 48.
        sbyte* message = stackalloc sbyte[256];
        df_error_info_get(session, &code, message);
        CString text;
        ToWideString(&text, message);
        fixed (char* caption = "PhonetX Editor")
        {
            MessageBoxFromWindow(_p_, GetStringBufferW((CSimpleString*)&text), (ushort*)caption, 16U);
        }

        ReleaseString(&text);
    }


    internal unsafe static void ShowMessage(CWnd* _p_, string text)
    {
        // Both strings stay pinned only for the duration of the message box call.
        fixed (char* message = text, caption = "PhonetX Editor")
        {
            MessageBoxFromWindow(_p_, (ushort*)message, (ushort*)caption, 48U);
        }
    }


    internal unsafe static void SetModified(CPhonetXEditorDlg* _p_, [MarshalAs(UnmanagedType.U1)] bool bChanged)
    {
        EnableWindow(GetSafeHwnd(GetDlgItem((CWnd*)_p_, 1013)), bChanged ? 1 : 0);
        EnableWindow(GetSafeHwnd(GetDlgItem((CWnd*)_p_, 1015)), bChanged ? 1 : 0);
    }


    internal unsafe static void UpdateControlStates(CPhonetXEditorDlg* _p_)
    {
        // GetNextItem(list, -1, 2) is the same lookup LoadSelectedRule uses for its row, so the
        // seven editing controls are enabled exactly when a row is found.
        int enable = GetNextItem((CListCtrl*)((byte*)_p_ + 640UL), -1, 2) >= 0 ? 1 : 0;
        foreach (int id in new[] { 1010, 1003, 1008, 1006, 1007, 1018, 1005 })
        {
            EnableWindow(GetSafeHwnd(GetDlgItem((CWnd*)_p_, id)), enable);
        }
    }


    // A row holds the pattern and replacement as its texts and MAKELONG(flags, count) as its data.
    internal unsafe static void InsertRuleRow(CListCtrl* list, int nItem, ushort* pattern, ushort* replacement, int flags, int count)
    {
        InsertListItemText(list, nItem, pattern);
        SetListItemText(list, nItem, 1, replacement);
        // Example: flags 7 and count 1 give 65543 (0x10007); flags must stay below 65536 for
        // BuildDefinition's low 16 bits to read them back whole.
        SetItemData(list, nItem, (uint)(count << 16 | flags));
    }


    internal unsafe static void LoadSelectedRule(CPhonetXEditorDlg* _p_)
    {
        CListCtrl* list = (CListCtrl*)((byte*)_p_ + 640UL);
        int row = GetNextItem(list, -1, 2);
        uint data = 0;
        CString text;
        // Column 0 goes to the string at 620 and column 1 to 624 (620 + column * 4); with no row,
        // both are assigned from null.
        for (int column = 0; column < 2; column++)
        {
            if (row >= 0)
            {
                GetItemText(list, &text, row, column);
                AssignStringObject((CString*)((byte*)_p_ + 620UL + column * 4), &text);
                ReleaseString(&text);
            }
            else
            {
                AssignWideString((CString*)((byte*)_p_ + 620UL + column * 4), null);
            }
        }

        if (row >= 0)
        {
            data = GetItemData(list, row);
        }

        *(int*)((byte*)_p_ + 608UL) = (int)(data & 1);
        *(int*)((byte*)_p_ + 612UL) = (int)(data >> 1 & 1);
        *(int*)((byte*)_p_ + 616UL) = (int)(data >> 2 & 1);
        // Example: data 196613 (0x30005) sets the ints at 608, 612 and 616 to 1, 0 and 1 and the
        // count text to 3; with no row, data stays 0, the text is empty and the slider goes to 1.
        fixed (char* count = row >= 0 ? (data >> 16).ToString() : "")
        {
            AssignWideString((CString*)((byte*)_p_ + 636UL), (ushort*)count);
        }

        // UpdateData with 0 pushes the fields into the controls; the row index and the cleared
        // change byte are stored after this call and SetSliderPos, so a change flag set during
        // them does not survive.
        UpdateData((CWnd*)_p_, 0);
        SetSliderPos((CSliderCtrl*)((byte*)_p_ + 740UL), row >= 0 ? (int)(data >> 16) : 1);
        *(int*)((byte*)_p_ + 128UL) = row;
        *(sbyte*)((byte*)_p_ + 120UL) = 0;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CommitCurrentRule(CPhonetXEditorDlg* _p_)
    {
        // An unchanged rule needs no write-back, so callers can go on at once.
        if (*(byte*)((byte*)_p_ + 120UL) == 0)
        {
            return true;
        }

        // UpdateData with 1 reads the controls into the fields; a zero result leaves the change
        // byte set and stops the caller.
        if (UpdateData((CWnd*)_p_, 1) == 0)
        {
            return false;
        }

        int row = *(int*)((byte*)_p_ + 128UL);
        // With no row loaded the edits have no target, and only the change byte is cleared.
        if (row >= 0)
        {
            if (IsStringEmpty((CSimpleString*)((byte*)_p_ + 620UL)))
            {
                ShowMessage((CWnd*)_p_, "A rule needs a pattern.");
                return false;
            }

            CListCtrl* list = (CListCtrl*)((byte*)_p_ + 640UL);
            // Rebuilds the bit set from the three ints: 1, 0 and 1 give 5, and with slider
            // position 3 the item data becomes 196613.
            int flags = (*(int*)((byte*)_p_ + 608UL) != 0 ? 1 : 0) | (*(int*)((byte*)_p_ + 612UL) != 0 ? 2 : 0) | (*(int*)((byte*)_p_ + 616UL) != 0 ? 4 : 0);
            SetListItemText(list, row, 0, GetStringBufferW((CSimpleString*)((byte*)_p_ + 620UL)));
            SetListItemText(list, row, 1, GetStringBufferW((CSimpleString*)((byte*)_p_ + 624UL)));
            SetItemData(list, row, (uint)(GetSliderPos((CSliderCtrl*)((byte*)_p_ + 740UL)) << 16 | flags));
        }

        *(sbyte*)((byte*)_p_ + 120UL) = 0;
        return true;
    }


    // A definition of the main dialog's library from its list rows, in their order, with its locale and description.
    internal unsafe static int BuildDefinition(CPhonetXEditorDlg* _p_, uint* id)
    {
        // The session pointer at offset 116 is stored as a 32-bit integer.
        df_session_info_* session = (df_session_info_*)(*(int*)((byte*)_p_ + 116UL));
        CListCtrl* list = (CListCtrl*)((byte*)_p_ + 640UL);
        DfbString name, iso, description;
        ConstructDfbString(&name);
        ConstructDfbString(&iso);
        ConstructDfbString(&description);
        AssignDfbString(&name, GetStringBufferW((CSimpleString*)((byte*)_p_ + 132UL)));
        AssignDfbString(&iso, GetStringBufferW((CSimpleString*)((byte*)_p_ + 632UL)));
        AssignDfbString(&description, GetStringBufferW((CSimpleString*)((byte*)_p_ + 628UL)));
        // Creates a definition named by the -phonetx string at 132 and gets its id; 0 means
        // success here and in each engine call below.
        int result = df_phonetx_create(session, GetDfbStringBuffer(&name), id);
        if (result == 0)
        {
            uint code;
            // A failed locale lookup leaves result nonzero, so no rules are added and the
            // definition is unloaded.
            result = df_locale_code_get_by_iso_name(session, GetDfbStringBuffer(&iso), &code);
            if (result == 0)
            {
                result = df_phonetx_locale_info_set(session, *id, GetDfbStringBuffer(&iso), GetDfbStringBuffer(&description), code);
            }

            int count = GetItemCount(list);
            // Rows go in list order, reusing iso and description as scratch strings for pattern
            // and replacement; the first failing add ends the loop.
            for (int row = 0; row < count && result == 0; row++)
            {
                CString text;
                GetItemText(list, &text, row, 0);
                AssignDfbString(&iso, GetStringBufferW((CSimpleString*)&text));
                ReleaseString(&text);
                GetItemText(list, &text, row, 1);
                AssignDfbString(&description, GetStringBufferW((CSimpleString*)&text));
                ReleaseString(&text);
                uint data = GetItemData(list, row);
                uint index;
                result = df_phonetx_rule_add(session, *id, GetDfbStringBuffer(&iso), GetDfbStringBuffer(&description), (int)(data & 0xFFFF), (int)(data >> 16), &index);
            }

            // On any failure after creation the definition is unloaded here; on success it stays
            // loaded and the caller must unload id, as SaveRuleFile and RunBatchTest do.
            if (result != 0)
            {
                df_phonetx_unload(session, *id);
            }
        }

        FreeDfbString(&name);
        FreeDfbString(&iso);
        FreeDfbString(&description);
        return result;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SaveRuleFile(CPhonetXEditorDlg* _p_)
    {
        // Pending field edits go into the list first, because BuildDefinition reads only the list
        // rows.
        if (!CommitCurrentRule(_p_))
        {
            return false;
        }

        df_session_info_* session = (df_session_info_*)(*(int*)((byte*)_p_ + 116UL));
        CWaitCursor wait;
        BeginWaitCursor(&wait);
        uint id;
        int result = BuildDefinition(_p_, &id);
        if (result == 0)
        {
            result = df_phonetx_save(session, id, (df_lock*)(*(int*)((byte*)_p_ + 124UL)));
            // The definition is unloaded whether or not the save succeeded.
            df_phonetx_unload(session, id);
        }

        DestroyWaitCursor(&wait);
        // Errors are reported after the wait cursor has ended; on success the byte at 121 is set
        // and controls 1013 and 1015 are disabled.
        if (result != 0)
        {
            ShowEngineError((CWnd*)_p_, session);
            return false;
        }

        *(sbyte*)((byte*)_p_ + 121UL) = 1;
        SetModified(_p_, false);
        return true;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SaveRuleFileAs(CPhonetXEditorDlg* _p_)
    {
        if (!CommitCurrentRule(_p_))
        {
            return false;
        }

        df_session_info_* session = (df_session_info_*)(*(int*)((byte*)_p_ + 116UL));
        DfbString name, iso;
        ConstructDfbString(&name);
        ConstructDfbString(&iso);
        AssignDfbString(&name, GetStringBufferW((CSimpleString*)((byte*)_p_ + 132UL)));
        AssignDfbString(&iso, GetStringBufferW((CSimpleString*)((byte*)_p_ + 632UL)));
        // Uses the library name at 132 and the locale at 632, with the lock at 124; on success the
        // byte at 122 is set before saving.
        int result = df_phonetx_edit_new(session, GetDfbStringBuffer(&name), GetDfbStringBuffer(&iso), (df_lock*)(*(int*)((byte*)_p_ + 124UL)));
        FreeDfbString(&name);
        FreeDfbString(&iso);
        if (result != 0)
        {
            ShowEngineError((CWnd*)_p_, session);
            return false;
        }

        *(sbyte*)((byte*)_p_ + 122UL) = 1;
        // CommitCurrentRule has already cleared the change byte, so SaveRuleFile's own commit
        // returns true at once.
        return SaveRuleFile(_p_);
    }


    internal unsafe static void AddRule(CPhonetXEditorDlg* _p_)
    {
        // Commits first so the current rule's edits are kept before the selection moves to the new
        // row.
        if (!CommitCurrentRule(_p_))
        {
            return;
        }

        CAddRule* dlg = ConstructAddRule((CAddRule*)AllocateObject(136U), (CWnd*)_p_);
        // Only result 1 appends a row; the two dialog strings are released either way.
        if (DoModal((CDialog*)dlg) == 1)
        {
            CListCtrl* list = (CListCtrl*)((byte*)_p_ + 640UL);
            int row = GetItemCount(list);
            // The new row goes after the last one with flags 7 and count 1, which gives item data
            // 65543.
            InsertRuleRow(list, row, GetStringBufferW((CSimpleString*)((byte*)dlg + 128UL)), GetStringBufferW((CSimpleString*)((byte*)dlg + 132UL)), 7, 1);
            // Read after the insert but before the new row's state is set, so it finds the
            // previously selected row; that row is set to state 0 under mask 3, and the new row
            // gets state 3.
            int selected = GetNextItem(list, -1, 2);
            if (selected >= 0)
            {
                SetListItemState(list, selected, 0, 3);
            }

            SetListItemState(list, row, 3, 3);
            EnsureVisibleItem(list, row, 0);
            // Loading the new row refills the fields and clears the change byte; 121 is then
            // cleared and the save controls are enabled, because the list itself changed.
            LoadSelectedRule(_p_);
            UpdateControlStates(_p_);
            *(sbyte*)((byte*)_p_ + 121UL) = 0;
            SetModified(_p_, true);
        }

        ReleaseString((CString*)((byte*)dlg + 128UL));
        ReleaseString((CString*)((byte*)dlg + 132UL));
        FreeObject(dlg);
    }


    internal unsafe static void UpdateAddRuleFields(CAddRule* _p_)
    {
        UpdateData((CWnd*)_p_, 1);
        CWnd* ok = GetDlgItem((CWnd*)_p_, 1);
        // Button id 1 is enabled only while the pattern string at 128 is non-empty.
        if (IsStringEmpty((CSimpleString*)((byte*)_p_ + 128UL)))
        {
            EnableWindowFalse(ok);
        }
        else
        {
            EnableWindowTrue(ok);
        }
    }


    internal unsafe static void RunBatchTest(CBatchTest* _p_)
    {
        *(sbyte*)((byte*)_p_ + 117UL) = 1;
        *(sbyte*)((byte*)_p_ + 116UL) = 0;
        // Byte 117 marks a run in progress and byte 116 is cleared because the reading loop stops
        // once it becomes nonzero; the control at 224 stays disabled until the end.
        EnableWindowFalse((CWnd*)((byte*)_p_ + 224UL));
        CPhonetXEditorDlg* main = (CPhonetXEditorDlg*)GetParentWindow((CWnd*)_p_);
        // Engine calls use the parent main dialog's session and its current list rows.
        df_session_info_* session = (df_session_info_*)(*(int*)((byte*)main + 116UL));
        DfbString inputPath, outputPath;
        ConstructDfbString(&inputPath);
        ConstructDfbString(&outputPath);
        AssignDfbString(&inputPath, GetStringBufferW((CSimpleString*)((byte*)_p_ + 128UL)));
        AssignDfbString(&outputPath, GetStringBufferW((CSimpleString*)((byte*)_p_ + 132UL)));
        np_textfile* input;
        np_textfile* output;
        sbyte* line = stackalloc sbyte[256];
        sbyte* result = stackalloc sbyte[256];
        sbyte* both = stackalloc sbyte[512];
        int length, total = 0;
        uint id;
        if (np_fio_text_open(GetDfbStringBuffer(&inputPath), 0, 0, 0, &input) != 0)
        {
            ShowMessage((CWnd*)_p_, "The input file cannot be opened.");
        }
        else
        {
            // The first pass only counts lines so that total can set the progress range; the file
            // is then reopened so reading starts again from its beginning.
            while (np_fio_text_readline(input, line, 256, &length) == 0)
            {
                total++;
            }

            np_fio_text_close(input);
            np_fio_text_open(GetDfbStringBuffer(&inputPath), 0, 0, 0, &input);
            if (np_fio_text_open(GetDfbStringBuffer(&outputPath), 1, 0, 0, &output) != 0)
            {
                ShowMessage((CWnd*)_p_, "The output file cannot be opened.");
            }
            else
            {
                // The definition is built only once both files are open, and it is unloaded after
                // the loop or after a failed prepare.
                if (BuildDefinition(main, &id) != 0)
                {
                    ShowEngineError((CWnd*)_p_, session);
                }
                else if (df_phonetx_prepare(session, id) != 0)
                {
                    ShowEngineError((CWnd*)_p_, session);
                    df_phonetx_unload(session, id);
                }
                else
                {
                    HWND__* progress = GetSafeHwnd((CWnd*)((byte*)_p_ + 140UL));
                    CWnd* done = GetDlgItem((CWnd*)_p_, 1026);
                    // The progress control receives total before the loop and each line's count
                    // after that line.
                    SendMessageW(progress, 1030, 0, total);
                    tagMSG msg;
                    // The loop ends on the stop byte at 116, at the end of input, or on the first
                    // engine error; count starts at 1, so the first processed line shows 1.
                    for (int count = 1; *(byte*)((byte*)_p_ + 116UL) == 0 && np_fio_text_readline(input, line, 256, &length) == 0; count++)
                    {
                        if (df_phonetx_execute(session, id, line, result, 256) != 0)
                        {
                            ShowEngineError((CWnd*)_p_, session);
                            break;
                        }

                        // Joins the input line, a tab (byte 9) and the result: line abc with
                        // result xyz is written as abc, a tab, then xyz.
                        int n = 0;
                        for (sbyte* s = line; *s != 0; s++)
                        {
                            both[n++] = *s;
                        }

                        both[n++] = 9;
                        for (sbyte* s = result; *s != 0; s++)
                        {
                            both[n++] = *s;
                        }

                        both[n] = 0;
                        np_fio_text_writeline(output, both);
                        fixed (char* text = count.ToString())
                        {
                            SetWindowTextW(done, (ushort*)text);
                        }

                        SendMessageW(progress, 1026, (uint)count, 0);
                        // Draining pending messages keeps the dialog responsive during the run,
                        // and a handler dispatched here can stop the loop by setting byte 116.
                        while (PeekMessageW(&msg, null, 0, 0, 1) != 0)
                        {
                            TranslateMessage(&msg);
                            DispatchMessageW(&msg);
                        }
                    }

                    df_phonetx_unload(session, id);
                }

                np_fio_text_close(output);
            }

            np_fio_text_close(input);
        }

        // Both path strings are freed on every path through the method, before byte 117 and the
        // control at 224 are restored.
        FreeDfbString(&inputPath);
        FreeDfbString(&outputPath);
        *(sbyte*)((byte*)_p_ + 117UL) = 0;
        EnableWindowTrue((CWnd*)((byte*)_p_ + 224UL));
    }
}
