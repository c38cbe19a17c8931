// Replacement of the J# runtime (vjslib): java.io.FileOutputStream over System.IO.FileStream.
namespace java.io
{
    public class FileOutputStream : OutputStream
    {
        private readonly System.IO.FileStream _stream;

        public FileOutputStream(File file) : this(file.getPath()) { }

        public FileOutputStream(string name)
        {
            try { _stream = new System.IO.FileStream(name, System.IO.FileMode.Create, System.IO.FileAccess.Write); }
            catch (System.Exception e) { throw new IOException(e.Message); }
        }

        public override void write(sbyte[] b, int off, int len)
        {
            // Write errors come out as .NET exceptions here, not as java.io.IOException as in
            // Java.
            _stream.Write((byte[])(object)b, off, len);
        }

        public override void flush() { _stream.Flush(); }
        public override void close() { _stream.Dispose(); }
    }
}
