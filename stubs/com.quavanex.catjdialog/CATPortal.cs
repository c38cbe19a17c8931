// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATPortal, the root dialog that the host
// opens for a command and a document.
namespace com.quavanex.catjdialog
{
    using com.quavanex.catjsystem;

    public class CATPortal : CATDialog
    {
        public CATPortal(CATSession session, string command, string document) : base(session, command)
        {
            _command = command;
            _document = document;
        }
    }
}
