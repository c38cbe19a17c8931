namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.vjsharp.lang;
using java.lang;


/// <summary>
/// Definition of one eApp, read from its .XMLeApp file.
/// </summary>
public class CATAppProfile
{
  // Identifiant applicatif
  public  string Id;

   // Module associe
  public  string Module;

  // Commande associee
  public  string Command;

  // Document associe
  public  string Document;

  // Mots cles associes
  public  string Keywords;

  // Icone associe
  public  string IconN;

  // Title
  public  string Title;

  // ShortHelp
  public  string ShortHelp;

  // LongHelp
  public  string LongHelp;

  // Flag Natif
  public  string Native;

  // App IFrame contents
  public string IframeWidth;
  public string IframeHeight;

  // Server Content Information
  public string Server;
  /// <summary>
  /// Server, Port and URLRoot are replaced by the shared app server configuration on load and on
  /// updateAppConfig, so values from the file do not last.
  /// </summary>
  public string Port;
  public string URLRoot;


/**
 * Constructeur.
 */
public CATAppProfile():base(){
    Id = "";
    Module = "";
    Command = "";
    Document = "";
    Keywords = "";
    IconN = "";
    Title = "";
    ShortHelp = "";
    LongHelp = "";
    Native = "";

    IframeWidth = "";
    IframeHeight = "";
    Server = "";
    Port = "";
    URLRoot = "";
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
