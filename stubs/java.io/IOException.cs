// Replacement of the J# runtime (vjslib): java.io.IOException.
namespace java.io
{
    public class IOException : java.lang.Exception
    {
        public IOException(string message) : base(message) { }
    }
}
