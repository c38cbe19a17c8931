/*
 * Holds portal server settings: the server name, admin user and password, directory names and two
 * XML file names, with defaults set in the constructor. BinPath is the only private field and is
 * reached through getBinPath and setBinPath.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.vjsharp.lang;
using java.lang;
using java.@util;


public class CATConfigWPSServer
{
	public  string Server;
	private  string BinPath;
	public  string UsrAdmin;
	public  string PwdAdmin;
	public  string AppDir;
	public  string ThemeDir;
	public  string ConfigBuilderXMLAccess;
	public  string ConfigEraserXMLAccess;

public CATConfigWPSServer()
{
    Server = "";
    BinPath = "C:\\Websphere\\PortalServer\\bin";
    UsrAdmin = "";
    PwdAdmin = "";
    AppDir = "ENOVIA_app";
    ThemeDir = "Themes_and_skins";
    ConfigBuilderXMLAccess = "ENOVIA_Config_Builder.xml";
    ConfigEraserXMLAccess = "ENOVIA_Config_Eraser.xml";

}

public virtual string getBinPath()
{
  return BinPath;
}

public virtual void setBinPath(string str)
{
  BinPath=str;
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
