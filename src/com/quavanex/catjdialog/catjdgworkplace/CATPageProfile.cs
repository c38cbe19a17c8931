/*
 * Stores a page's name, id, type and editor, plus a growing list of application instances. Entry 0
 * of that list is the generative app, which getAppInstanceList can include, drop or return alone,
 * depending on the mode constant. CATWorkplaceProfile creates the pages and routes instances to
 * them by page id.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.vjsharp.lang;
using java.io;
using java.lang;


public class CATPageProfile
{
 /// <summary>
 /// Modes for getAppInstanceList; any other value returns null.
 /// </summary>
 public static  int ALL_APPS = 1;
 public static  int WITHOUT_GENERATIVE_APP = 2;
 public static  int ONLY_GENERATIVE_APP = 3;

/// <summary>
/// Only the first nbApp slots are in use.
/// </summary>
private  CATAppInstanceProfile[] AppTab;
private  int nbApp;
	private  string Name;
	private  string Id;
	private  string Type;
	private  string Editor;

public CATPageProfile():base(){
  AppTab = null;
  nbApp = 0;
  Name = "";
  Id = "";
  Type = null;
  Editor = null;
}

//******** Name

public virtual void setName(string n){
  Name = n;
}

public virtual string getName(){
  return Name;
}

//******** Type

public virtual void setType(string n){
  Type = n;
}

//******** Type

public virtual string getType(){
  return Type;
}

//******** Id

public virtual void setId(string n){
  Id = n;
}

public virtual string getId()
{
  return Id;
}

//******** Editor

public virtual void setEditor(string f){
  Editor = f;
}

public virtual string getEditor(){
  return Editor;
}

//******** AppInstance

public virtual void addAppInstance(string wpid, string appid, GC gc)
{
    // The list starts with 50 slots and doubles when full.
    if (AppTab == null)
    {AppTab = new CATAppInstanceProfile[50]; nbApp=0;}
    if (nbApp==AppTab.Length) global::System.Array.Resize(ref AppTab, nbApp*2);
    // The instance id joins the workplace, page and app ids, then replaces underscores with '0':
    // W_1, P and A_2 give W01PA02.
    string s = (wpid ?? "null")+(Id ?? "null")+(appid ?? "null");
    AppTab[nbApp] = new CATAppInstanceProfile();
    AppTab[nbApp].RefAppId = appid;
    AppTab[nbApp].Layout = gc;
    AppTab[nbApp].Id=(s.Replace('_','0'));
    nbApp = nbApp + 1;
}

//******** AppInstance

public virtual CATAppInstanceProfile[] getAppInstanceList(int stack_mode, CATWorkplaceServices swp)
{
    if (AppTab==null) return null;

    CATAppInstanceProfile[] tabApp=null;
    // Copies all nbApp entries, entry 0 included, into a new array; the profile objects are
    // shared, not copied.
    if (stack_mode == ALL_APPS) // all
    {
        if(nbApp>1)
        {
        CATAppInstanceProfile[] tmpApp = new CATAppInstanceProfile[nbApp-1];
        for(int i = 1;i<nbApp;i++)
            tmpApp[i-1]=AppTab[i];
        GC[] glayout = new GC[nbApp-1];

        for ( int i = 0;i<nbApp-1;i++)
           glayout[i]=tmpApp[i].Layout;

        CATSize s=new CATSize(1000,800);
        java.util.Hashtable hashTitre = new java.util.Hashtable();
        java.util.Hashtable hashEditor = new java.util.Hashtable();
        CATGrid g=CATGridLayout.buildGrid(s,tmpApp,glayout,hashTitre,hashEditor,swp,0,0,null);
        }
        tabApp = new CATAppInstanceProfile[nbApp];
        for (int i=0;i<nbApp;i++)
          tabApp[i]=AppTab[i];
    }
    else if ( ( stack_mode == WITHOUT_GENERATIVE_APP ) && (nbApp >1) )// without start apps
    {
        // This mode is reached only with more than one instance; with a single instance it returns
        // null.
        tabApp = new CATAppInstanceProfile[nbApp-1];
        for(int i = 1;i<nbApp;i++)
            tabApp[i-1]=AppTab[i];
    }
    else if (stack_mode == ONLY_GENERATIVE_APP) // only start
    {
      // Overwrites the stored layout of entry 0 with a one-cell placement, so later calls in other
      // modes see the change too.
      AppTab[0].Layout=new GC(0,0,1,1,0,0);
      tabApp=new CATAppInstanceProfile[1];
      tabApp[0]=AppTab[0];
    }

return tabApp;
}//----------------------- end getAppInstanceList

/// <summary>
/// Returns the app ids in insertion order, keeping duplicates, or null when nothing was added.
/// </summary>
public virtual string[] getAppList()
{
    if (AppTab == null)return null;

    string[] _liste;
    _liste = new string[nbApp];
    for (int i=0;i<nbApp;i++)
      _liste[i]=AppTab[i].RefAppId;

  return _liste;
}//--------------------- end getAppList

//********** Dump

public virtual void Dump(StringBuffer str)
{
    if (str == null) return;
    str.append("-- Page -----------------------------------").append("\n");
    str.append("\t\tName:"+(Name ?? "null")).append("\n");
    str.append("\t\tId:"+(Id ?? "null")).append("\n");
    str.append("\t\tType:"+(Type ?? "null")).append("\n");
    str.append("Application index list").append("\n");
    for (int i=0;i<nbApp;i++)
       AppTab[i].Dump(str);
    str.append("-------------------------------------------").append("\n");

}//-------------------------- end Dump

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
