// Replacement of the J# runtime (vjslib): java.io.PrintStream, as java.lang.System.out on the console.
namespace java.io
{
    public class PrintStream
    {
        public virtual void println(string str)
        {
            System.Console.WriteLine(str ?? "null");
        }
    }
}
