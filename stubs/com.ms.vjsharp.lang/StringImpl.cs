// Replacement of the J# runtime (vjslib): com.ms.vjsharp.lang.StringImpl, java.lang.String's compareTo.
namespace com.ms.vjsharp.lang
{
    public class StringImpl
    {
        public static int compareTo(string s1, string s2)
        {
            // A null argument sorts first here; Java's compareTo throws NullPointerException.
            return string.CompareOrdinal(s1, s2);
        }
    }
}
