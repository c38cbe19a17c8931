/*
 * Splits a rectangular block of a CATGrid into a tree of nested components. init looks for
 * full-length row or column boundaries that no application crosses. It then either keeps the
 * block's applications directly or recurses into the strips between the cuts. typeComp records the
 * stacking: 1 prints as Vertical and 0 as Horizontal. After init, callers read the result through
 * getAppInstance, getChildComponent and getAlignType.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;

using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.util;



public class CATComponent
{
	public  CATComponent[] _Comps;
	public  int typeComp;
	public  CATAppInstanceProfile[] _CompApps;

public CATComponent():base(){
  _Comps = null;
  _CompApps = null;
  typeComp = 0;
}

/// <summary>
/// Column bounds nbc1..nbc2 and row bounds nbr1..nbr2 are inclusive. For example, cells A B over C
/// C give one row cut at 0 and no column cut, so init makes two children: the top row, split into A
/// and B side by side, and the bottom row, holding C alone.
/// </summary>
public virtual void init(int nbc1,int nbc2,int nbr1,int nbr2,CATGrid _g)
{
  CATAppInstanceProfile[] _appTab=getListApps(nbc1,nbc2,nbr1,nbr2,_g);
  if (_appTab == null) return;

  int nba = _appTab.Length;

  int[] tabcol=null;
  int nbcol=0;
  int[] tabrow=null;
  int nbrow=0;

  // A boundary between rows ir and ir+1 counts as a cut only if no column has the same RefAppId on
  // both sides, and empty cells never block a cut. Despite its name, tabcol collects these row
  // indices.
  for (int ir=nbr1;ir<nbr2;ir++)
  {
    int ok=1;
    for (int ic=nbc1;ic<nbc2+1;ic++)
    {
      CATAppInstanceProfile ap1=(CATAppInstanceProfile)_g.getComponent(ic,ir);
      CATAppInstanceProfile ap2=(CATAppInstanceProfile)_g.getComponent(ic,ir+1);
      if      ( (ap1 != null) && (ap2 != null) )
	{
	  string a1=ap1.RefAppId;
	  string a2=ap2.RefAppId;
	  if ( StringImpl.compareTo(a1,a2)==0)
	    {ok=0;break;}
	}
    }
    if (ok == 1)
      {
      if (tabcol==null)
	  {
	 tabcol = new int[nbr2+1-nbr1];
	  }
	tabcol[nbcol]=ir;
	nbcol=nbcol + 1;
      }
  }

  // The same test across column boundaries, with tabrow collecting the column indices.
  for (int ic=nbc1;ic<nbc2;ic++)
  {
    int ok=1;
    for (int ir=nbr1;ir<nbr2+1;ir++)
    {
      CATAppInstanceProfile ap1=(CATAppInstanceProfile)_g.getComponent(ic,ir);
      CATAppInstanceProfile ap2=(CATAppInstanceProfile)_g.getComponent(ic+1,ir);
      if      ( (ap1 != null) && (ap2 != null) )
	{
	  string a1=ap1.RefAppId;
	  string a2=ap2.RefAppId;
	  if ( StringImpl.compareTo(a1,a2)==0)
	    {ok=0;break;}
	}
    }
    if (ok == 1)
      {
      if (tabrow==null)
      {
	tabrow = new int[nbc2+1-nbc1];
	}
	tabrow[nbrow]=ic;
	nbrow=nbrow + 1;
      }
  }


  // One app and no cuts makes a single leaf. With several apps but no cut, no branch matches and
  // both arrays stay null.
  if        ( ( nbrow==0) && (nbcol==0) && (nba==1) )
  {
     _CompApps = new CATAppInstanceProfile[1];
     _CompApps[0]=(CATAppInstanceProfile)_g.getComponent(nbc1,nbr1);
     typeComp=1;
  }
  else if   ( ( nbrow==0) && (nbcol!=0) && (nba==nbcol+1) )
  {
    // Each horizontal strip holds exactly one app, so the apps are stored directly, in the order
    // getListApps returns them.
    _CompApps=_appTab; typeComp=1;
  }
  else if  ( ( nbrow!=0) && (nbcol==0) && (nba==nbrow+1) )
  {
    _CompApps=_appTab; typeComp=0;
  }
  else if ( (nbrow!=0) && (nbcol==0) )
  {
    // With only column cuts and more apps than strips, init recurses into each column range, and
    // the last child takes the columns after the last cut.
    _Comps = new CATComponent[nbrow+1];
    for (int i=0;i<nbrow;i++)
    {
      _Comps[i]=new CATComponent();
      if (i==0)
        _Comps[i].init(nbc1,tabrow[i],nbr1,nbr2,_g);
      else
        _Comps[i].init(tabrow[i-1]+1,tabrow[i],nbr1,nbr2,_g);
    }
       _Comps[nbrow]=new CATComponent();
       _Comps[nbrow].init(tabrow[nbrow-1]+1,nbc2,nbr1,nbr2,_g);
    typeComp=0;
  }
  else if (nbcol!=0)
  {
    // This branch is reached whenever row cuts exist, even alongside column cuts, so row cuts take
    // precedence. Each child spans all the columns.
    _Comps = new CATComponent[nbcol+1];
    for (int j=0;j<nbcol;j++)
    {
      _Comps[j]=new CATComponent();
      if (j==0)
        _Comps[j].init(nbc1,nbc2,nbr1,tabcol[0],_g);
      else
        _Comps[j].init(nbc1,nbc2,tabcol[j-1]+1,tabcol[j],_g);
    }
       _Comps[nbcol]=new CATComponent();
       _Comps[nbcol].init(nbc1,nbc2,tabcol[nbcol-1]+1,nbr2,_g);
    typeComp=1;
  }

} // -------------- end init

/// <summary>
/// Collects distinct applications in the inclusive rectangle, keyed by RefAppId, keeping the first
/// cell seen for each id. The array is filled in reverse Hashtable enumeration order, so its order
/// depends on the Hashtable and not on cell positions.
/// </summary>
private CATAppInstanceProfile[] getListApps(int c1,int c2,int r1,int r2, CATGrid _g)
{
    CATAppInstanceProfile[] appTab=null;
    Hashtable tab=new Hashtable();
    for (int c=c1;c<c2+1;c++)
      for (int r=r1;r<r2+1;r++)
      {
        CATAppInstanceProfile a = (CATAppInstanceProfile)_g.getComponent(c,r);
        if ( ( a != null ) && (!(tab.containsKey(a.RefAppId))) )
                tab.put(a.RefAppId,a);
      }

     Enumeration enumeration=tab.elements();
     if (enumeration == null) return null;
     int na=0;
     while (enumeration.hasMoreElements())
         {na=na+1; enumeration.nextElement();}
     appTab = new CATAppInstanceProfile[na];

     enumeration=tab.elements();
     int dim=0;
     while (enumeration.hasMoreElements() )
     {
         appTab[na-dim-1]=(CATAppInstanceProfile)enumeration.nextElement();
         dim=dim+1;
     }
    return appTab;
}//--------------- end getListApps

public virtual CATAppInstanceProfile[] getAppInstance()
{
	return _CompApps;
} //-------------------------------- end getAppInstance

public virtual CATComponent[] getChildComponent()
{
	return _Comps;
}//--------------------------- end getChildComponent

public virtual int getAlignType()
{
	return typeComp;
}//--------------------------- end getAlignType

/// <summary>
/// The label line is printed before the indent is built, so it always carries one leading space.
/// </summary>
public virtual void Dump(int lev)
{
  string com=" ";
  if (typeComp==1)
    POUT(com+"Vertical");
  else
    POUT(com+"Horizontal");

  for (int i=0;i<lev;i++)
    com=com+"  ";

  if (_Comps != null)
  {
    int ln=_Comps.Length;
    POUT(com+"Nb components:"+ln);
    for (int l=0;l<ln;l++)
       _Comps[l].Dump(lev+1);
 }

 if (_CompApps != null)
 {
    int ln=_CompApps.Length;
    for (int l=0;l<ln;l++)
       POUT(com+"--> "+(_CompApps[l].RefAppId ?? "null"));
 }
}//--------------------------------------------- end Dump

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
