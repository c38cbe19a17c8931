// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATIDialogSizer.
namespace com.quavanex.catjdialog
{
    public interface CATIDialogSizer
    {
        CATSize getSize(object o);
    }
}
