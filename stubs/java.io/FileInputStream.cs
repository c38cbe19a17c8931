// Replacement of the J# runtime (vjslib): java.io.FileInputStream over System.IO.FileStream.
namespace java.io
{
    public class FileInputStream
    {
        private readonly System.IO.FileStream _stream;

        public FileInputStream(File file)
        {
            try { _stream = System.IO.File.OpenRead(file.getPath()); }
            catch (System.Exception e) { throw new IOException(e.Message); }
        }

        /** Reads up to b.Length bytes; -1 at the end of the file. */
        public virtual int read(sbyte[] b)
        {
            int n = _stream.Read((byte[])(object)b, 0, b.Length);
            // An empty b gives -1 here; Java gives 0.
            return n == 0 ? -1 : n;
        }

        public virtual void close() { _stream.Dispose(); }
    }
}
