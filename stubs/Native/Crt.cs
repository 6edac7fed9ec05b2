// Stand-in for the C runtime (msvcrt) that the method editor helper calls: declarations only, the native layer cannot run on these machines.
using System.Runtime.InteropServices;

public unsafe partial class Native
{
    const string Crt = "msvcrt.dll";

    [DllImport(Crt, EntryPoint = "??2@YAPAXI@Z")] protected static extern void* @new(uint size);
    [DllImport(Crt, EntryPoint = "??3@YAXPAX@Z")] protected static extern void delete(void* p);
    [DllImport(Crt)] protected static extern void free(void* p);
    [DllImport(Crt)] protected static extern void* memcpy(void* dest, void* src, uint count);
    [DllImport(Crt)] protected static extern void* memmove(void* dest, void* src, uint count);
    [DllImport(Crt)] protected static extern void* memset(void* dest, int c, uint count);
    [DllImport(Crt)] protected static extern void _invalid_parameter_noinfo_noreturn();
    [DllImport(Crt)] protected static extern int _atexit_m(void* func);
}
