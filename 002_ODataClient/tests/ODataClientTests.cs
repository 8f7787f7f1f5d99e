/*
 * xUnit tests for the native-memory wrappers ODataContext, ODataObject, ODataMethod and
 * SingleSignOn. Each wrapper allocates its block on construction, and Dispose clears it and may be
 * called twice. SingleSignOn logs in only on an open context and leaves the context's block alone.
 * ODataException keeps its service error fields.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using ODataClient;
using Xunit;

namespace ODataClient.Tests
{
    public class ODataClientTests
    {
        /// <summary>Reads a wrapper's private pointer field (IL, as Mono's reflection misreads pointer fields).</summary>
        static IntPtr NativeBlock(object wrapper, string field)
        {
            FieldInfo info = wrapper.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
            // The last argument skips visibility checks, so the emitted code may read the private
            // field.
            DynamicMethod read = new DynamicMethod("read", typeof(IntPtr), new[] { typeof(object) }, typeof(ODataClientTests).Module, true);
            ILGenerator il = read.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, wrapper.GetType());
            il.Emit(OpCodes.Ldfld, info);
            // Converts the loaded pointer to a native int so it can be returned and boxed as
            // IntPtr.
            il.Emit(OpCodes.Conv_I);
            il.Emit(OpCodes.Ret);
            return (IntPtr)read.Invoke(null, new[] { wrapper });
        }

        [Fact]
        public void Wrappers_CreateTheirNativeBlock_AndFreeItOnceOnDispose()
        {
            ODataContext context = new ODataContext();
            ODataObject obj = new ODataObject();
            ODataMethod method = new ODataMethod();
            Assert.NotEqual(IntPtr.Zero, NativeBlock(context, "m_ObjectContext"));
            Assert.NotEqual(IntPtr.Zero, NativeBlock(obj, "m_ODataObject"));
            Assert.NotEqual(IntPtr.Zero, NativeBlock(method, "m_oMethod"));

            foreach (IDisposable wrapper in new IDisposable[] { context, obj, method })
            {
                wrapper.Dispose();
                // The second Dispose must do nothing. An exception here, or a nonzero pointer
                // afterwards, fails the test.
                wrapper.Dispose();
            }

            Assert.Equal(IntPtr.Zero, NativeBlock(context, "m_ObjectContext"));
            Assert.Equal(IntPtr.Zero, NativeBlock(obj, "m_ODataObject"));
            Assert.Equal(IntPtr.Zero, NativeBlock(method, "m_oMethod"));
        }

        [Fact]
        public void SingleSignOn_LogsInOnAnOpenContext_AndNotOnceDisposed()
        {
            using (ODataContext context = new ODataContext())
            {
                SingleSignOn login = new SingleSignOn(context);
                Assert.True(login.LogIn());

                login.Dispose();
                login.Dispose();

                Assert.False(login.LogIn());
                Assert.Equal(IntPtr.Zero, NativeBlock(login, "m_SSOlogin"));
                // Disposing the login must neither free nor clear the context's block.
                Assert.NotEqual(IntPtr.Zero, NativeBlock(context, "m_ObjectContext"));
            }
        }

        [Fact]
        public void SingleSignOn_OnADisposedContext_IsRefused()
        {
            ODataContext context = new ODataContext();
            context.Dispose();

            // Constructing a login on a disposed context doesn't throw; only LogIn reports
            // failure.
            using (SingleSignOn login = new SingleSignOn(context))
            {
                Assert.False(login.LogIn());
            }
        }

        [Fact]
        public void ODataException_CarriesTheServiceError()
        {
            // The arguments map in order to message, stacktrace, code and httpStatus.
            ODataException e = new ODataException("Entity not found", "at Service.Get", -2028, 404);

            Assert.Equal("Entity not found", e.message);
            Assert.Equal("at Service.Get", e.stacktrace);
            Assert.Equal(-2028, e.code);
            Assert.Equal(404, e.httpStatus);
        }
    }
}
