// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATDialogUtility, its trace service.
namespace com.quavanex.catjdialog
{
    using com.quavanex.catjsystem;
    using com.quavanex.catjsystem.catjsymonitor;

    public class CATDialogUtility
    {
        /** Prints its text while the CATTrace of the class's name is activated. */
        public static CATIMonitor getCATTraceService(java.lang.Class cls)
        {
            return new CATTrace(cls.getName());
        }
    }
}
