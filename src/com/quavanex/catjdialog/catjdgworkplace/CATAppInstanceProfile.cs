/*
 * Holds one placement of an application on a page: RefAppId names the application, Id the
 * instance, Layout its grid position and WidthPercent a width, all null at first. Dump appends one
 * line per instance and is called by page dumps.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.vjsharp.lang;
using java.lang;
using java.@util;


public class CATAppInstanceProfile
{
	public  string RefAppId;   // Id App
	public  string Id;         // Id instance

  public  GC Layout;

public  string WidthPercent;

public CATAppInstanceProfile():base(){
  RefAppId = null;
  Id = null;
  Layout = null;
  WidthPercent = null;
}

public virtual void Dump( StringBuffer str)
{
    if (str == null) return;
    str.append("App_Id="+(RefAppId ?? "null")+" Id="+(Id ?? "null")+"  Position="+Layout.ToString()).append("\n");
} // -------------- end Dump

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
