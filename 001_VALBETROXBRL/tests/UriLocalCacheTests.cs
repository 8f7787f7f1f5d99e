/*
 * xUnit tests for UriLocalCache. URI lookup ignores case, and a clone keeps its entries after the
 * original is cleared. A zip package is unpacked with each file keyed by prefix plus path, and
 * unreadable or missing packages raise XbrlException.
 */
using System;
using System.IO;
using System.IO.Compression;
using VALBETRO.XBRL;
using Xunit;

namespace VALBETROXBRL.Tests
{
    public class UriLocalCacheTests
    {
        [Fact]
        public void Cache_FindsUrisCaseInsensitively_AndCloneIsIndependent()
        {
            UriLocalCache cache = new UriLocalCache();
            cache.AddToCache("http://Example.com/A.xsd", "/tmp/a.xsd");

            UriLocalCache clone = cache.Clone();
            cache.Clear();

            Assert.False(cache.Contains("http://example.com/a.xsd"));
            Assert.True(clone.Contains("HTTP://EXAMPLE.COM/A.XSD"));
            Assert.Equal("/tmp/a.xsd", clone.GetFileName("http://example.com/a.xsd"));
        }

        [Fact]
        public void AddZipPackageToCache_MapsEachUnpackedFileToPrefixAndItsPath()
        {
            string zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // Both entries sit under "pkg", which the call below strips, so the keys become
                // prefix + "a.xsd" and prefix + "sub/b.xml".
                foreach (string entry in new[] { "pkg/a.xsd", "pkg/sub/b.xml" })
                    using (StreamWriter w = new StreamWriter(archive.CreateEntry(entry).Open()))
                        w.Write("content of " + entry);
            }
            UriLocalCache cache = new UriLocalCache();
            try
            {
                cache.AddZipPackageToCache("http://example.com/tax/", zip, "pkg");
            }
            finally
            {
                // The zip is deleted before the asserts, so the reads below show that the cache
                // points at unpacked copies, not into the archive.
                File.Delete(zip);
            }

            Assert.Equal(2, cache.Cache.Count);
            Assert.Equal("content of pkg/a.xsd", File.ReadAllText(cache.GetFileName("http://example.com/tax/a.xsd")));
            Assert.Equal("content of pkg/sub/b.xml", File.ReadAllText(cache.GetFileName("http://example.com/tax/sub/b.xml")));
        }

        [Fact]
        public void AddZipPackageToCache_RaisesXbrlException_WhenPackageCannotBeUnpacked()
        {
            // GetTempFileName creates an empty file, which is then filled with text that isn't a
            // zip.
            string notZip = Path.GetTempFileName();
            File.WriteAllText(notZip, "not a zip");
            try
            {
                Assert.Throws<XbrlException>(() => new UriLocalCache().AddZipPackageToCache("http://x/", notZip, ""));
                // A path that doesn't exist must also surface as XbrlException rather than as a
                // file system exception.
                Assert.Throws<XbrlException>(() => new UriLocalCache().AddZipPackageToCache("http://x/", notZip + ".missing", ""));
            }
            finally
            {
                File.Delete(notZip);
            }
        }
    }
}
