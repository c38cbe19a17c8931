// Replacement of CATJSystem: com.quavanex.catjsystem.catjsymonitor.CATIMonitor, a trace output.
namespace com.quavanex.catjsystem.catjsymonitor
{
    public interface CATIMonitor
    {
        void traceText(string text);
    }
}
