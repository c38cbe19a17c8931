// Replacement of CATJSystem: com.quavanex.catjsystem.catjsyenv.CATEnvironment, the values of a run.
namespace com.quavanex.catjsystem.catjsyenv
{
    using System.Collections.Generic;

    public class CATEnvironment
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        /** Sets a value for this environment; null hides the process environment variable. */
        public virtual void setValue(string name, string value)
        {
            _values[name] = value;
        }

        /** The value set by the host, else the process environment variable, else the default. */
        public virtual string getValue(string name, string defaultValue)
        {
            string value;
            if (!_values.TryGetValue(name, out value))
                value = System.Environment.GetEnvironmentVariable(name);
            return value ?? defaultValue;
        }
    }
}
