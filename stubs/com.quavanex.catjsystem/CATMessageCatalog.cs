// Replacement of CATJSystem: com.quavanex.catjsystem.CATMessageCatalog, the .CATNls files of the runtime view.
namespace com.quavanex.catjsystem
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using com.quavanex.catjsystem.catjsyenv;

    public class CATMessageCatalog
    {
        private static readonly Regex _line = new Regex("^\\s*(\\S+)\\s*=\\s*\"(.*)\"\\s*;");
        private readonly CATEnvironment _env;
        private readonly string _language;
        private readonly Dictionary<string, Dictionary<string, string>> _files = new Dictionary<string, Dictionary<string, string>>();

        public CATMessageCatalog(CATEnvironment env, string language)
        {
            _env = env;
            _language = language;
        }

        /** The message of key in the catalog file, null when missing. */
        public virtual string get(string file, string key)
        {
            Dictionary<string, string> messages;
            if (!_files.TryGetValue(file, out messages))
                _files[file] = messages = load(file);
            string message;
            return messages.TryGetValue(key, out message) ? message : null;
        }

        private Dictionary<string, string> load(string file)
        {
            Dictionary<string, string> messages = new Dictionary<string, string>();
            string concat = _env.getValue("CATInstallPath", null);
            if (concat == null) return messages;
            foreach (string folder in concat.Split(Path.PathSeparator, System.StringSplitOptions.RemoveEmptyEntries))
                foreach (string path in new string[] {
                    Path.Join(folder, "resources", "msgcatalog", _language, file + ".CATNls"),
                    Path.Join(folder, "resources", "msgcatalog", file + ".CATNls") })
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            Match m = _line.Match(line);
                            if (m.Success && !line.TrimStart().StartsWith("//"))
                                messages[m.Groups[1].Value] = m.Groups[2].Value;
                        }
                        return messages;
                    }
            return messages;
        }
    }
}
