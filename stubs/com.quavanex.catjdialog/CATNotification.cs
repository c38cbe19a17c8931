// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATNotification.
namespace com.quavanex.catjdialog
{
    public class CATNotification
    {
        private readonly string _name;

        public CATNotification(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
