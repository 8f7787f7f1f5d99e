// Stand-in for the outside zip library B1.SboZipperCLR, which can't be had: it unpacks a zip
// package with System.IO.Compression.
using System;
using System.IO.Compression;

namespace B1
{
    public class SboZipperCLR
    {
        /// <summary>Unpacks zipFile into folder (creating it); 0 on success, else a non-zero code.</summary>
        public int Extract(string zipFile, string folder)
        {
            try
            {
                ZipFile.ExtractToDirectory(zipFile, folder);
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }
    }
}
