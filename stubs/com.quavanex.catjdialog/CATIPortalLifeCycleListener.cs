// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATIPortalLifeCycleListener, a portal init.
namespace com.quavanex.catjdialog
{
    using com.quavanex.catjsystem;

    public interface CATIPortalLifeCycleListener
    {
        void onDestroyPortal(CATSession iSession, CATDialog iPortal, string[] iGroups);
    }
}
