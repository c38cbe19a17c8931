namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.lang;
using com.ms.vjsharp.lang;
using java.lang;
using java.@util;


public class CATConfigEAppServer
{
	public  string Server;
	public  int Port;
	public  string URLRoot;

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
