/*
 * Command-line example that parses each XBRL context of an instance file into a ContextType,
 * prints its entity and its rewritten XML, then unpacks a zip package into a UriLocalCache and
 * prints each cached URI with its local file. It exits with 2 when fewer than two arguments are
 * given and with 0 on success.
 */
using System;
using System.Xml.Linq;
using VALBETRO.XBRL;

namespace VALBETROXBRL.Example
{
    /// <summary>
    /// Usage: Example.exe instance.xml package.zip [urlPrefix [pathInPackageToIgnore]]
    /// Reads each context of an XBRL instance and writes it back, then adds a zip package to a UriLocalCache.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Example.exe instance.xml package.zip [urlPrefix [pathInPackageToIgnore]]");
                return 2;
            }
            XElement instance = XElement.Load(args[0]);
            XbrlTaxonomyManager mgr = new XbrlTaxonomyManager();
            foreach (XElement xml in instance.SelectElementsByNamespaceAndName(XNamespace.Get("http://www.xbrl.org/2003/instance"), "context"))
            {
                ContextType context = ContextType.FromXml(mgr, xml);
                Console.WriteLine("context {0}: entity {1} ({2})", context.Id, context.Entity.Identifier, context.Entity.IdentifierScheme);
                Console.WriteLine(context.ToXml(instance));
            }

            UriLocalCache cache = new UriLocalCache();
            // Without a third argument the URLs start with the example prefix, and without a
            // fourth no leading package folder is stripped from the paths.
            cache.AddZipPackageToCache(args.Length > 2 ? args[2] : "http://www.example.com/taxonomy/", args[1], args.Length > 3 ? args[3] : "");
            foreach (string uri in cache.Cache.Keys)
            {
                Console.WriteLine("{0} -> {1}", uri, cache.GetFileName(uri));
            }
            return 0;
        }
    }
}
