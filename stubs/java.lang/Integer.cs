// Replacement of the J# runtime (vjslib): java.lang.Integer.
namespace java.lang
{
    public class Integer
    {
        public static int parseInt(string s)
        {
            return int.Parse(s, global::System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
