// Replacement of CATJSystem: com.quavanex.catjsystem.CATSetting, repositories of key=value lines
// in <CATUserSettingPath>/<repository>.CATSettings.
namespace com.quavanex.catjsystem
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using com.quavanex.catjsystem.catjsyenv;

    public class CATSetting
    {
        private readonly CATEnvironment _env;
        // One repository per settings file, shared by every CATSetting over it.
        private static readonly Dictionary<string, Dictionary<string, string>> _repos = new Dictionary<string, Dictionary<string, string>>();

        public CATSetting(CATEnvironment env, bool user)
        {
            _env = env;
        }

        public virtual string getString(string repo, string key, string defaultValue)
        {
            string value;
            return getRepo(repo).TryGetValue(key, out value) ? value : defaultValue;
        }

        public virtual int getInt(string repo, string key, int defaultValue)
        {
            string value;
            if (!getRepo(repo).TryGetValue(key, out value)) return defaultValue;
            int result;
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                throw new CATSystemException("Setting " + key + " of " + repo + " is no number: " + value);
            return result;
        }

        public virtual void setString(string repo, string key, string value, int mode)
        {
            getRepo(repo)[key] = value;
        }

        public virtual void setInt(string repo, string key, int value, int mode)
        {
            getRepo(repo)[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public virtual void saveRepo(string repo)
        {
            string path = getPath(repo);
            if (path == null)
                throw new CATSystemException("CATUserSettingPath is not set: " + repo + " can't be saved");
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> entry in getRepo(repo))
                lines.Add(entry.Key + "=" + entry.Value);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllLines(path, lines);
            }
            catch (System.Exception e)
            {
                throw new CATSystemException("Can't save " + path + ": " + e.Message);
            }
        }

        private string getPath(string repo)
        {
            string folder = _env.getValue("CATUserSettingPath", null);
            return folder == null ? null : Path.Join(folder, repo + ".CATSettings");
        }

        private Dictionary<string, string> getRepo(string repo)
        {
            Dictionary<string, string> values;
            string path = getPath(repo);
            string file = path == null ? repo : Path.GetFullPath(path);
            lock (_repos)
            {
                if (_repos.TryGetValue(file, out values)) return values;
                _repos[file] = values = new Dictionary<string, string>();
                if (path != null && File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int pos = line.IndexOf('=');
                        if (pos > 0) values[line.Substring(0, pos)] = line.Substring(pos + 1);
                    }
                return values;
            }
        }
    }
}
