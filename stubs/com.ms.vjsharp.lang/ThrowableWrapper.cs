// Replacement of the J# runtime (vjslib): com.ms.vjsharp.lang.ThrowableWrapper, a .NET exception seen as a java.lang.Throwable.
namespace com.ms.vjsharp.lang
{
    public class ThrowableWrapper
    {
        public static java.lang.Throwable wrapThrowable(System.Exception e)
        {
            java.lang.Throwable t = e as java.lang.Throwable;
            return t ?? new java.lang.Throwable(e.Message, e);
        }
    }
}
