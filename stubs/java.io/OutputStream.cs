// Replacement of the J# runtime (vjslib): java.io.OutputStream.
namespace java.io
{
    public abstract class OutputStream
    {
        public abstract void write(sbyte[] b, int off, int len);
        public virtual void flush() { }
        public virtual void close() { }
    }
}
