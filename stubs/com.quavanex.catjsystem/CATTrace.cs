// Replacement of CATJSystem: com.quavanex.catjsystem.CATTrace, a trace switched on by the process
// environment variable of its name.
namespace com.quavanex.catjsystem
{
    using com.quavanex.catjsystem.catjsymonitor;

    public class CATTrace : CATIMonitor
    {
        private readonly string _name;

        public CATTrace(string name)
        {
            _name = name;
        }

        public virtual bool isActivated()
        {
            return !string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable(_name));
        }

        public virtual void traceText(string text)
        {
            if (isActivated())
                System.Console.WriteLine(_name + ": " + text);
        }
    }
}
