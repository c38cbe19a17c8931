// Replacement of the J# runtime (vjslib): java.io.PrintWriter over an OutputStream, the platform's line end.
namespace java.io
{
    public class PrintWriter : OutputStreamWriter
    {
        public PrintWriter(OutputStream o) : base(o) { }

        public virtual void print(string str) { write(str); }
        public virtual void println(string str) { write((str ?? "null") + System.Environment.NewLine); }
    }
}
