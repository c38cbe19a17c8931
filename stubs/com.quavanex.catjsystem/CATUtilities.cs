// Replacement of CATJSystem: com.quavanex.catjsystem.CATUtilities, file search in the runtime view
// (folders joined by the platform's path separator) and file copy.
namespace com.quavanex.catjsystem
{
    using System.Collections.Generic;
    using System.IO;

    public class CATUtilities
    {
        /** The files of <folder><relpath> whose names end with ending, folder by folder, by name; null when none. */
        public static java.io.File[] searchFiles(string concat, string relpath, string ending)
        {
            if (concat == null) return null;
            List<java.io.File> found = new List<java.io.File>();
            foreach (string folder in concat.Split(Path.PathSeparator, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string dir = Path.Join(folder, relpath);
                if (!Directory.Exists(dir)) continue;
                List<string> names = new List<string>();
                foreach (string path in Directory.GetFiles(dir))
                    if (Path.GetFileName(path).EndsWith(ending, System.StringComparison.Ordinal))
                        names.Add(path);
                names.Sort(string.CompareOrdinal);
                foreach (string path in names)
                    found.Add(new java.io.File(path));
            }
            return found.Count == 0 ? null : found.ToArray();
        }

        /** The first <folder>/<relpath> that exists, or null. */
        public static java.io.File searchFile(string concat, string relpath)
        {
            if (concat == null) return null;
            foreach (string folder in concat.Split(Path.PathSeparator, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string path = Path.Join(folder, relpath);
                if (File.Exists(path)) return new java.io.File(path);
            }
            return null;
        }

        public static void copyFile(java.io.File source, java.io.File destination)
        {
            try
            {
                File.Copy(source.getPath(), destination.getPath(), true);
            }
            catch (System.Exception e)
            {
                throw new java.io.IOException(e.Message);
            }
        }
    }
}
