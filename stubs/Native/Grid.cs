// Stand-in for Objective Grid that the method editor helper names: declarations only, the native layer cannot run on these machines.
using System.Runtime.InteropServices;

public struct CGXGridCore { }
public struct CGXCommand { }
public struct CGXBCurrencyEdit { public struct tagSelData { } }
public enum GXCmdType { }

public unsafe partial class Native
{
    const string Grid = "ObjectiveGrid.dll";

    [DllImport(Grid)] protected static extern void GXInit(uint language, sbyte* pszLang, sbyte* pszPath);
    [DllImport(Grid)] protected static extern void GXForceTerminate();
    [DllImport(Grid)] protected static extern int GXDiscardNcActivate();
}
