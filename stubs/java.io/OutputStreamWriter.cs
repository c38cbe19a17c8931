// Replacement of the J# runtime (vjslib): java.io.OutputStreamWriter, UTF-8 without BOM, written through at once.
namespace java.io
{
    public class OutputStreamWriter : Writer
    {
        private static readonly System.Text.Encoding _utf8 = new System.Text.UTF8Encoding(false);
        private readonly OutputStream _out;

        public OutputStreamWriter(OutputStream o)
        {
            _out = o;
        }

        public override void write(string str)
        {
            byte[] bytes = _utf8.GetBytes(str ?? "null");
            _out.write((sbyte[])(object)bytes, 0, bytes.Length);
        }

        public override void flush() { _out.flush(); }
        public override void close() { _out.close(); }
    }
}
