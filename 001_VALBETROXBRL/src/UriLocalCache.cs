/*
 * Maps absolute URIs to local file paths. Keys are lowercased on every add and lookup, so matching
 * ignores case. AddZipPackageToCache fills the map by extracting a zip package into a fresh folder
 * and registering each extracted file under the URI that FilesToURL derives from the given prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using B1;

namespace VALBETRO.XBRL
{
    public class UriLocalCache
    {
        private Dictionary<string, string> m_cache = new Dictionary<string, string>();
        public Dictionary<string, string> Cache { get { return m_cache; } }

        public void AddToCache(string p_absUri, string p_fileName)
        {
            // Dictionary.Add throws ArgumentException when the URI, ignoring case, is already
            // cached.
            Cache.Add(p_absUri.ToLower(), p_fileName);
        }

        public void AddZipPackageToCache(string p_urlPrefix, string p_strPackagePath, string p_pathInPackageToIgnore)
        {
            SboZipperCLR v_oUnzipper = new SboZipperCLR();

            string v_strTempFolder = XbrlStorage.CreatePackageRoot("Z");
            try
            {
                // Any failure while cleaning or creating the folder is swallowed here.
                FileSystemHelper.CleanAndCreatePath(v_strTempFolder);
            }
            catch
            {
            }
            v_strTempFolder = v_strTempFolder.ToLower();

            int v_iResult = v_oUnzipper.Extract(p_strPackagePath, v_strTempFolder);
            if (v_iResult != 0)
                throw new XbrlException(string.Format("Failed to extract '{0}', error code ={1}", p_strPackagePath, v_iResult));
            var files = FileSystemHelper.ListFilesRecursively(v_strTempFolder);
            Dictionary<String, String> v_fileNameList = FileSystemHelper.FilesToURL(files, p_urlPrefix, v_strTempFolder, p_pathInPackageToIgnore);
            // URIs already cached are skipped, so an earlier entry wins over a package file with
            // the same URI. A mapped file that is missing on disk throws.
            foreach (string absUri in v_fileNameList.Keys)
            {
                if (!this.Contains(absUri))
                {
                    string v_fileName = v_fileNameList[absUri];
                    if (!File.Exists(v_fileName))
                    {
                        throw XbrlException.CannotAddNotExistedFileToCache(absUri, v_fileName);
                    }
                    this.AddToCache(absUri, v_fileName);
                }
            }
        }

        public bool Contains(string p_absUri)
        {
            return this.Cache.ContainsKey(p_absUri.ToLower());
        }

        public string GetFileName(string p_absUri)
        {
            // Throws KeyNotFoundException when the URI was never cached, so check Contains first.
            return Cache[p_absUri.ToLower()];
        }

        public void Clear()
        {
            m_cache.Clear();
        }

        public UriLocalCache Clone()
        {
            UriLocalCache v_newCache = new UriLocalCache();
            foreach (string v_uri in m_cache.Keys)
            {
                v_newCache.m_cache.Add(v_uri, m_cache[v_uri]);
            }
            return v_newCache;
        }


    }

}
