// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATIMenuManager, a portal tool.
namespace com.quavanex.catjdialog
{
    public interface CATIMenuManager : CATMenuModel
    {
        void onMenu(string iItem, CATDialog iDialog);
    }
}
