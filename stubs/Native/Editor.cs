// Stand-in for the method editor's own native half (its classes, globals and functions) that the method editor helper names: declarations only, the native layer cannot run on these machines.
using System.Runtime.InteropServices;

/// <summary>
/// These structs name native C++ classes only. Each is empty, so no field of any of them can be
/// reached from managed code, and a pointer to one only carries an address.
/// </summary>
public struct CAcquityFLREditMgrApp { }
public struct CAboutBoxDlg { }
public struct CMethodEditDlg { }
public struct CModeControlDlg { }
public struct CAnalogOutPage { }
public struct CEventPage { }
public struct CEventGrid { }
public struct CMethodEditorGrid { }
public struct CClearTableCmd { }
public struct CCopyTableCmd { }
public struct CPasteTableCmd { }
public struct CDeleteRowCmd { }
public struct CAppendRowCmd { }
public struct CInsertRowCmd { }
public struct CCutRowCmd { }
public struct CPasteRowCmd { }
public struct TalrelorXmlEnum { }
public struct TalrelorXmlFloat { }
public struct W2475XmlMethod { }
public struct HelpKeyword { }
public struct HelpKeywordTable { }

public unsafe partial class Native
{
    const string Editor = "W2475MethodEditor.dll";

    /// <summary>The library the application loaded, freed on exit.</summary>
    protected static HINSTANCE__* g_hLoadedLibrary;
    /// <summary>CMethodEditDlg::PreTranslateMessage's re-entry flag.</summary>
    protected static bool m_bInProcess;
    protected static bool g_bFail;

