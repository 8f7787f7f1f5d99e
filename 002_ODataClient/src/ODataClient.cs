/*
 * Wraps native OData client objects in disposable managed classes and supplies the support types a
 * mixed native and managed module needs. ODataContext, ODataObject and ODataMethod each own one
 * pointer to a block from Module1.@new and give it back through Module1 calls when disposed.
 * SingleSignOn borrows the context's pointer through GetCurrentODataContext and builds its own
 * native login object on it, so that context must stay undisposed while the login is used.
 * ModuleUninitializer keeps a locked stack of handlers that run when the application domain
 * unloads or the process exits. The two module-load exceptions carry a primary failure and a
 * nested one, and the remaining structs are fixed-size opaque layouts that managed code only
 * points at.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ODataClient;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Runtime.Serialization;
using Microsoft.VisualC;
namespace ODataClient
{
    /// <summary>
    /// Owns one native ObjectContext pointer, where null means released. Every release path
    /// destroys the object, deletes it and then nulls the field, so a second Dispose finds null and
    /// does nothing.
    /// </summary>
    public class ODataContext : IDisposable
    {
        /// <summary>
        /// Runs DestroyObjectContext on the object before delete returns its memory, in that order,
        /// then nulls the field so a repeated call skips both steps.
        /// </summary>
        unsafe void Cleanup()
        {
            OData.ObjectContext* raw = m_ObjectContext;
            if (raw != null)
            {
                Module1.DestroyObjectContext(raw);
                Module1.delete(raw);
            }
            m_ObjectContext = null;
        }

        /// <summary>
        /// Allocates an 8-byte native context and zeroes it so it starts empty.
        /// </summary>
        public unsafe ODataContext()
        {
            // If the allocation returns null, the zeroing is skipped and the field stays null, so
            // every later release call passes over it.
            OData.ObjectContext* raw = (OData.ObjectContext*)Module1.@new(8ul);
            if (raw != null)
            {
                *(long*)raw = 0L;
            }
            m_ObjectContext = raw;
        }

        /// <summary>
        /// Hands out the raw pointer without giving up ownership. Holders such as SingleSignOn keep
        /// their own copy, which Dispose here does not clear, so they must not use it after this
        /// context is disposed.
        /// </summary>
        internal unsafe OData.ObjectContext* GetCurrentODataContext()
        {
            return m_ObjectContext;
        }

        /// <summary>
        /// Runs the same destroy, delete and null sequence as Cleanup.
        /// </summary>
        unsafe void ReleaseContext()
        {
            OData.ObjectContext* raw = m_ObjectContext;
            if (raw != null)
            {
                Module1.DestroyObjectContext(raw);
                Module1.delete(raw);
            }
            m_ObjectContext = null;
        }

        /// <summary>
        /// Both branches end in the same release: the true branch does the destroy, delete and null
        /// steps inline, and the false branch reaches them through Cleanup.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                OData.ObjectContext* raw = m_ObjectContext;
                if (raw != null)
                {
                    Module1.DestroyObjectContext(raw);
                    Module1.delete(raw);
                }
                m_ObjectContext = null;
            }
            else
            {
                Cleanup();
            }
        }
        /// <summary>
        /// Releases the native context and tells the garbage collector not to finalize this object.
        /// Calling it again is harmless because the pointer is already null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Null after any release or when allocation returned null; otherwise it points to the
        /// block made in the constructor.
        /// </summary>
        unsafe private OData.ObjectContext* m_ObjectContext;
    };
    /// <summary>
    /// Keeps error details only in these public fields. The base constructor receives none of them,
    /// so Exception.Message and Exception.StackTrace report their own values, not these.
    /// </summary>
    public class ODataException : System.Exception
    {
        public string message;
        public string stacktrace;
        public int code;
        public int httpStatus;

        /// <summary>
        /// The exception argument becomes message and status becomes httpStatus; all values are
        /// stored as given, including null strings.
        /// </summary>
        public ODataException(string exception, string stacktrace, int code, int status)
        {
            this.message = exception;
            this.stacktrace = stacktrace;
            this.code = code;
            this.httpStatus = status;
        }
    }
    /// <summary>
    /// Owns one native OObject pointer, either a fresh zeroed 8-byte block or a copy filled from
    /// another native object.
    /// </summary>
    public class ODataObject : System.IDisposable
    {
        /// <summary>
        /// Destroys and then deletes the native object and nulls the field. Dispose(false) takes
        /// this path, which does the same steps as Cleanup.
        /// </summary>
        unsafe void ReleaseObject()
        {
            OData.OObject* raw = m_ODataObject;
            if (raw != null)
            {
                Module1.DestroyOObject(raw);
                Module1.delete(raw);
            }
            m_ODataObject = null;
        }
        public unsafe ODataObject()
        {
            // A null allocation skips the zeroing and leaves the field null, so later releases do
            // nothing.
            OData.OObject* raw = (OData.OObject*)Module1.@new(8ul);
            if (raw != null)
            {
                *(long*)raw = 0L;
            }
            m_ODataObject = raw;
        }
        /// <summary>
        /// Allocates its own 8-byte block and fills it from obj with CopyOObject, storing the
        /// pointer that call returns. obj itself is never stored, so this wrapper releases only its
        /// own block.
        /// </summary>
        internal unsafe ODataObject(OData.OObject* obj)
        {
            OData.OObject* raw = (OData.OObject*)Module1.@new(8ul);
            // If CopyOObject throws, the block just allocated is freed before the exception is
            // rethrown, so a failed construction does not keep the memory. If the allocation
            // returned null, the field is set to null and no copy is made.
            try
            {
                m_ODataObject = raw != null ? Module1.CopyOObject(raw, obj) : null;
            }
            catch
            {
                Module1.delete(raw);
                throw;
            }
        }
        /// <summary>
        /// Returns the owned pointer without giving up ownership; it becomes invalid once this
        /// wrapper is disposed.
        /// </summary>
        internal unsafe OData.OObject* GetCurrentObject()
        {
            return m_ODataObject;
        }

        /// <summary>
        /// The Dispose(true) path: destroy, delete, then null so a repeated call sees null.
        /// </summary>
        unsafe void Cleanup()
        {
            OData.OObject* raw = m_ODataObject;
            if (raw != null)
            {
                Module1.DestroyOObject(raw);
                Module1.delete(raw);
            }
            m_ODataObject = null;
        }

        /// <summary>
        /// Either branch destroys, deletes and nulls the native object, one through Cleanup and the
        /// other through ReleaseObject.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseObject();
            }
        }
        /// <summary>
        /// Releases the native object and suppresses finalization; a second call finds a null
        /// pointer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        unsafe private OData.OObject* m_ODataObject;
    }

    /// <summary>
    /// Owns one zeroed 8-byte native OMethod block. Unlike the other wrappers, it releases the
    /// block with delete alone and no destroy call before it.
    /// </summary>
    public class ODataMethod : IDisposable
    {
        public unsafe ODataMethod()
        {
            // A null allocation leaves m_oMethod null and skips the zeroing.
            OData.OMethod* raw = (OData.OMethod*)Module1.@new(8ul);
            if (raw != null)
            {
                *(long*)raw = 0L;
            }
            m_oMethod = raw;
        }

        /// <summary>
        /// Frees the block through Module1.delete and nulls the field so the freed address is not
        /// kept.
        /// </summary>
        unsafe void ReleaseMethod()
        {
            Module1.delete(m_oMethod);
            m_oMethod = null;
        }

        unsafe void Cleanup()
        {
            Module1.delete(m_oMethod);
            m_oMethod = null;
        }

        /// <summary>
        /// Both branches free the block and null the field, through Cleanup or through
        /// ReleaseMethod.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseMethod();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        unsafe private OData.OMethod* m_oMethod;
    }

    /// <summary>
    /// Holds a native DataQueryService pointer passed in by internal code. It neither allocates nor
    /// frees that pointer, so whoever owns it must keep it alive while this wrapper is used.
    /// </summary>
    public class ODataQueryService
    {
        unsafe internal ODataQueryService(OData.DataQueryService* queryserver)
        {
            m_DataQueryService = queryserver;
        }
        unsafe private OData.DataQueryService* m_DataQueryService;
    }

}

/// <summary>
/// Opaque native value type; its Assign has an empty body, so an assignment through it copies
/// nothing.
/// </summary>
[DebugInfoInPDB, NativeCppClass, MiscellaneousBits(64)]
internal struct NativeValueA
{

    [SpecialName]
    public unsafe static void Assign(NativeValueA* target, NativeValueA* source)
    {
    }
};
/// <summary>
/// Opaque native value type with the same empty Assign as NativeValueA.
/// </summary>
[DebugInfoInPDB, NativeCppClass, MiscellaneousBits(64)]
internal struct NativeValueC
{

    [SpecialName]
    public unsafe static void Assign(NativeValueC* target, NativeValueC* source)
    {
    }
};

namespace ODataClient
{
    public partial class SingleSignOn : System.IDisposable
    {
        /// <summary>
        /// Stores the context's raw pointer, then allocates a 16-byte login object and initialises
        /// it with CreateSSOlogin against that pointer. On a throw the block is freed and the
        /// exception rethrown. A null allocation leaves m_SSOlogin null, and a null context throws
        /// NullReferenceException on the first line.
        /// </summary>
        unsafe public SingleSignOn(ODataContext context)
        {
            m_context = context.GetCurrentODataContext();
            SSOlogin* raw = (SSOlogin*)Module1.@new(16ul);
            try
            {
                m_SSOlogin = raw != null ? Module1.CreateSSOlogin(raw, m_context) : null;
            }
            catch
            {
                Module1.delete(raw);
                throw;
            }
        }
        /// <summary>
        /// Returns false without calling native code when the login object was never created;
        /// otherwise returns whatever SSOloginLogIn reports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool LogIn()
        {
            SSOlogin* login = m_SSOlogin;
            if (login != null)
            {
                return Module1.SSOloginLogIn(login);
            }
            return false;
        }
 
        /// <summary>
        /// Calls Cleanup only when bDisposing is true; with false nothing is released here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                Cleanup();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Login object owned by this wrapper; null if its allocation returned null.
        /// </summary>
        unsafe private SSOlogin* m_SSOlogin;
        /// <summary>
        /// Borrowed from the ODataContext given to the constructor; that context owns the pointer
        /// and frees it when disposed.
        /// </summary>
        unsafe private OData.ObjectContext* m_context;
    }
}

/// <summary>
/// Opaque native value type whose Assign body is empty.
/// </summary>
[DebugInfoInPDB, NativeCppClass, MiscellaneousBits(64)]
internal struct NativeValueD
{

    [SpecialName]
    public unsafe static void Assign(NativeValueD* target, NativeValueD* source)
    {
    }
};
/// <summary>
/// Opaque native value type whose Assign body is empty.
/// </summary>
[DebugInfoInPDB, NativeCppClass, MiscellaneousBits(64)]
internal struct NativeValueS
{

    [SpecialName]
    public unsafe static void Assign(NativeValueS* target, NativeValueS* source)
    {
    }
};
/// <summary>
/// Opaque native value type whose Assign body is empty.
/// </summary>
[DebugInfoInPDB, NativeCppClass, MiscellaneousBits(64)]
internal struct NativeValueT
{

    [SpecialName]
    public unsafe static void Assign(NativeValueT* target, NativeValueT* source)
    {
    }
};

namespace NativeModuleLoading
{
    /// <summary>
    /// Reports that the native module failed to load. Nested is the message text for a second
    /// failure raised while the first was being handled.
    /// </summary>
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message)
        {
        }
        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
        /// <summary>
        /// Restores state through the base Exception deserialization; this class adds no fields of
        /// its own.
        /// </summary>
        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
    }

    /// <summary>
    /// Pairs the primary load failure, held as InnerException, with a later failure, held as
    /// NestedException, and keeps both through serialization and in ToString.
    /// </summary>
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            this.NestedException = nestedException;
        }
        /// <summary>
        /// Reads NestedException under the same key that GetObjectData writes. If the key is
        /// missing, GetValue throws and deserialization fails.
        /// </summary>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
        }
        public System.Exception NestedException
        {
            get
            {
                return this._NestedException;
            }
            set
            {
                this._NestedException = value;
            }
        }
        /// <summary>
        /// Fills formatString with the runtime type, the message, the inner text and the nested
        /// text. A missing inner or nested exception becomes an empty string, not null. For
        /// example, with no nested exception the section between the nested-exception markers is
        /// empty.
        /// </summary>
        public override string ToString()
        {
            string innerText;
            if (this.InnerException != null)
            {
                innerText = this.InnerException.ToString();
            }
            else
            {
                innerText = string.Empty;
            }
            string nestedText;
            if (this.NestedException != null)
            {
                nestedText = this.NestedException.ToString();
            }
            else
            {
                nestedText = string.Empty;
            }
            return string.Format(formatString, base.GetType(), this.Message ?? string.Empty, innerText ?? string.Empty, nestedText ?? string.Empty);
        }
        /// <summary>
        /// Adds NestedException after the base data so the serialization constructor can read it
        /// back under the same name.
        /// </summary>
        [SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", this.NestedException, typeof(System.Exception));
        }
        /// <summary>
        /// Placeholders: {0} is the type, {1} the message, {2} the primary exception text and {3}
        /// the nested exception text.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private System.Exception _NestedException;
    }
    /// <summary>
    /// Process-wide singleton stack of cleanup handlers. Because a Stack enumerates its newest item
    /// first, the handler registered last runs first.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        /// <summary>
        /// Set once by the static constructor; the instance constructor subscribes it to the unload
        /// and exit events.
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer;
        /// <summary>
        /// One delegate serves both DomainUnload and ProcessExit, so SingletonDomainUnload runs
        /// when either of those events fires.
        /// </summary>
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler value = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += value;
            AppDomain.CurrentDomain.ProcessExit += value;
        }
        /// <summary>
        /// Creates the lock before the instance, because AddHandler and the unload pass both
        /// synchronise on it.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer()
        {
            lock_ = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }
        /// <summary>
        /// Holds lock_ while it invokes each stored handler with the event's source and arguments,
        /// newest first. lockTaken lets the finally block release the monitor only if Enter
        /// acquired it. The prepared region and PrePrepareMethod get the code ready ahead of time
        /// so it can run during shutdown. If a handler throws, the rest are skipped, and the
        /// exception propagates after the enumerator and the lock are released.
        /// </summary>
        [PrePrepareMethod, SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(lock_, ref lockTaken);
                IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        // The cast expects each item to have been pushed by AddHandler; an item of
                        // any other type would throw InvalidCastException here.
                        EventHandler eventHandler = (EventHandler)enumerator.Current;
                        eventHandler(source, arguments);
                    }
                }
                finally
                {
                    // The enumerator is disposed only if it implements IDisposable, and this
                    // happens even when a handler throws.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lock_);
                }
            }
        }
        /// <summary>
        /// PrepareDelegate readies the handler's code in advance so it can be called during
        /// shutdown. Pushing under lock_ keeps a registration from overlapping a running unload
        /// pass.
        /// </summary>
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(lock_, ref lockTaken);
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lock_);
                }
            }
        }

        /// <summary>
        /// Guards both handler registration and the unload pass; it is created in the static
        /// constructor.
        /// </summary>
        private static object lock_;
    }
}

/// <summary>
/// Opaque block whose declared Size reserves the whole native layout. The one private field covers
/// only its first eight bytes, and nothing here reads it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=30), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord30
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=33), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord33
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=35), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord35
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=36), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord36A
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=38), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord38
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=39), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord39
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=42), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord42
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=43), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord43
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x3e), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord62
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x3f), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord63
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x40), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord64
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x41), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord65
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x42), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord66
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x44), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord68
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x45), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord69
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=70), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord70
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x4a), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord74
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x4d), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord77
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x55), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord85
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x58), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord88
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x5b), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord91
{

    // Fields
    private long value;
}

/// <summary>
/// Opaque block of the declared size with an int as its only field; like the records above, it is
/// used only through pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=20), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord20A
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=0x1c), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord28A
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=0x14), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord20B
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=0x1c), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord28B
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=0x24), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord36B
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=0x2c), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord44
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=0x4c), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord76
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=12), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord12
{

    // Fields
    private int value;
}

[StructLayout(LayoutKind.Sequential, Size=0x54), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct NativeRecord84
{

    // Fields
    private int value;
}

/// <summary>
/// Opaque native layout of the declared size; managed code holds pointers to it and never reads its
/// field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=0xa8), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct CSLDClientOP
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x68), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct CSLDClientSP
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0xe8), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct CSSOClient
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x30), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct CSSOClockExp
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x30), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct CSSOExp
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x68), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct ClientContext
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x20), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct ClientCredential
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x38), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct Context
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=0x20), UnsafeValueType, NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct Credential
{

    // Fields
    private long value;
}

/// <summary>
/// Four-byte opaque struct matching the Windows HKEY__ handle type as this module sees it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct HKEY__
{

    // Fields
    private int value;
}

/// <summary>
/// Pointer-sized opaque struct for the CLR hosting interface, used only through pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct ICLRRuntimeHost
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct ICorRuntimeHost
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct ISLDClientOP
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct ISLDClientSP
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct ISSOClient
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct IUnknown
{

    // Fields
    private long value;
}

[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct SSO
{

    // Fields
    private long value;
}

/// <summary>
/// Opaque block sized for the Winsock WSAData structure that native startup code fills in.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=0x198), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct WSAData
{

    // Fields
    private long value;
}

/// <summary>
/// Opaque native layout of the declared size; it is used only through pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=0x58), UnsafeValueType, NativeCppClass, MiscellaneousBits(65), DebugInfoInPDB]
internal struct _B1CommonDBServer
{

    // Fields
    private long value;
}
