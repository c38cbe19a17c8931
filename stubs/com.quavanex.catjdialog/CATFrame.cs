// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATFrame, a dialog.
namespace com.quavanex.catjdialog
{
    public class CATFrame : CATDialog
    {
        public CATFrame(CATDialog parent, string name) : base(parent, name) { }
    }
}
