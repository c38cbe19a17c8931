// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATToolbar, a dialog.
namespace com.quavanex.catjdialog
{
    public class CATToolbar : CATDialog
    {
        public CATToolbar(CATDialog parent, string name) : base(parent, name) { }
    }
}
