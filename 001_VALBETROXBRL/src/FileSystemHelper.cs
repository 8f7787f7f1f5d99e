/*
 * File system helpers for unpacking packages: they clear a folder, list all files beneath it, and
 * turn each listed file into a URL key made of a prefix and its relative path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VALBETRO.XBRL
{
    public static class FileSystemHelper
    {
        /// <summary>Empties the folder, or creates it when it doesn't exist.</summary>
        public static void CleanAndCreatePath(string p_path)
        {
            if (Directory.Exists(p_path))
                Directory.Delete(p_path, true);
            Directory.CreateDirectory(p_path);
        }

        public static string[] ListFilesRecursively(string p_folder)
        {
            return Directory.GetFiles(p_folder, "*", SearchOption.AllDirectories);
        }

        /// <summary>
        /// Maps urlPrefix + each file's path under rootFolder ('/' separated, without a leading
        /// pathInPackageToIgnore) to the file's name.
        /// </summary>
        public static Dictionary<string, string> FilesToURL(IEnumerable<string> p_files, string p_urlPrefix, string p_rootFolder, string p_pathInPackageToIgnore)
        {
            Dictionary<string, string> v_urls = new Dictionary<string, string>();
            // The trailing separator on the root lets the later Substring drop both the root and
            // its separator, so every file must lie under p_rootFolder.
            string v_root = Path.GetFullPath(p_rootFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string v_ignore = (p_pathInPackageToIgnore ?? "").Replace('\\', '/').Trim('/');
            foreach (string v_file in p_files)
            {
                string v_path = Path.GetFullPath(v_file).Substring(v_root.Length).Replace(Path.DirectorySeparatorChar, '/');
                // Example: with root /tmp/p, file /tmp/p/pkg/sub/b.xml and ignore "pkg", the path
                // becomes "sub/b.xml" and the key is prefix + "sub/b.xml". The folder match
                // ignores case.
                if (v_ignore.Length > 0 && v_path.StartsWith(v_ignore + "/", StringComparison.OrdinalIgnoreCase))
                    v_path = v_path.Substring(v_ignore.Length + 1);
                v_urls[p_urlPrefix + v_path] = v_file;
            }
            return v_urls;
        }
    }
}
