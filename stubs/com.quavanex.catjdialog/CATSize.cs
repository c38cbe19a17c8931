// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATSize.
namespace com.quavanex.catjdialog
{
    public class CATSize
    {
        public int width;
        public int height;

        public CATSize(int w, int h)
        {
            width = w;
            height = h;
        }

        public override string ToString()
        {
            return width + "x" + height;
        }
    }
}
