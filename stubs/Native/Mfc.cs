// Stand-in for MFC (mfc140) that the method editor helper names: declarations only, the native layer cannot run on these machines.
using System.Runtime.InteropServices;

public struct AFX_MSGMAP { }
public struct CObject { }
public struct CRuntimeClass { }
public struct CArchive { }
public struct CDumpContext { }
public struct CDataExchange { }
public struct CObList { }
public struct CPtrList { }
public struct CDWordArray { }
public struct __POSITION { }
public struct CPoint { public int x, y; }
/// <summary>
/// MFC's CRect derives from RECT and holds left, top, right and bottom, but this struct has no
/// fields.
/// </summary>
public struct CRect { }
public struct CWnd { }
public struct CDialog { }
public struct CPropertySheet { }
public struct CMenu { }
public struct CButton { }
public struct CComboBox { }
public struct CEdit { }
public struct CToolTipCtrl { }
public struct CWinApp { }
public struct COleControlModule { }

public unsafe partial class Native
{
    /// <summary>
    /// mfc140.dll exports its functions by ordinal only, so these names, the member functions
    /// included, match no export of it.
    /// </summary>
    const string Mfc = "mfc140.dll";

    [DllImport(Mfc)] protected static extern void* AfxGetModuleState();
    [DllImport(Mfc)] protected static extern HINSTANCE__* AfxFindResourceHandle(sbyte* lpszName, sbyte* lpszType);
    [DllImport(Mfc)] protected static extern int AfxFreeLibrary(HINSTANCE__* hInstLib);
    [DllImport(Mfc)] protected static extern void AfxThrowInvalidArgException();
    [DllImport(Mfc)] protected static extern void AfxThrowMemoryException();
    [DllImport(Mfc)] protected static extern void AfxThrowOleException(int sc);
    [DllImport(Mfc)] protected static extern void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl);
    [DllImport(Mfc)] protected static extern void DDX_Text(CDataExchange* pDX, int nIDC, ATL.CStringT* value);
    [DllImport(Mfc)] protected static extern void DDX_Check(CDataExchange* pDX, int nIDC, int* value);
    [DllImport(Mfc)] protected static extern void DDX_CBIndex(CDataExchange* pDX, int nIDC, int* index);
    [DllImport(Mfc)] protected static extern CWnd* CWnd__FromHandle(HWND__* hWnd);
    [DllImport(Mfc)] protected static extern int CWnd__Default(CWnd* pThis);
    [DllImport(Mfc)] protected static extern int CWnd__UpdateData(CWnd* pThis, int bSaveAndValidate);
    [DllImport(Mfc)] protected static extern int CWnd__OnSetCursor(CWnd* pThis, uint wParam, int lParam);
    [DllImport(Mfc)] protected static extern int CDialog__PreTranslateMessage(CDialog* pThis, tagMSG* pMsg);
    [DllImport(Mfc)] protected static extern CMenu* CMenu__FromHandlePermanent(HMENU__* hMenu);
    [DllImport(Mfc)] protected static extern int CMenu__Attach(CMenu* pThis, HMENU__* hNewMenu);
}
