// Replacement of the J# runtime (vjslib): java.lang.NegativeArraySizeException.
namespace java.lang
{
    public class NegativeArraySizeException : Exception
    {
    }
}
