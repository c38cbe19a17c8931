// Replacement of CATJSystem: com.quavanex.catjsystem.CATSystemException.
namespace com.quavanex.catjsystem
{
    public class CATSystemException : java.lang.Exception
    {
        public CATSystemException(string message) : base(message) { }
    }
}
