// Stand-in for the C++ standard library (msvcp) that the method editor helper names: declarations only, the native layer cannot run on these machines.
using System.Runtime.InteropServices;

namespace std
{
    public struct exception_ptr { }
    public struct _Container_base12 { }
    public struct _Container_proxy { }
    public struct _Iterator_base12 { }
    public struct _Nil { }
    public struct _One_then_variadic_args_t { }
    public struct an { }
    public struct bn { }
    public struct basic_string { }
    public struct _String_alloc { }
    public struct _String_val { public struct _Bxty { } }
    public struct _Compressed_pair { }
    public struct allocator { }
    public struct _Rebound_allocator { }
    public struct jt { }
}

public unsafe partial class Native
{
    /// <summary>basic_string's npos.</summary>
    protected static uint npos = uint.MaxValue;

    [DllImport("msvcp140.dll")] protected static extern void __ExceptionPtrDestroy(void* p);
    [DllImport("msvcp140.dll")] protected static extern void __ExceptionPtrCopy(void* p, void* rhs);
}
