// Replacement of CATJSystem: com.quavanex.catjsystem.CATCodePageV5Map.
namespace com.quavanex.catjsystem
{
    public class CATCodePageV5Map
    {
        /** The language part of a locale: "Simplified_Chinese" for "Simplified_Chinese-GB2312". */
        public static string getLanguage(string locale)
        {
            int pos = locale.IndexOf('-');
            return pos < 0 ? locale : locale.Substring(0, pos);
        }
    }
}
