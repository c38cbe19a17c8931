// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATToolbarCommandNotification, a toolbar click.
namespace com.quavanex.catjdialog
{
    public class CATToolbarCommandNotification : CATNotification
    {
        private readonly string _command;

        public CATToolbarCommandNotification(string command) : base("ToolbarCommand " + command)
        {
            _command = command;
        }

        public virtual string getCommand() { return _command; }
    }
}
