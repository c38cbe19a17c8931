// Replacement of the J# runtime (vjslib): java.lang.System, its standard output.
namespace java.lang
{
    public class System
    {
        public static readonly java.io.PrintStream @out = new java.io.PrintStream();
    }
}
