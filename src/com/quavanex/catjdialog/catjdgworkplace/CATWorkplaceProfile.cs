/*
 * Describes a workplace: its id, name, editor, help text, theme and skin references, and its
 * pages. Pages are created with createNewPage, and instances are then added by page id through
 * addAppInstance. addAppInstance forwards the workplace id, so each instance id includes it.
 * getAppList merges the app ids of all pages without duplicates.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.vjsharp.lang;
using java.io;
using java.lang;


public class CATWorkplaceProfile
{
public  bool ShowFlg;
  private  string wpId;
  private  string Name;
  private  string Editor;
  private  string LongHelpInfo;

  private  CATPageProfile[] pgTab;
  private  int nbPages;

private  string BizAppID;
private  string WarId;

public string themeRef;
/// <summary>
/// themePath and skinPath are static, so all instances share them.
/// </summary>
static public string themePath = "ENOVIA_theme";
public string skinRef;
static public string skinPath = "ENOVIA_skin";
//******** Workplace

public CATWorkplaceProfile():base(){
  ShowFlg=true;
  wpId = null;
  Name = null;
  Editor = null;
  LongHelpInfo = "No help information";
  pgTab = null;
  nbPages = 0;
  BizAppID = null;
  WarId = null;
  themeRef = "ENOVIA";
  skinRef = "ENOVIA";

}

//******** Workplace Name

public virtual void setName(string n){
  Name = n;
}

/**
 * @return the labelP : preferred naming convention
 */
public virtual string getName(int pref){
  // Any pref other than 0 adds the prefix, and a null name becomes the text null.
  if(pref==0)
                  return Name;
  else
                    return "ENOVIA "+(Name ?? "null");
}
/**
 * @return the labelP : preferred naming convention
 */
public virtual string getId(int pref){
  // Same rule as getName, with an underscore after the prefix.
  if(pref==0)
    return wpId;
  else
    return "ENOVIA_"+(wpId ?? "null");
  }

//******** Workplace Id

public virtual void setId(string n){
  wpId = n;
}

public virtual void setEditor(string n){
  Editor = n;
}

public virtual string getEditor(){
  return Editor;
}

public virtual void setLongHelp(string str)
{
  LongHelpInfo=str;
}

public virtual string getLongHelp()
{
  return LongHelpInfo;
}

/// <summary>
/// Returns themeRef whatever lang is.
/// </summary>
public virtual string getThemeRef(string lang)
{
    return themeRef;
}

public virtual string getSkinRef(string lang)
{
    return skinRef;
}

public virtual string getThemePath()
{
    return themePath;
}

public virtual string getSkinPath()
{
    return skinPath;
}
//******** Page Number

public virtual void createNewPage(string name, string nlsname)
{
    // The page array gets 100 slots when the first page is created; name becomes the page id and
    // nlsname its display name.
    if (nbPages==0)
    {pgTab= new CATPageProfile[100];}
    pgTab[nbPages]=new CATPageProfile();
    pgTab[nbPages].setId(name);
    pgTab[nbPages].setName(nlsname);
    nbPages=nbPages+1;
}

//******** Application List

public virtual string[] getAppList()
{
    // Gathers every page's app ids into a buffer that starts at 50 slots and doubles when full.
    string[] appTab= new string[50];
    int n=0;
    for (int p=0;p<nbPages;p++)
    {
      string[] liste = pgTab[p].getAppList();
      if (liste != null)
      {
          for (int l=0;l<liste.Length;l++)
          {
              if (n==appTab.Length) global::System.Array.Resize(ref appTab, n*2);
              appTab[n]=liste[l];
              n=n+1;
          }
      }
    }
if (n==0) return null;
// Remove Double then
    int realn =0;
    // Keeps the first occurrence of each id and compacts the buffer in place: A B on one page and
    // B C on another give A B C.
    for (int k=0;k<n;k++)
    {
     int flg=0;
     for (int i=0;i<realn;i++)
        if ( StringImpl.compareTo(appTab[i],appTab[k])==0)
        {
            flg=1;break;
        }
     if (flg==0)
     {
        appTab[realn]=appTab[k];
        realn=realn+1;
     }
    }

    string[] tab = new string[realn] ;
    for (int i=0;i<realn;i++)
     tab[i]=appTab[i];

    return tab;
}//------------------- end getAppList()

//******** AppInstance Number

public virtual void addAppInstance(string pgid, string appid, GC gc)
{
    // Only the first page whose id matches receives the instance; with no match, the call does
    // nothing.
    for (int p=0;p<nbPages;p++)
    if (StringImpl.compareTo(pgTab[p].getId(),pgid)==0)
    {
       pgTab[p].addAppInstance(wpId,appid,gc);
       return;
    }
}

/**
 * Get the number of pages that the workplace has.
 * @return the number of pages.
 */
public virtual int getNbPages()
{
  return nbPages;
}

//******** Get List of Page

public virtual CATPageProfile[] getPages()
{
  if (nbPages == 0) return null;
  // Returns a new array holding the same page objects, or null when there are no pages.
  CATPageProfile[] tabPage = new CATPageProfile[nbPages];
  for (int i=0;i<nbPages;i++)
    tabPage[i]=pgTab[i];
  return tabPage;
}

//******** Get Page

public virtual CATPageProfile getPage(string pgId)
{
  for (int i=0;i<nbPages;i++)
    if (StringImpl.compareTo(pgTab[i].getId(),pgId)==0)
      return pgTab[i];
  return null;
}

//******** Dump

public virtual void Dump(StringBuffer str)
{
  if (str == null) return;

  str.append("Workplace id: "+(wpId ?? "null")).append("\n");
  for (int i=0;i<nbPages;i++)
    pgTab[i].Dump(str);

}//-------------------------- end Dump


private void POUT(string str)
{
   java.lang.System.@out.println(str) ;
} //---------------------------------- end POUT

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
