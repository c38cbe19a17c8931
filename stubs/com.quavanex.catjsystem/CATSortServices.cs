// Replacement of CATJSystem: com.quavanex.catjsystem.CATSortServices, an in-place sort.
namespace com.quavanex.catjsystem
{
    public class CATSortServices
    {
        public static void sort(object[] array, CATIComparator comparator, bool ascending)
        {
            System.Array.Sort(array, (o1, o2) => ascending ? comparator.compare(o1, o2) : comparator.compare(o2, o1));
        }
    }
}
