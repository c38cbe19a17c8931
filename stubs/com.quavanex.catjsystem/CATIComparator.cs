// Replacement of CATJSystem: com.quavanex.catjsystem.CATIComparator.
namespace com.quavanex.catjsystem
{
    public interface CATIComparator
    {
        int compare(object o1, object o2);
    }
}
