// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATServerManager, the servers that the host
// registered for an environment.
namespace com.quavanex.catjdialog
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using com.quavanex.catjsystem.catjsyenv;

    public class CATServerManager
    {
        private static readonly ConditionalWeakTable<CATEnvironment, Dictionary<string, object>> _servers = new ConditionalWeakTable<CATEnvironment, Dictionary<string, object>>();

        public static void registerServer(CATEnvironment env, string name, object server)
        {
            _servers.GetOrCreateValue(env)[name] = server;
        }

        public static object getServer(CATEnvironment env, string name)
        {
            object server;
            return _servers.GetOrCreateValue(env).TryGetValue(name, out server) ? server : null;
        }
    }
}
