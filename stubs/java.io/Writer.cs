// Replacement of the J# runtime (vjslib): java.io.Writer.
namespace java.io
{
    public abstract class Writer
    {
        public abstract void write(string str);
        public virtual void flush() { }
        public virtual void close() { }
    }
}
