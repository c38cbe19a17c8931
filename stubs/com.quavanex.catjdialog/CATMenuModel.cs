// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATMenuModel, the model of a menu or toolbar.
namespace com.quavanex.catjdialog
{
    using java.util;

    public interface CATMenuModel
    {
        Enumeration getItems(string iItem, object iContext);
        string getItemIcon(string iItem, object iContext);
        string getItemLabel(string iItem, object iContext);
        bool isSubMenu(string iItem, object iContext);
        bool isCheckBox(string iItem, object iContext);
        bool isChecked(string iItem, object iContext);
    }
}
