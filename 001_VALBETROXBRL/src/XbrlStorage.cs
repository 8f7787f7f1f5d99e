using System;
using System.IO;

namespace VALBETRO.XBRL
{
    public static class XbrlStorage
    {
        /// <summary>The path of a new folder, under the system's temp folder, for one unpacked package.</summary>
        public static string CreatePackageRoot(string p_prefix)
        {
            return Path.Combine(Path.GetTempPath(), p_prefix + Guid.NewGuid().ToString("N"));
        }
    }
}
