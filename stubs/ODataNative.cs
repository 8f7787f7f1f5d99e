// Stand-in for the native OData and sign-on client, which can't be had: the native types the
// wrappers point to, and the Module1 functions they call. new and delete really allocate and free;
// SSOloginLogIn stands in for the sign-on service, which is not rebuilt.
using System;
using System.Runtime.InteropServices;

namespace OData
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ObjectContext { private long value; }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct OObject { private long value; }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct OMethod { private long value; }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct DataQueryService { private long value; }
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal unsafe struct SSOlogin
{
    public OData.ObjectContext* context;
    private long reserved;
}

internal static unsafe class Module1
{
    public static void* @new(ulong size)
    {
        return (void*)Marshal.AllocHGlobal(checked((int)size));
    }

    public static void delete(void* block)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    public static void DestroyObjectContext(OData.ObjectContext* context)
    {
        *context = default(OData.ObjectContext);
    }

    public static void DestroyOObject(OData.OObject* obj)
    {
        *obj = default(OData.OObject);
    }

    public static OData.OObject* CopyOObject(OData.OObject* target, OData.OObject* source)
    {
        *target = *source;
        return target;
    }

    public static SSOlogin* CreateSSOlogin(SSOlogin* login, OData.ObjectContext* context)
    {
        *login = default(SSOlogin);
        login->context = context;
        return login;
    }

    /// <summary>Accepts a login that holds a context and refuses one that holds none.</summary>
    public static bool SSOloginLogIn(SSOlogin* login)
    {
        return login->context != null;
    }
}
