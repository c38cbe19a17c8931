// Replacement of CATJSystem: com.quavanex.catjsystem.CATSession, made by the host from an environment and a language.
namespace com.quavanex.catjsystem
{
    using com.quavanex.catjsystem.catjsyenv;

    public class CATSession
    {
        private readonly CATEnvironment _env;
        private readonly string _language;
        private CATMessageCatalog _catalog;

        public CATSession(CATEnvironment env, string language)
        {
            _env = env;
            _language = language;
        }

        public virtual CATEnvironment getEnv() { return _env; }

        public virtual string getLocale() { return _language; }

        public virtual CATMessageCatalog getMessageCatalog()
        {
            if (_catalog == null)
                _catalog = new CATMessageCatalog(_env, _language);
            return _catalog;
        }
    }
}
