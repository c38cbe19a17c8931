// Replacement of the J# runtime (vjslib): java.io.File over System.IO.
namespace java.io
{
    public class File
    {
        public static readonly char separatorChar = System.IO.Path.DirectorySeparatorChar;
        public static readonly string separator = separatorChar.ToString();
        public static readonly char pathSeparatorChar = System.IO.Path.PathSeparator;

        private readonly string _path;

        public File(string path)
        {
            _path = path;
        }

        public virtual string getPath() { return _path; }

        public virtual string getName()
        {
            return System.IO.Path.GetFileName(_path);
        }

        public virtual bool exists()
        {
            return System.IO.File.Exists(_path) || System.IO.Directory.Exists(_path);
        }

        public virtual bool delete()
        {
            try
            {
                if (System.IO.Directory.Exists(_path)) System.IO.Directory.Delete(_path);
                else if (System.IO.File.Exists(_path)) System.IO.File.Delete(_path);
                else return false;
                return true;
            }
            catch (System.Exception) { return false; }
        }

        /// <summary>
        /// Returns true when the directory already exists, where Java's mkdirs returns false.
        /// </summary>
        public virtual bool mkdirs()
        {
            try
            {
                System.IO.Directory.CreateDirectory(_path);
                return true;
            }
            catch (System.Exception) { return false; }
        }

        /// <summary>
        /// Path.GetFullPath does not resolve symbolic links, unlike Java's getCanonicalPath.
        /// </summary>
        public virtual string getCanonicalPath()
        {
            try { return System.IO.Path.GetFullPath(_path); }
            catch (System.Exception e) { throw new IOException(e.Message); }
        }

        public override string ToString()
        {
            return _path;
        }
    }
}
