using System.Globalization;
using UnityEngine;

/// <summary>
/// Level state shared by the scene's objects: an object named by a number reads its entry in
/// lObjs (99 is the princess). Load fills the entries from Resources/level.xml.
/// </summary>
public class gameData {

public struct lObj {
	public float angle;
	public float y;
	public float a;
	public float b;
	public float c;
	public bool f;
	public int i;
}

// The flower goal shown is currentlevel+1.
public static int currentlevel=0;
public static lObj[] lObjs;

public static void Load(){
	lObjs=new lObj[100];
	TinyXmlReader reader=new TinyXmlReader((Resources.Load("level") as TextAsset).text);
	int id=0;
	while(reader.Read("level")){
		if(!reader.isOpeningTag){
			continue;}
		float v;
		float.TryParse(reader.content,NumberStyles.Float,CultureInfo.InvariantCulture,out v);
		if(reader.tagName=="id"){id=(int)v;}
		if(reader.tagName=="angle"){lObjs[id].angle=v;}
		if(reader.tagName=="y"){lObjs[id].y=v;}
		if(reader.tagName=="a"){lObjs[id].a=v;}
		if(reader.tagName=="b"){lObjs[id].b=v;}
		if(reader.tagName=="c"){lObjs[id].c=v;}
		if(reader.tagName=="f"){lObjs[id].f=reader.content=="true";}
		if(reader.tagName=="i"){lObjs[id].i=(int)v;}
	}
}

}