    [DllImport(Editor)] protected static extern void Initialize();
    [DllImport(Editor, EntryPoint = "bon")] protected static extern int CMethodEditorGrid__ExecuteClearTableCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CClearTableCmd* pCmd);
    [DllImport(Editor, EntryPoint = "bor")] protected static extern int CMethodEditorGrid__ExecuteCopyTableCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CCopyTableCmd* pCmd);
    [DllImport(Editor, EntryPoint = "bos")] protected static extern int CMethodEditorGrid__ExecutePasteTableCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CPasteTableCmd* pCmd);
    [DllImport(Editor, EntryPoint = "bow")] protected static extern int CMethodEditorGrid__ExecuteDeleteRowCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CDeleteRowCmd* pCmd);
    [DllImport(Editor, EntryPoint = "boj")] protected static extern int CMethodEditorGrid__ExecuteAppendRowCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CAppendRowCmd* pCmd);
    [DllImport(Editor, EntryPoint = "boe")] protected static extern int CMethodEditorGrid__ExecuteInsertRowCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CInsertRowCmd* pCmd);
    [DllImport(Editor, EntryPoint = "bpa")] protected static extern int CMethodEditorGrid__ExecuteCutRowCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CCutRowCmd* pCmd);
    [DllImport(Editor, EntryPoint = "bpe")] protected static extern int CMethodEditorGrid__ExecutePasteRowCmd(CMethodEditorGrid* pGrid, GXCmdType ctType, CPasteRowCmd* pCmd);
    [DllImport(Editor, EntryPoint = "dgq")] protected static extern CRuntimeClass* CGXCommand__GetThisClass();
    [DllImport(Editor, EntryPoint = "dgg")] protected static extern void CGXCommand__Destroy(CGXCommand* pThis);
    [DllImport(Editor, EntryPoint = "dey")] protected static extern int CGXGridCore__OnCellClicked(CGXGridCore* pThis, uint nRow, uint nCol, uint flags, CPoint point);
    [DllImport(Editor)] protected static extern void dek(ATL.CStringT* pThis);
    [DllImport(Editor, EntryPoint = "dei")] protected static extern sbyte GetLocaleDecimalSeparator();
    [DllImport(Editor, EntryPoint = "dem")] protected static extern int CStringT__Replace(ATL.CStringT* pThis, sbyte chOld, sbyte chNew);
    [DllImport(Editor, EntryPoint = "deq")] protected static extern int CStringT__Compare(ATL.CStringT* pThis, sbyte* psz);
    [DllImport(Editor, EntryPoint = "dgz")] protected static extern sbyte* CSimpleStringT__GetString(ATL.CSimpleStringT* pThis);
    [DllImport(Editor, EntryPoint = "dhk")] protected static extern void ReportAllocationSizeOverflow();
    [DllImport(Editor, EntryPoint = "brl")] protected static extern void DeallocateBytes(void* ptr, uint count, uint size);
    [DllImport(Editor, EntryPoint = "bsq")] protected static extern void basic_string__Reset(std.basic_string* pThis, [MarshalAs(UnmanagedType.U1)] bool built, uint newSize);
    [DllImport(Editor, EntryPoint = "bsr")] protected static extern void basic_string__Assign(std.basic_string* pThis, std.basic_string* right, uint off, uint count);
    [DllImport(Editor, EntryPoint = "bsi")] protected static extern AFX_MSGMAP* CAboutBoxDlg__GetThisMessageMap();
    [DllImport(Editor, EntryPoint = "buv")] protected static extern AFX_MSGMAP* CAnalogOutPage__GetThisMessageMap();
    /// <summary>
    /// MFC's CDialog::Create takes the template id as a 32-bit UINT, but this declaration passes it
    /// as a 16-bit ushort.
    /// </summary>
    [DllImport(Editor, EntryPoint = "buj")] protected static extern int CDialog__Create(CDialog* pThis, ushort nIDTemplate, CWnd* pParentWnd);
    [DllImport(Editor)] protected static extern int dhc(CWnd* pThis, int bSaveAndValidate);
    [DllImport(Editor, EntryPoint = "dix")] protected static extern void CWinApp__Destroy(CWinApp* pThis);
    [DllImport(Editor, EntryPoint = "dir")] protected static extern int COleControlModule__ExitInstance(COleControlModule* pThis);
    [DllImport(Editor, EntryPoint = "bwy")] protected static extern void ATL__CAtlModule__CAtlModule(ATL.CAtlModule* pThis);
    [DllImport(Editor, EntryPoint = "bxr")] protected static extern int ATL__CAtlModule__UpdateRegistryFromResource(ATL.CAtlModule* pThis, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries);
    [DllImport(Editor)] protected static extern void DDX_TalrelorXmlInt(CDataExchange* pDX, int nIDC, int* value);
    [DllImport(Editor)] protected static extern void DDX_TalrelorXmlFloat(CDataExchange* pDX, int nIDC, float* value);
    [DllImport(Editor)] protected static extern int TalrelorXmlEnum__GetCount(TalrelorXmlEnum* pThis);
    [DllImport(Editor)] protected static extern int TalrelorXmlEnum__GetSel(TalrelorXmlEnum* pThis);
    [DllImport(Editor)] protected static extern void TalrelorXmlEnum__SetSel(TalrelorXmlEnum* pThis, int nSel);
    [DllImport(Editor)] protected static extern int TalrelorXmlFloat__Decimals(TalrelorXmlFloat* pThis);
    [DllImport(Editor)] [return: MarshalAs(UnmanagedType.U1)] protected static extern bool TalrelorXmlFloat__IsDifferent(TalrelorXmlFloat* pThis, float value);
    [DllImport(Editor)] protected static extern void TalrelorXmlFloat__Set(TalrelorXmlFloat* pThis, float value);
    [DllImport(Editor)] protected static extern _bstr_t* W2475XmlMethod__GetCurve(W2475XmlMethod* pThis);
    [DllImport(Editor)] protected static extern int CEventGrid__ConvertSelect(CEventGrid* pThis, ATL.CStringA* sChannel);
    [DllImport(Editor)] protected static extern AFX_MSGMAP* CEventPage__GetThisMessageMap();
    [DllImport(Editor)] protected static extern void CEventPage__CmdLoadCognex(int pCmd);
    [DllImport(Editor)] protected static extern void CEventCmd__SetEnabled(int pCmd, [MarshalAs(UnmanagedType.U1)] bool bEnabled);
    [DllImport(Editor)] protected static extern AFX_MSGMAP* CMethodEditDlg__GetThisMessageMap();
    [DllImport(Editor)] protected static extern void CMethodEditDlg__SetModified(CMethodEditDlg* pThis, int bModified);
    [DllImport(Editor)] protected static extern void CMethodEditDlg__UpdateControl(CMethodEditDlg* pThis, uint id);
    [DllImport(Editor)] protected static extern void CMethodEditDlg__SetFlowRateCurve(CWnd* pThis);
    [DllImport(Editor)] [return: MarshalAs(UnmanagedType.U1)] protected static extern bool CMethodEditDlg__ApplyMode(CMethodEditDlg* pThis, int nMode);
    [DllImport(Editor)] protected static extern void CMethodEditDlg__RefreshData(CMethodEditDlg* pThis);
    [DllImport(Editor)] protected static extern AFX_MSGMAP* CModeControlDlg__GetThisMessageMap();
}
