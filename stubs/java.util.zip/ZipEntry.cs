// Replacement of the J# runtime (vjslib): java.util.zip.ZipEntry.
namespace java.util.zip
{
    public class ZipEntry
    {
        private readonly string _name;

        /// <summary>
        /// No null check, unlike Java, which throws.
        /// </summary>
        public ZipEntry(string name) { _name = name; }

        public virtual string getName() { return _name; }
    }
}
