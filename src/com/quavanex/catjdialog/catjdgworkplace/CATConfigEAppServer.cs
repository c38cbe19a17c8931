/*
 * Holds the host, port and URL root of an application server; the constructor takes URLRoot from
 * servlet, sets Server to empty and Port to 0, and does not read ses.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.vjsharp.lang;
using java.lang;
using com.quavanex.catjsystem;
using java.@util;


public class CATConfigEAppServer
{
	public  string Server;
	public  int Port;
	public  string URLRoot;

public CATConfigEAppServer(CATSession ses, string servlet):base(){
  Server = "";
  Port = 0;
  URLRoot = servlet;
}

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
