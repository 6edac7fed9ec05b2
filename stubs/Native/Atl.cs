// Stand-in for ATL and the compiler's COM support (_bstr_t, _com_issue_error) that the method editor helper names: declarations only, the native layer cannot run on these machines.
using System.Runtime.InteropServices;

namespace ATL
{
    /// <summary>
    /// ATL's CComBSTR holds a BSTR pointer and CComVariant derives from VARIANT, but these structs,
    /// like the rest here, are empty.
    /// </summary>
    public struct CComBSTR { }
    public struct CComVariant { }
    public struct CSimpleStringA { }
    public struct CStringA { }
    public struct CNilStringData { }
    public struct IAtlStringMgr { }
    public struct CAtlStringMgr { }
    public struct CWin32Heap { }
    public struct CComCriticalSection { }
    public struct CFileTimeSpan { }
    public struct CHandle { }
    public struct CRegKey { }
    public struct CRegObject { }
    public struct CAtlModule { }
    public struct CComModule { }
    public struct _ATL_MODULE70 { }
    public struct _ATL_WIN_MODULE70 { }
    public struct _ATL_REGMAP_ENTRY { }
    public struct CExpansionVector { }
    public struct CSimpleArrayUShort { }
    public struct CTraceCategoryExA { }
    public struct CTraceCategoryExB { }
    public struct CTraceCategoryExC { }
    public struct CTraceCategoryExD { }
    public struct CTraceCategoryExE { }
    public struct CAtlReleaseManagedClassFactories { }
    public struct CStringT { }
    public struct CSimpleStringT { }
    public struct mn { }
    public struct CGuidVector { }
}

/// <summary>
/// comutil's _bstr_t holds a pointer to a reference-counted Data_t, but both are empty here.
/// </summary>
public struct _bstr_t { public struct Data_t { } }
public struct _variant_t { }
public struct ComInterfacePtr { }
public struct IRegistrarBase { }

public unsafe partial class Native
{
    const string Atl = "atl.dll";

    [DllImport(Atl)] protected static extern void AtlThrowImpl(int hr);
    [DllImport(Atl)] protected static extern char* ATL__CComBSTR__Copy(ATL.CComBSTR* pThis);
    [DllImport(Atl)] protected static extern int ATL__CComCriticalSection__Init(ATL.CComCriticalSection* pThis);
    [DllImport(Atl)] protected static extern void ATL__CAtlReleaseManagedClassFactories__Cleanup();
    [DllImport(Atl)] protected static extern sbyte* CSimpleStringA__GetString(ATL.CSimpleStringA* pThis);
    [DllImport(Atl)] protected static extern int CStringA__IsEqual(ATL.CStringA* pThis, sbyte* psz);
    [DllImport(Atl)] protected static extern void CStringA__Empty(ATL.CStringA* pThis);

    // COM support is linked statically into the editor.
    [DllImport(Editor)] protected static extern void _com_issue_error(int hr);
    [DllImport(Editor)] protected static extern void _bstr_t__Assign(_bstr_t* pThis, _bstr_t* s);
}
