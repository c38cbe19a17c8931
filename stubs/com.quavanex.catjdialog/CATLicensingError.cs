// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATLicensingError, thrown by the host for an
// unlicensed command.
namespace com.quavanex.catjdialog
{
    public class CATLicensingError : System.Exception
    {
        public CATLicensingError(string command) : base("No licence for " + command) { }
    }
}
