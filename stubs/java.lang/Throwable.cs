// Replacement of the J# runtime (vjslib): java.lang.Throwable over System.Exception.
namespace java.lang
{
    public class Throwable : global::System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, global::System.Exception cause) : base(message, cause) { }

        public virtual void printStackTrace()
        {
            // Prints .NET's Exception.ToString format, not Java's trace format.
            global::System.Console.Error.WriteLine(this.ToString());
        }
    }
}
