// Stand-in for the Win32 API (user32, kernel32, advapi32, oleaut32) that the method editor helper calls: declarations only, the native layer cannot run on these machines.
using System.Runtime.InteropServices;

public struct HWND__ { }
public struct HMENU__ { }
public struct HICON__ { }
public struct HINSTANCE__ { }
public struct tagPOINT { public int x, y; }
/// <summary>
/// Win32's RECT holds four LONGs (left, top, right and bottom), and MSG and VARIANT carry fields
/// too, but these structs have none.
/// </summary>
public struct tagRECT { }
public struct tagMSG { }
public struct tagCREATESTRUCTA { }
public struct tagVARIANT { }
public struct _GUID { }
public struct IUnknown { }

public unsafe partial class Native
{
    const string User32 = "user32.dll", Kernel32 = "kernel32.dll", AdvApi32 = "advapi32.dll", OleAut32 = "oleaut32.dll";

    /// <summary>
    /// Win32 passes HWND, HMENU, WPARAM, LPARAM and LRESULT at pointer width. The int and uint
    /// forms used here match that only in a 32-bit process.
    /// </summary>
    [DllImport(User32)] protected static extern int EnableWindow(int hWnd, int bEnable);
    [DllImport(User32)] protected static extern int ModifyMenuA(int hMnu, uint uPosition, uint uFlags, uint uIDNewItem, sbyte* lpNewItem);
    [DllImport(User32)] protected static extern int AppendMenuA(HMENU__* hMenu, uint uFlags, uint uIDNewItem, sbyte* lpNewItem);
    [DllImport(User32)] protected static extern int EnableMenuItem(HMENU__* hMenu, uint uIDEnableItem, uint uEnable);
    [DllImport(User32)] protected static extern HMENU__* GetSubMenu(HMENU__* hMenu, int nPos);
    [DllImport(User32)] protected static extern HMENU__* CreatePopupMenu();
    [DllImport(User32)] protected static extern HMENU__* LoadMenuW(HINSTANCE__* hInstance, char* lpMenuName);
    [DllImport(User32)] protected static extern HMENU__* GetSystemMenu(HWND__* hWnd, int bRevert);
    [DllImport(User32)] protected static extern int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam);
    [DllImport(User32)] protected static extern int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, sbyte* lParam);
    [DllImport(User32)] protected static extern int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, HICON__* lParam);
    [DllImport(User32)] protected static extern int PostMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam);
    [DllImport(User32)] protected static extern int ClientToScreen(HWND__* hWnd, tagPOINT* lpPoint);
    [DllImport(User32)] protected static extern int GetWindowRect(HWND__* hWnd, tagRECT* lpRect);
    [DllImport(User32)] protected static extern int GetClientRect(HWND__* hWnd, tagRECT* lpRect);
    [DllImport(User32)] protected static extern int InvalidateRect(HWND__* hWnd, tagRECT* lpRect, int bErase);
    [DllImport(User32)] protected static extern HWND__* GetParent(HWND__* hWnd);
    [DllImport(User32)] protected static extern HWND__* ChildWindowFromPoint(HWND__* hWndParent, tagPOINT Point);

    [DllImport(Kernel32)] protected static extern void* HeapAlloc(void* hHeap, uint dwFlags, uint dwBytes);
    [DllImport(Kernel32)] protected static extern int HeapFree(void* hHeap, uint dwFlags, void* lpMem);
    [DllImport(Kernel32)] protected static extern uint HeapSize(void* hHeap, uint dwFlags, void* lpMem);
    [DllImport(Kernel32)] protected static extern int CloseHandle(void* hObject);
    [DllImport(Kernel32)] protected static extern void RaiseException(uint dwExceptionCode, uint dwExceptionFlags, uint nNumberOfArguments, uint* lpArguments);

    [DllImport(AdvApi32)] protected static extern int RegCloseKey(void* hKey);

    [DllImport(OleAut32)] protected static extern char* SysAllocString(char* psz);
    [DllImport(OleAut32)] protected static extern char* SysAllocStringByteLen(int psz, uint len);
    [DllImport(OleAut32)] protected static extern uint SysStringByteLen(int bstr);
    [DllImport(OleAut32)] protected static extern void SysFreeString(int bstrString);
    [DllImport(OleAut32)] protected static extern void SysFreeString(char* bstrString);
    [DllImport(OleAut32)] protected static extern void VariantInit(tagVARIANT* pvarg);
    [DllImport(OleAut32)] protected static extern int VariantClear(tagVARIANT* pvarg);
    [DllImport(OleAut32)] protected static extern int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc);
}
