/*
 * Orders java.io.File objects by their getName strings using Java string comparison, so the order
 * is case-sensitive and by character code. Each argument must be a File, or the cast throws.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;

using com.quavanex.catjsystem;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;


  public class CATJComparator : CATIComparator
  {
public virtual int compare(
object o1,
object o2)
       {
          return StringImpl.compareTo(((File)o1).getName(), ((File)o2).getName());
       }//------------------------------------end compare

public new virtual object MemberwiseClone()
{
    ObjectImpl.clone(this);
    return base.MemberwiseClone();
}

public override string ToString()
{
    return ObjectImpl.jloToString(this);
}

}
