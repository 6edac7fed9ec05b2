/*
 * Static helpers that work on native objects through raw pointers. Most are thin wrappers that
 * turn MFC window, menu, button, edit and tooltip calls into Win32 calls on the handle stored in
 * each object. Others are ATL assignment and lifetime helpers, plus the data-exchange and
 * mode-switching logic of a method editor dialog, its event page and a mode control dialog. Fields
 * are reached by fixed byte offsets, and pointers are read and stored as 32-bit ints, so every
 * layout assumes 4-byte pointers. The dialogs share state through pointers held in their fields;
 * for example, the mode control dialog pushes mode changes to its parent window, treated as a
 * CMethodEditDlg.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Picks one of four channel blocks inside the object whose pointer sits at offset 1992 of the
    /// grid, and reads two decimal counts from it. Returns true for channel indexes 0 to 3 and
    /// false otherwise.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CEventGrid__Convert(CEventGrid* pEventGrid, ATL.CStringA* sChannel, int* nExternalPressureNumber, int* nExternalPressureDecimals)
    {
        bool result = true;
        // Both outputs are set to -1 before the switch, so callers see -1 when the channel is
        // unknown or when the selected block's enum has no entries, even though the latter still
        // returns true.
        int nSelect = CEventGrid__ConvertSelect(pEventGrid, sChannel);
        *nExternalPressureNumber = -1;
        *nExternalPressureDecimals = -1;

        switch (nSelect)
        {
            // The blocks are 680 bytes apart (464, 1144, 1824, 2504). In each block the enum is at
            // +0, the decimals float at +420 and the number float at +296; for block 0 that gives
            // 884 and 760.
            case 0:
                if (TalrelorXmlEnum__GetCount((TalrelorXmlEnum*)(*(int*)((nint)pEventGrid + 1992) + 464)) != 0)
                {
                    *nExternalPressureDecimals = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 884));
                    *nExternalPressureNumber = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 760));
                }
                break;

            case 1:
                if (TalrelorXmlEnum__GetCount((TalrelorXmlEnum*)(*(int*)((nint)pEventGrid + 1992) + 1144)) != 0)
                {
                    *nExternalPressureDecimals = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 1564));
                    *nExternalPressureNumber = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 1440));
                }
                break;

            case 2:
                if (TalrelorXmlEnum__GetCount((TalrelorXmlEnum*)(*(int*)((nint)pEventGrid + 1992) + 1824)) != 0)
                {
                    *nExternalPressureDecimals = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 2244));
                    *nExternalPressureNumber = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 2120));
                }
                break;

            case 3:
                if (TalrelorXmlEnum__GetCount((TalrelorXmlEnum*)(*(int*)((nint)pEventGrid + 1992) + 2504)) != 0)
                {
                    *nExternalPressureDecimals = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 2924));
                    *nExternalPressureNumber = TalrelorXmlFloat__Decimals((TalrelorXmlFloat*)(*(int*)((nint)pEventGrid + 1992) + 2800));
                }
                break;

            // Any index outside 0 to 3 leaves both outputs at -1 and reports failure.
            default:
                result = false;
                break;
        }

        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CStringA__Equals(ATL.CStringA* str1, ATL.CStringA* str2)
    {
        // Compares str1 against the character buffer of str2, so the comparison is by content
        // rather than by object address.
        return CStringA__IsEqual(str1, CSimpleStringA__GetString((ATL.CSimpleStringA*)str2)) != 0;
    }

    /// <summary>
    /// Ownership of the BSTR moves from src to this_ptr, and src is left at 0 so the string is
    /// freed only once.
    /// </summary>
    internal static unsafe ATL.CComBSTR* ATL__CComBSTR__op_MoveAssign(ATL.CComBSTR* this_ptr, ATL.CComBSTR* src)
    {
        // When both hold the same BSTR nothing happens; freeing it first would destroy the string
        // the target is about to keep.
        if (*(int*)this_ptr != *(int*)src)
        {
            SysFreeString((char*)*(int*)this_ptr);
            *(int*)this_ptr = *(int*)src;
            *(int*)src = 0;
        }

        return this_ptr;
    }

    internal static unsafe __POSITION* CPtrList__GetHeadPosition(CPtrList* this_ptr)
    {
        // The head position is the pointer stored at offset 4 of the list.
        return (__POSITION*)*(int*)((nint)this_ptr + 4);
    }

    internal static unsafe void CWnd__ClientToScreen(CWnd* this_ptr, tagPOINT* lpPoint)
    {
        // Every CWnd wrapper in this class reads the window handle from offset 32 of the object.
        ClientToScreen((HWND__*)*(int*)((nint)this_ptr + 32), lpPoint);
    }

    internal static unsafe uint CMenu__EnableMenuItem(CMenu* this_ptr, uint nIDEnableItem, uint nEnable)
    {
        // CMenu wrappers read the menu handle from offset 4.
        return (uint)EnableMenuItem((HMENU__*)*(int*)((nint)this_ptr + 4), nIDEnableItem, nEnable);
    }

    internal static unsafe CMenu* CMenu__GetSubMenu(CMenu* this_ptr, int nPos)
    {
        // The returned CMenu comes from CMenu__FromHandlePermanent, looked up by the raw handle
        // from GetSubMenu.
        return CMenu__FromHandlePermanent(GetSubMenu((HMENU__*)*(int*)((nint)this_ptr + 4), nPos));
    }

    internal static unsafe int CMenu__AppendMenu(CMenu* this_ptr, uint nFlags, uint nIDNewItem, sbyte* lpszNewItem)
    {
        return AppendMenuA((HMENU__*)*(int*)((nint)this_ptr + 4), nFlags, nIDNewItem, lpszNewItem);
    }

    internal static unsafe int CMenu__CreatePopupMenu(CMenu* this_ptr)
    {
        return CMenu__Attach(this_ptr, CreatePopupMenu());
    }

    internal static unsafe int CMenu__LoadMenu(CMenu* this_ptr, uint nIDResource)
    {
        // The resource ID is passed cast to a pointer, the integer-resource form, both to find the
        // module that holds it and to load the menu. The result is attached to this CMenu.
        return CMenu__Attach(this_ptr, LoadMenuW(AfxFindResourceHandle((sbyte*)(ushort)nIDResource, (sbyte*)4), (char*)(ushort)nIDResource));
    }

    /// <summary>
    /// Binds seven controls to member wrappers first, then exchanges check states, combo indexes
    /// and floats with fields at offsets 1136 to 1172. The check for ID 267 lands in field 1172,
    /// which CEventPage__UpdateData reads afterwards.
    /// </summary>
    internal static unsafe void CEventPage__DoDataExchange(CEventPage* this_ptr, CDataExchange* pDX)
    {
        DDX_Control(pDX, 373, (CWnd*)((nint)this_ptr + 496));
        DDX_Control(pDX, 374, (CWnd*)((nint)this_ptr + 624));
        DDX_Control(pDX, 377, (CWnd*)((nint)this_ptr + 240));
        DDX_Control(pDX, 378, (CWnd*)((nint)this_ptr + 368));
        DDX_Control(pDX, 385, (CWnd*)((nint)this_ptr + 752));
        DDX_Control(pDX, 386, (CWnd*)((nint)this_ptr + 880));
        DDX_Control(pDX, 390, (CWnd*)((nint)this_ptr + 1008));
        DDX_Check(pDX, 373, (int*)((nint)this_ptr + 1136));
        DDX_Check(pDX, 374, (int*)((nint)this_ptr + 1140));
        DDX_CBIndex(pDX, 385, (int*)((nint)this_ptr + 1156));
        DDX_CBIndex(pDX, 386, (int*)((nint)this_ptr + 1160));
        DDX_TalrelorXmlFloat(pDX, 377, (float*)((nint)this_ptr + 1144));
        DDX_TalrelorXmlFloat(pDX, 378, (float*)((nint)this_ptr + 1148));
        DDX_CBIndex(pDX, 390, (int*)((nint)this_ptr + 1152));
        DDX_TalrelorXmlFloat(pDX, 236, (float*)((nint)this_ptr + 1164));
        DDX_TalrelorXmlFloat(pDX, 205, (float*)((nint)this_ptr + 1168));
        DDX_Check(pDX, 267, (int*)((nint)this_ptr + 1172));
        DDX_Control(pDX, 391, (CWnd*)((nint)this_ptr + 1176));
    }

    internal static unsafe AFX_MSGMAP* CEventPage__GetMessageMap(CEventPage* this_ptr)
    {
        return CEventPage__GetThisMessageMap();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CEventPage__InitializeCognexOcx(CEventPage* this_ptr)
    {
        // The event command pointer is kept at offset 1304. With no command, nothing is loaded and
        // false is returned.
        if (*(int*)((nint)this_ptr + 1304) != 0)
        {
            CEventPage__CmdLoadCognex(*(int*)((nint)this_ptr + 1304));
            return true;
        }
        else
        {
            return false;
        }
    }

    internal static unsafe int CEventPage__OnNcActivate(CEventPage* this_ptr, int bActive)
    {
        // When GXDiscardNcActivate returns nonzero, activation is reported as handled (1) without
        // default processing.
        return (GXDiscardNcActivate() != 0) ? 1 : CWnd__Default((CWnd*)this_ptr);
    }

    internal static unsafe int CEventPage__OnSetCursor(CEventPage* this_ptr, uint wParam, int lParam)
    {
        return CWnd__OnSetCursor((CWnd*)this_ptr, wParam, lParam);
    }

    internal static unsafe void CEventPage__UpdateData(CEventPage* this_ptr)
    {
        // UpdateData(1) pulls control values into the fields first, so field 1172 reflects the
        // current check state before it is used.
        CWnd__UpdateData((CWnd*)this_ptr, 1);
        bool bEnabled = (*(int*)((nint)this_ptr + 1172) != 0);
        CEventCmd__SetEnabled(*(int*)((nint)this_ptr + 1304), bEnabled);
        // The owning CMethodEditDlg pointer is held at offset 192; marking it modified records the
        // edit there.
        CMethodEditDlg__SetModified((CMethodEditDlg*)*(int*)((nint)this_ptr + 192), 1);
    }

    internal static unsafe void CEventPage__RetrieveData(CEventPage* this_ptr)
    {
        // Same save direction as CEventPage__UpdateData, but it neither touches the event command
        // nor marks the dialog modified.
        CWnd__UpdateData((CWnd*)this_ptr, 1);
    }

    internal static unsafe void CWnd__GetWindowRect(CWnd* this_ptr, tagRECT* lpRect)
    {
        GetWindowRect((HWND__*)*(int*)((nint)this_ptr + 32), lpRect);
    }

    internal static unsafe int CWnd__OnNcActivate(CWnd* this_ptr, int bActive)
    {
        return CWnd__Default(this_ptr);
    }

    internal static unsafe void CWnd__OnSize(CWnd* this_ptr, uint nType, int cx, int cy)
    {
        CWnd__Default(this_ptr);
    }

    internal static unsafe _bstr_t.Data_t* _bstr_t__Data_t__Data_t(_bstr_t.Data_t* this_ptr, char* s)
    {
        *(int*)((nint)this_ptr + 4) = 0;
        *(int*)((nint)this_ptr + 8) = 1;
        *(int*)this_ptr = (int)SysAllocString(s);

        // SysAllocString returns null for a null input, so an error is raised only when a non-null
        // string could not be allocated.
        if (*(int*)this_ptr == 0 && s != null)
        {
            _com_issue_error(-2147024882);
        }

        return this_ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CMethodEditDlg__Validate(CMethodEditDlg* this_ptr)
    {
        return false;
    }

    /// <summary>
    /// Field 896 selects the mode. When it is nonzero, only that control is refreshed through
    /// CMethodEditDlg__UpdateControl. When it is zero, the full exchange binds four controls and
    /// moves the float at offset 840 through control 268.
    /// </summary>
    internal static unsafe void CMethodEditDlg__DoDataExchange(CMethodEditDlg* this_ptr, CDataExchange* pDX)
    {
        if (*(int*)((nint)this_ptr + 896) != 0)
        {
            CMethodEditDlg__UpdateControl(this_ptr, (uint)*(int*)((nint)this_ptr + 896));
        }
        else
        {
            DDX_Control(pDX, 268, (CWnd*)((nint)this_ptr + 176));
            DDX_Control(pDX, 253, (CWnd*)((nint)this_ptr + 304));
            DDX_Control(pDX, 375, (CWnd*)((nint)this_ptr + 432));
            DDX_TalrelorXmlFloat(pDX, 268, (float*)((nint)this_ptr + 840));
            DDX_Control(pDX, 393, (CWnd*)((nint)this_ptr + 560));
        }
    }

    /// <summary>
    /// The curve string from the method object at offset 1076 is copied into dest. The dialog is
    /// then marked unmodified so that loading does not count as an edit.
    /// </summary>
    internal static unsafe void CMethodEditDlg__InitializeFlowCurve(CMethodEditDlg* this_ptr, _bstr_t* dest)
    {
        _bstr_t__Assign(dest, W2475XmlMethod__GetCurve((W2475XmlMethod*)*(int*)((nint)this_ptr + 1076)));
        CMethodEditDlg__SetModified(this_ptr, 0);
    }

    /// <summary>
    /// Writes the dialog's float (offset 840) and selection (offset 1080) back into the method only
    /// when at least one differs. Example: the float is unchanged but the selection goes from 0 to
    /// 2, so both are written and the dialog is marked modified.
    /// </summary>
    internal static unsafe void CMethodEditDlg__ExchangeData(CMethodEditDlg* this_ptr)
    {
        W2475XmlMethod* pMethod = (W2475XmlMethod*)*(int*)((nint)this_ptr + 1076);
        bool doSet = false;

        if (TalrelorXmlFloat__IsDifferent((TalrelorXmlFloat*)((nint)pMethod + 80), *(float*)((nint)this_ptr + 840)))
        {
            doSet = true;
        }

        if (TalrelorXmlEnum__GetSel((TalrelorXmlEnum*)((nint)pMethod + 208)) != *(int*)((nint)this_ptr + 1080))
        {
            doSet = true;
        }

        if (doSet)
        {
            TalrelorXmlFloat__Set((TalrelorXmlFloat*)((nint)pMethod + 80), *(float*)((nint)this_ptr + 840));
            TalrelorXmlEnum__SetSel((TalrelorXmlEnum*)((nint)pMethod + 208), *(int*)((nint)this_ptr + 1080));
            CMethodEditDlg__SetModified(this_ptr, 1);
        }
    }

    internal static unsafe AFX_MSGMAP* CMethodEditDlg__GetMessageMap(CMethodEditDlg* this_ptr)
    {
        return CMethodEditDlg__GetThisMessageMap();
    }

    internal static unsafe int CMethodEditDlg__OnNcHitTest(CMethodEditDlg* this_ptr, uint id, int hwndCaller)
    {
        // A null dialog yields a zero handle, the same rule as CWnd__GetSafeHwnd.
        HWND__* hwndSelf = (this_ptr != null) ? (HWND__*)*(int*)((nint)this_ptr + 32) : (HWND__*)0;

        // Acts only when the caller's handle equals this dialog's own handle, the value
        // CMethodEditDlg__UpdateSliders posts as lParam.
        if ((nint)(nuint)(uint)hwndCaller == (nint)hwndSelf)
        {
            *(int*)((nint)this_ptr + 896) = (int)id;
            // Field 896 is set only for the length of this call, so DoDataExchange refreshes just
            // control id. It is then reset to 0 so later exchanges run in full.
            CWnd__UpdateData((CWnd*)this_ptr, 1);
            *(int*)((nint)this_ptr + 896) = 0;
        }

        return 0;
    }

    internal static unsafe void CMethodEditDlg__UpdateSliders(CMethodEditDlg* this_ptr)
    {
        HWND__* hwndSelf = (this_ptr != null) ? (HWND__*)*(int*)((nint)this_ptr + 32) : (HWND__*)0;
        // Posts rather than sends, so the message is handled later from the queue instead of
        // inside the current call.
        PostMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0x432, 0x10C, (int)hwndSelf);
    }

    internal static unsafe int CMethodEditDlg__PreTranslateMessage(CMethodEditDlg* this_ptr, tagMSG* pMsg)
    {
        // m_bInProcess is a shared static flag. A reentrant call skips the tooltip work and goes
        // straight to the dialog's translation.
        if (!m_bInProcess)
        {
            m_bInProcess = true;

            // The tooltip control sits at offset 904, with its handle at +32. A zero handle means
            // there is no tooltip, and the flag is cleared before the early return.
            if (*(int*)((nint)this_ptr + 904 + 32) == 0)
            {
                m_bInProcess = false;
                return CDialog__PreTranslateMessage((CDialog*)this_ptr, pMsg);
            }

            HWND__* hwndToolTip = (HWND__*)*(int*)((nint)this_ptr + 904 + 32);
            // Sends the same two messages that CToolTipCtrl__Activate (with 1) and
            // CToolTipCtrl__RelayEvent use: the tooltip is activated, then handed the message.
            SendMessageA(hwndToolTip, 0x401, 1, 0);

            HWND__* hwndRelay = (HWND__*)*(int*)((nint)this_ptr + 904 + 32);
            SendMessageA(hwndRelay, 0x407, 0, (int)pMsg);

            m_bInProcess = false;
        }

        // The dialog's own translation decides whether the message was handled, so it is still
        // dispatched when it was not.
        return CDialog__PreTranslateMessage((CDialog*)this_ptr, pMsg);
    }

    internal static unsafe int CMethodEditDlg__OnNcLButtonDown(CMethodEditDlg* this_ptr, uint nHitTest, int lParam)
    {
        CMethodEditDlg__SetFlowRateCurve((CWnd*)this_ptr);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CMethodEditDlg__OnSetActive(CMethodEditDlg* this_ptr)
    {
        // Field 864 holds the event page. The page's Cognex control is initialized only when that
        // pointer is nonzero, and the result is false otherwise.
        return (*(int*)((nint)this_ptr + 864) != 0) && CEventPage__InitializeCognexOcx((CEventPage*)*(int*)((nint)this_ptr + 864));
    }

    internal static unsafe AFX_MSGMAP* CModeControlDlg__GetMessageMap(CModeControlDlg* this_ptr)
    {
        return CModeControlDlg__GetThisMessageMap();
    }

    /// <summary>
    /// Binds ten controls. The three buttons at offsets 168, 296 and 424 are the ones the mode
    /// handlers below check and uncheck.
    /// </summary>
    internal static unsafe void CModeControlDlg__DoDataExchange(CModeControlDlg* this_ptr, CDataExchange* pDX)
    {
        DDX_Control(pDX, 516, (CWnd*)((nint)this_ptr + 2080));
        DDX_Control(pDX, 317, (CWnd*)((nint)this_ptr + 168));
        DDX_Control(pDX, 318, (CWnd*)((nint)this_ptr + 296));
        DDX_Control(pDX, 445, (CWnd*)((nint)this_ptr + 424));
        DDX_Control(pDX, 451, (CWnd*)((nint)this_ptr + 552));
        DDX_Control(pDX, 452, (CWnd*)((nint)this_ptr + 832));
        DDX_Control(pDX, 453, (CWnd*)((nint)this_ptr + 1112));
        DDX_Control(pDX, 454, (CWnd*)((nint)this_ptr + 1392));
        DDX_Control(pDX, 501, (CWnd*)((nint)this_ptr + 1672));
        DDX_Control(pDX, 502, (CWnd*)((nint)this_ptr + 1952));
    }

    /// <summary>
    /// Field 2376 holds the current mode, 1 to 3, and each of the three handlers targets one mode.
    /// Clicking the button of the mode already in effect does nothing.
    /// </summary>
    internal static unsafe void CModeControlDlg__UpdateOnCBInOutFlowSep(CModeControlDlg* this_ptr)
    {
        if (*(int*)((nint)this_ptr + 2376) != 1)
        {
            CMethodEditDlg* pParentWnd = (CMethodEditDlg*)CWnd__FromHandle(GetParent((HWND__*)*(int*)((nint)this_ptr + 32)));
            // The parent is marked modified before ApplyMode runs, so it stays marked even when
            // the mode is rejected.
            CMethodEditDlg__SetModified(pParentWnd, 1);

            // On success the new mode is stored and the other two buttons are unchecked with the
            // same message CButton__SetCheck sends. The clicked button itself is not set here.
            if (CMethodEditDlg__ApplyMode(pParentWnd, 1))
            {
                *(int*)((nint)this_ptr + 2376) = 1;
                SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                CMethodEditDlg__RefreshData(pParentWnd);
                return;
            }

            // When ApplyMode refuses, the check states are put back to match the stored mode. A
            // stored value outside 1 to 3 matches no case and leaves the buttons as they are.
            int lastActiveSolv = *(int*)((nint)this_ptr + 2376);
            switch (lastActiveSolv)
            {
                case 1:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 1, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                    break;

                case 2:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 1, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                    break;

                case 3:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 1, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// Same flow as CModeControlDlg__UpdateOnCBInOutFlowSep, targeting mode 2. Example: the mode is
    /// 1 and ApplyMode(2) fails, so case 1 rechecks the button at 168 and unchecks 296 and 424.
    /// </summary>
    internal static unsafe void CModeControlDlg__OnCBInOutEndCompSol(CModeControlDlg* this_ptr)
    {
        if (*(int*)((nint)this_ptr + 2376) != 2)
        {
            CMethodEditDlg* pParentWnd = (CMethodEditDlg*)CWnd__FromHandle(GetParent((HWND__*)*(int*)((nint)this_ptr + 32)));
            CMethodEditDlg__SetModified(pParentWnd, 1);

            if (CMethodEditDlg__ApplyMode(pParentWnd, 2))
            {
                *(int*)((nint)this_ptr + 2376) = 2;
                SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                CMethodEditDlg__RefreshData(pParentWnd);
                return;
            }

            int lastActiveSolv = *(int*)((nint)this_ptr + 2376);
            switch (lastActiveSolv)
            {
                case 1:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 1, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                    break;

                case 2:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 1, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                    break;

                case 3:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 1, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// Same flow for mode 3; on success the buttons for modes 1 and 2 are unchecked.
    /// </summary>
    internal static unsafe void CModeControlDlg__OnCBSolventAOverTime(CModeControlDlg* this_ptr)
    {
        if (*(int*)((nint)this_ptr + 2376) != 3)
        {
            CMethodEditDlg* pParentWnd = (CMethodEditDlg*)CWnd__FromHandle(GetParent((HWND__*)*(int*)((nint)this_ptr + 32)));
            CMethodEditDlg__SetModified(pParentWnd, 1);

            if (CMethodEditDlg__ApplyMode(pParentWnd, 3))
            {
                *(int*)((nint)this_ptr + 2376) = 3;
                SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                CMethodEditDlg__RefreshData(pParentWnd);
                return;
            }

            int lastActiveSolv = *(int*)((nint)this_ptr + 2376);
            switch (lastActiveSolv)
            {
                case 1:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 1, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                    break;

                case 2:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 1, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 0, 0);
                    break;

                case 3:
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 168 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 296 + 32), 0xF1, 0, 0);
                    SendMessageA((HWND__*)*(int*)((nint)this_ptr + 424 + 32), 0xF1, 1, 0);
                    break;
            }
        }
    }

    internal static unsafe void CModeControlDlg__SetDefID(CModeControlDlg* this_ptr, int nID)
    {
    }

    /// <summary>
    /// The tooltip at offset 2216 is activated and given every message. Unlike the CMethodEditDlg
    /// version, this one has no reentrancy flag and no check for a zero handle.
    /// </summary>
    internal static unsafe int CModeControlDlg__PreTranslateMessage(CModeControlDlg* this_ptr, tagMSG* pMsg)
    {
        HWND__* hwndToolTip = (HWND__*)*(int*)((nint)this_ptr + 2216 + 32);
        SendMessageA(hwndToolTip, 0x401, 1, 0);
        HWND__* hwndRelay = (HWND__*)*(int*)((nint)this_ptr + 2216 + 32);
        SendMessageA(hwndRelay, 0x407, 0, (int)pMsg);
        return CDialog__PreTranslateMessage((CDialog*)this_ptr, pMsg);
    }

    /// <summary>
    /// The int argument is meant to be a literal 0. Any nonzero value raises a COM error before the
    /// stored pointer is tested.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ComInterfacePtr__op_NotEqualsNull(ComInterfacePtr* this_ptr, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }

        return *(int*)this_ptr != 0;
    }

    internal static unsafe ComInterfacePtr* ComInterfacePtr__ComInterfacePtr(ComInterfacePtr* this_ptr, int @null)
    {
        *(int*)this_ptr = 0;

        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }

        return this_ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ComInterfacePtr__op_EqualsNull(ComInterfacePtr* this_ptr, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }

        return *(int*)this_ptr == 0;
    }

    internal static unsafe int CPropertySheet__BuildPropPageArray(CPropertySheet* this_ptr)
    {
        return 1;
    }

    internal static unsafe int CPropertySheet__OnNcActivate(CPropertySheet* this_ptr, HWND__* hWnd)
    {
        return 0;
    }

    /// <summary>
    /// The start and end characters go in wParam and lParam. A second message is sent only when
    /// bNoScroll is zero.
    /// </summary>
    internal static unsafe void CEdit__SetSel(CEdit* this_ptr, int nStartChar, int nEndChar, int bNoScroll)
    {
        SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0xB1, (uint)nStartChar, nEndChar);

        if (bNoScroll == 0)
        {
            SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0xB7, 0, 0);
        }
    }

    internal static unsafe void CWnd__OnMouseMove(CWnd* this_ptr, uint nFlags, CPoint point)
    {
        CWnd__Default(this_ptr);
    }

    internal static unsafe void CButton__SetCheck(CButton* this_ptr, int nCheck)
    {
        // nCheck is passed unchanged as wParam; the mode handlers send this same message with 0 or
        // 1.
        SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0xF1, (uint)nCheck, 0);
    }

    internal static unsafe int CWnd__OnCreate(CWnd* this_ptr, tagCREATESTRUCTA* lpCreateStruct)
    {
        return CWnd__Default(this_ptr);
    }

    internal static unsafe void CToolTipCtrl__RelayEvent(CToolTipCtrl* this_ptr, tagMSG* lpMsg)
    {
        SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0x407, 0, (int)lpMsg);
    }

    internal static unsafe CWnd* CWnd__ChildWindowFromPoint(CWnd* this_ptr, tagPOINT point)
    {
        return CWnd__FromHandle(ChildWindowFromPoint((HWND__*)*(int*)((nint)this_ptr + 32), point));
    }

    internal static unsafe CPoint* CPoint__CPoint(CPoint* this_ptr, int initX, int initY)
    {
        *(int*)this_ptr = initX;
        *(int*)((nint)this_ptr + 4) = initY;
        return this_ptr;
    }

    internal static unsafe void CWnd__OnSysCommand(CWnd* this_ptr, uint nID, int lParam)
    {
        CWnd__Default(this_ptr);
    }

    internal static unsafe void CWnd__SetRedraw(CWnd* this_ptr, int bRedraw)
    {
        SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0x0B, (uint)bRedraw, 0);
    }

    internal static unsafe int CRect__Width(CRect* this_ptr)
    {
        // The layout is left, top, right, bottom at offsets 0, 4, 8 and 12. Example: left 10 and
        // right 110 give a width of 100. The value is negative if right is less than left.
        return *(int*)((nint)this_ptr + 8) - *(int*)this_ptr;
    }

    internal static unsafe int CRect__Height(CRect* this_ptr)
    {
        return *(int*)((nint)this_ptr + 12) - *(int*)((nint)this_ptr + 4);
    }

    internal static unsafe int CWnd__PostMessage(CWnd* this_ptr, uint message, uint wParam, int lParam)
    {
        return PostMessageA((HWND__*)*(int*)((nint)this_ptr + 32), message, wParam, lParam);
    }

    internal static unsafe CMenu* CWnd__GetSystemMenu(CWnd* this_ptr, int bRevert)
    {
        return CMenu__FromHandlePermanent(GetSystemMenu((HWND__*)*(int*)((nint)this_ptr + 32), bRevert));
    }

    internal static unsafe HICON__* CWnd__SetIcon(CWnd* this_ptr, HICON__* hIcon, int bBigIcon)
    {
        return (HICON__*)SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0x80, (uint)bBigIcon, (int)hIcon);
    }

    /// <summary>
    /// The CRect fields share tagRECT's layout, so the same address is returned reinterpreted.
    /// </summary>
    internal static unsafe tagRECT* CRect__op_LPRECT(CRect* this_ptr)
    {
        return (tagRECT*)this_ptr;
    }

    internal static unsafe CRect* CRect__CRect(CRect* this_ptr)
    {
        *(int*)this_ptr = 0;
        *(int*)((nint)this_ptr + 4) = 0;
        *(int*)((nint)this_ptr + 8) = 0;
        *(int*)((nint)this_ptr + 12) = 0;
        return this_ptr;
    }

    internal static unsafe void CToolTipCtrl__Activate(CToolTipCtrl* this_ptr, int bActivate)
    {
        SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0x401, (uint)bActivate, 0);
    }

    internal static unsafe void CToolTipCtrl__SetDelayTime(CToolTipCtrl* this_ptr, uint dwDuration, int iTime)
    {
        // Only the low 16 bits of iTime are sent. Example: 0x12345 becomes 0x2345, and -1 becomes
        // 65535.
        SendMessageA((HWND__*)*(int*)((nint)this_ptr + 32), 0x403, dwDuration, (ushort)(iTime & 0xFFFF));
    }

    internal static unsafe CWnd* CWnd__GetParent(CWnd* this_ptr)
    {
        return CWnd__FromHandle(GetParent((HWND__*)*(int*)((nint)this_ptr + 32)));
    }

    internal static unsafe HWND__* CWnd__GetSafeHwnd(CWnd* this_ptr)
    {
        // A null object yields a zero handle instead of reading offset 32.
        return (this_ptr != null) ? (HWND__*)*(int*)((nint)this_ptr + 32) : (HWND__*)0;
    }

    internal static unsafe void CWnd__GetClientRect(CWnd* this_ptr, tagRECT* lpRect)
    {
        GetClientRect((HWND__*)*(int*)((nint)this_ptr + 32), lpRect);
    }

    internal static unsafe void CWnd__InvalidateRect(CWnd* this_ptr, tagRECT* lpRect, int bErase)
    {
        InvalidateRect((HWND__*)*(int*)((nint)this_ptr + 32), lpRect, bErase);
    }

    internal static unsafe void* ATL__CWin32Heap__Allocate(ATL.CWin32Heap* this_ptr, uint nBytes)
    {
        // The heap handle is kept at offset 4 and is shared by Allocate, Free and GetSize.
        return HeapAlloc((void*)*(int*)((nint)this_ptr + 4), 0, nBytes);
    }

    internal static unsafe void ATL__CWin32Heap__Free(ATL.CWin32Heap* this_ptr, void* p)
    {
        // A null block is skipped, so HeapFree is never called with null.
        if (p != null)
        {
            HeapFree((void*)*(int*)((nint)this_ptr + 4), 0, p);
        }
    }

    internal static unsafe uint ATL__CWin32Heap__GetSize(ATL.CWin32Heap* this_ptr, void* p)
    {
        return HeapSize((void*)*(int*)((nint)this_ptr + 4), 0, p);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComBSTR* ATL__CComBSTR__op_Assign(ATL.CComBSTR* this_ptr, ATL.CComBSTR* src)
    {
        // The old string is freed first; when both hold the same string nothing is done.
        if (*(int*)this_ptr == *(int*)src)
        {
            return this_ptr;
        }

        SysFreeString((char*)*(int*)this_ptr);
        *(int*)this_ptr = (int)ATL__CComBSTR__Copy(src);

        // An empty source legitimately copies to an empty target. Only a non-empty source whose
        // copy came back null throws, and by then the old target string is already freed and the
        // field is zero.
        if (*(int*)src != 0)
        {
            if (*(int*)this_ptr == 0)
            {
                AtlThrowImpl(-2147024882);
            }
        }

        return this_ptr;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComVariant* ATL__CComVariant__op_Assign(ATL.CComVariant* this_ptr, ATL.CComVariant* varSrc)
    {
        // Assigning a variant to itself keeps its value; otherwise the old contents are cleared.
        if (this_ptr == varSrc)
        {
            return this_ptr;
        }

        VariantClear((tagVARIANT*)this_ptr);
        *(short*)this_ptr = (short)VarEnum.VT_EMPTY;

        int hr = VariantCopy((tagVARIANT*)this_ptr, (tagVARIANT*)varSrc);

        // On a failed copy the variant is marked VT_ERROR with the HRESULT in its data field at
        // offset 8, and then the error is thrown.
        if (hr < 0)
        {
            *(short*)this_ptr = (short)VarEnum.VT_ERROR;
            *(int*)((nint)this_ptr + 8) = hr;
            AtlThrowImpl(hr);
        }

        return this_ptr;
    }

    internal static unsafe int ATL__CComVariant__InternalCopy(ATL.CComVariant* this_ptr, tagVARIANT* pSrc)
    {
        // Returns the raw HRESULT and leaves the variant unmarked on failure, unlike CopyFrom.
        return VariantCopy((tagVARIANT*)this_ptr, pSrc);
    }

    internal static unsafe void ATL__CComVariant__CopyFrom(ATL.CComVariant* this_ptr, tagVARIANT* pSrc)
    {
        int hr = VariantCopy((tagVARIANT*)this_ptr, pSrc);

        if (hr < 0)
        {
            *(short*)this_ptr = (short)VarEnum.VT_ERROR;
            *(int*)((nint)this_ptr + 8) = hr;
            AtlThrowImpl(hr);
        }
    }

    /// <summary>
    /// The manager pointer at 0 and the fields at 4 and 8 start at zero, and field 12 starts at 2.
    /// The two 16-bit words at 16 and 18 hold zero characters.
    /// </summary>
    internal static unsafe ATL.CNilStringData* ATL__CNilStringData__CNilStringData(ATL.CNilStringData* this_ptr)
    {
        *(int*)this_ptr = 0;
        *(int*)((nint)this_ptr + 12) = 2;
        *(int*)((nint)this_ptr + 4) = 0;
        *(int*)((nint)this_ptr + 8) = 0;
        *(short*)((nint)this_ptr + 16) = 0;
        *(short*)((nint)this_ptr + 18) = 0;

        return this_ptr;
    }

    internal static unsafe void ATL__CNilStringData__SetManager(ATL.CNilStringData* this_ptr, ATL.IAtlStringMgr* pMgr)
    {
        *(int*)this_ptr = (int)pMgr;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CFileTimeSpan* ATL__CFileTimeSpan__op_Assign(ATL.CFileTimeSpan* this_ptr, ATL.CFileTimeSpan* span)
    {
        *(long*)this_ptr = *(long*)span;
        return this_ptr;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CArchive* CArchive__op_Assign(CArchive* this_ptr, CArchive* arSrc)
    {
        // Only the string member at offset 20 of the target is emptied; no field of arSrc is read.
        CStringA__Empty((ATL.CStringA*)((nint)this_ptr + 20));
        return this_ptr;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CDumpContext* CDumpContext__op_Assign(CDumpContext* this_ptr, CDumpContext* dcSrc)
    {
        return this_ptr;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CHandle* ATL__CHandle__op_Assign(ATL.CHandle* this_ptr, ATL.CHandle* h)
    {
        // A handle moved onto itself stays; an open handle in the target is closed first.
        if (this_ptr == h)
        {
            return this_ptr;
        }

        // The target's old handle is closed and its field zeroed before taking the new one.
        if (*(int*)this_ptr != 0)
        {
            CloseHandle((void*)*(int*)this_ptr);
        }

        *(int*)this_ptr = 0;

        // The source is cleared before the target is set, leaving exactly one owner of the handle.
        int temp_h = *(int*)h;
        *(int*)h = 0;
        *(int*)this_ptr = temp_h;

        return this_ptr;
    }

    /// <summary>
    /// Overwrites the stored handle without closing any handle already held.
    /// </summary>
    internal static unsafe void ATL__CHandle__Attach(ATL.CHandle* this_ptr, void* h)
    {
        *(int*)this_ptr = (int)h;
    }

    internal static unsafe void* ATL__CHandle__Detach(ATL.CHandle* this_ptr)
    {
        // The caller takes ownership of the returned handle, and the object is left empty.
        void* detached = (void*)*(int*)this_ptr;
        *(int*)this_ptr = 0;
        return detached;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ATL__CAtlReleaseManagedClassFactories__CAtlReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* this_ptr)
    {
        return this_ptr;
    }

    internal static unsafe void ATL__CAtlReleaseManagedClassFactories__RegisterCleanup()
    {
        // Registers Cleanup so it runs at process exit.
        _atexit_m((delegate*<void>)(&ATL__CAtlReleaseManagedClassFactories__Cleanup));
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CRegKey* CRegKey__op_Assign(ATL.CRegKey* this_ptr, ATL.CRegKey* key)
    {
        // A move onto the same key does nothing; an open key in the target is closed first.
        if (*(int*)this_ptr == *(int*)key)
        {
            return this_ptr;
        }

        if (*(int*)this_ptr != 0)
        {
            RegCloseKey((void*)*(int*)this_ptr);
        }

        *(int*)this_ptr = 0;
        // All three fields are captured before the source is cleared.
        uint samWOW64 = (uint)*(int*)((nint)key + 4);
        // After the move the source key, access mask and transaction manager are all zero, and the
        // target holds the three values taken from it.
        int tempTransactionManager = *(int*)((nint)key + 8);
        int temp_hKey = *(int*)key;
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        *(int*)this_ptr = temp_hKey;
        *(int*)((nint)this_ptr + 4) = 0;
        *(int*)((nint)this_ptr + 8) = 0;
        *(int*)((nint)this_ptr + 4) = (int)samWOW64;
        *(int*)((nint)this_ptr + 8) = tempTransactionManager;

        return this_ptr;
    }

    internal static unsafe int ATL__AtlWinModuleInit(ATL._ATL_WIN_MODULE70* pWinModule)
    {
        // The first int of the module must equal 44; a null module or any other value returns a
        // failure HRESULT without touching the structure.
        if (pWinModule == null || *(int*)pWinModule != 44)
        {
            return unchecked((int)0x80070057);
        }

        *(int*)((nint)pWinModule + 28) = 0;

        // The HRESULT from initializing the critical section at offset 4 is passed straight back
        // to the caller.
        int hr = ATL__CComCriticalSection__Init((ATL.CComCriticalSection*)((nint)pWinModule + 4));

        return hr;
    }

    internal static unsafe ATL.IAtlStringMgr* ATL__CAtlStringMgr__CAtlStringMgr(ATL.CAtlStringMgr* this_ptr)
    {
        // The manager object itself serves as its string-manager interface, so the same address is
        // returned.
        return (ATL.IAtlStringMgr*)this_ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ATL__CSimpleArrayDestructor__Fail()
    {
        Initialize();
        return true;
    }

    internal static unsafe void ATL__CSimpleArrayDestructorEx__Fail()
    {
        // Same call to Initialize as the non-Ex version, but it also sets the static g_bFail flag.
        Initialize();
        g_bFail = true;
    }

    internal static unsafe ushort* ATL__CSimpleArrayUShort__GetAt(ATL.CSimpleArrayUShort* this_ptr, int nIndex)
    {
        // Valid indexes run from 0 to size-1, with size at offset 4; any other index raises a
        // structured exception.
        if (nIndex < 0 || nIndex >= *(int*)((nint)this_ptr + 4))
        {
            RaiseException(0xC000008Cu, 1u, 0u, null);
        }

        // The element address is the buffer pointer plus two bytes per index. Example: buffer
        // 0x1000 and index 3 give 0x1006.
        return (ushort*)(*(int*)this_ptr + nIndex * 2);
    }

    internal static unsafe void ATL__CSimpleArrayUShort__RemoveAll(ATL.CSimpleArrayUShort* this_ptr)
    {
        // The buffer is freed only when present; size and the field at offset 8 are zeroed either
        // way.
        if (*(int*)this_ptr != 0)
        {
            free((void*)*(int*)this_ptr);
            *(int*)this_ptr = 0;
        }

        *(int*)((nint)this_ptr + 4) = 0;
        *(int*)((nint)this_ptr + 8) = 0;
    }

    internal static unsafe int ATL__CSimpleArrayUShort__GetSize(ATL.CSimpleArrayUShort* this_ptr)
    {
        return *(int*)((nint)this_ptr + 4);
    }

    internal static unsafe ATL.CSimpleArrayUShort* ATL__CSimpleArrayUShort__CSimpleArrayUShort(ATL.CSimpleArrayUShort* this_ptr)
    {
        *(int*)this_ptr = 0;
        *(int*)((nint)this_ptr + 4) = 0;
        *(int*)((nint)this_ptr + 8) = 0;
        return this_ptr;
    }

    /// <summary>
    /// Each of the five trace-category constructors ignores the category name and returns the
    /// pointer unchanged.
    /// </summary>
    internal static unsafe ATL.CTraceCategoryExA* ATL__CTraceCategoryExA__CTraceCategoryExA(ATL.CTraceCategoryExA* this_ptr, sbyte* pszCategoryName)
    {
        return this_ptr;
    }

    internal static unsafe ATL.CTraceCategoryExB* ATL__CTraceCategoryExB__CTraceCategoryExB(ATL.CTraceCategoryExB* this_ptr, sbyte* pszCategoryName)
    {
        return this_ptr;
    }

    internal static unsafe ATL.CTraceCategoryExC* ATL__CTraceCategoryExC__CTraceCategoryExC(ATL.CTraceCategoryExC* this_ptr, sbyte* pszCategoryName)
    {
        return this_ptr;
    }

    internal static unsafe ATL.CTraceCategoryExD* ATL__CTraceCategoryExD__CTraceCategoryExD(ATL.CTraceCategoryExD* this_ptr, sbyte* pszCategoryName)
    {
        return this_ptr;
    }

    internal static unsafe ATL.CTraceCategoryExE* ATL__CTraceCategoryExE__CTraceCategoryExE(ATL.CTraceCategoryExE* this_ptr, sbyte* pszCategoryName)
    {
        return this_ptr;
    }
}
