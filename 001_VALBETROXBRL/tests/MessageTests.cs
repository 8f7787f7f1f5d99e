/*
 * xUnit tests for the library's message texts, the XbrlException factories that build their
 * messages from them, and ThreadLocalContext's per-thread storage. One test loads the library from
 * bytes in a separate AppDomain. It checks that a message lookup falls back to its id when no data
 * assembly is found.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using VALBETRO.XBRL;
using Xunit;

namespace VALBETROXBRL.Tests
{
    public class MessageTests
    {
        [Fact]
        public void UiMessages_ReturnsEachTextFromResources_AndUnknownIdAsItself()
        {
            Assert.Equal("Could not find the specified url: '{0}'(local file name is '{1}')", UiMessages.UI_Msg_Download_Fail);
            Assert.Equal("Invalid DateTime format: ", UiMessages.UI_Msg_InValid_DateTimeFormat);
            Assert.Equal("Invalid XML element'{0}' for {1}", UiMessages.UI_Msg_InValid_XmlElement);
            Assert.Equal("Failed to compress files to zip package '{0}'", UiMessages.UI_Msg_FAIL_GENERATE_ZIP_FILE);
            Assert.Equal("file '{0}' doesn't exist", UiMessages.UI_Msg_FILE_DOES_NOT_EXIST);
            Assert.Equal("Invalid XBRL Package format: '{0}'", UiMessages.UI_Msg_INVALID_XBRL_PACK_FORMAT);
            Assert.Equal("Can't add not existed file '{0}'(absolute URI is '{1}') to cache", UiMessages.UI_Msg_CAN_NOT_ADD_EXISTED_FILE);
            Assert.Equal("Failed to create node for Xbrl Item. {0}", UiMessages.UI_Msg_FAIL_CREATE_XBRL_ITEM_ND);
            // An id with no resource text is returned unchanged instead of causing an error.
            Assert.Equal("UI_Msg_Unknown", UiMessages.Localize("UI_Msg_Unknown"));
        }

        [Fact]
        public void UiMessages_GivesTheIdWhenNoDataAssemblyIsFound()
        {
            // A host that loads the library from bytes: no loaded assembly has the module data.dll.
            AppDomain domain = AppDomain.CreateDomain("from bytes", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Only the byte array and the result string cross the domain boundary, through
                // SetData and GetData.
                domain.SetData("data", File.ReadAllBytes(typeof(UiMessages).Assembly.Location));
                domain.DoCallBack(LocalizeInAssemblyFromBytes);
                Assert.Equal("UI_Msg_Download_Fail", domain.GetData("text"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Being static, the delegate has no target object to carry into the other domain. An
        /// exception from the getter arrives wrapped in TargetInvocationException. Its type name is
        /// stored instead, so the assertion fails showing that name rather than the exception
        /// crossing domains.
        /// </summary>
        static void LocalizeInAssemblyFromBytes()
        {
            Assembly data = Assembly.Load((byte[])AppDomain.CurrentDomain.GetData("data"));
            object text;
            try { text = data.GetType("VALBETRO.XBRL.UiMessages").GetProperty("UI_Msg_Download_Fail").GetValue(null); }
            catch (TargetInvocationException e) { text = e.InnerException.GetType().Name; }
            AppDomain.CurrentDomain.SetData("text", text);
        }

        [Fact]
        public void XbrlExceptionFactories_BuildTheirMessages()
        {
            // Assert.Throws passes only if the call throws, so each of these factories throws its
            // exception rather than returning it. The file name comes first in the message even
            // though the URI is the first argument.
            Assert.Equal("Can't add not existed file '/tmp/f.xsd'(absolute URI is 'http://x/f.xsd') to cache",
                Assert.Throws<XbrlException>(() => XbrlException.CannotAddNotExistedFileToCache("http://x/f.xsd", "/tmp/f.xsd")).Message);
            Assert.Equal("Could not find the specified url: 'http://x/f.xsd'(local file name is 'f.xsd')",
                Assert.Throws<XbrlException>(() => XbrlException.FileNameToParseDoesnotExist(new Uri("http://x/f.xsd"), "f.xsd")).Message);
            Assert.Equal("Invalid XBRL Package format: 'p.zip'",
                Assert.Throws<XbrlException>(() => XbrlException.InvalidXbrlPackageFormat("p.zip")).Message);
            // A null container gives empty quotes, and the expected type is printed by its full
            // name.
            Assert.Equal("Invalid container type '', 'System.String' expected",
                Assert.Throws<XbrlException>(() => XbrlException.InvalidContainerType(null, typeof(string))).Message);
        }

        [Fact]
        public void ThreadLocalContext_KeepsValuesApartForEachThread()
        {
            ThreadLocalContext.SetValue("ThreadLocalContext.key", 42);
            Version created = ThreadLocalContext.GetOrCreateValue<Version>();
            // Starts as true, so the final false check proves the other thread ran and saw no
            // value.
            bool otherContains = true;
            Version otherCreated = null;
            Thread other = new Thread(() =>
            {
                otherContains = ThreadLocalContext.ContainsValue("ThreadLocalContext.key");
                otherCreated = ThreadLocalContext.GetOrCreateValue<Version>();
            });
            other.Start();
            // Join waits for the other thread, so its results are written before they are
            // asserted.
            other.Join();

            Assert.Equal(42, ThreadLocalContext.GetValue<int>("ThreadLocalContext.key"));
            Assert.Same(created, ThreadLocalContext.GetOrCreateValue<Version>());
            Assert.True(ThreadLocalContext.ContainsValue<Version>());
            Assert.False(otherContains);
            Assert.NotSame(created, otherCreated);
        }
    }
}
