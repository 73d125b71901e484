// Stand-in for the Unity engine, not Unity itself: the frame loop, time, input, log and resources.
// The host builds a scene of GameObjects, sets Input and calls Engine.Frame once a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	internal static List<GameObject> objects=new List<GameObject>();
	internal static List<MonoBehaviour> fresh=new List<MonoBehaviour>();
	internal static List<Object> doomed=new List<Object>();

	// Empties the scene and sets time and input back, so that a host can build a new one.
	public static void Clear(){
		objects.Clear();
		fresh.Clear();
		doomed.Clear();
		Time.timeScale=1;
		Time.realtimeSinceStartup=0;
		Input.axes.Clear();
		Input.mouseHeld=false;
	}

	// One frame of 0.02 s: Awake then Start on new behaviours, FixedUpdate, the physics step,
	// Update, then destroyed objects leave the scene. Inactive objects get no calls.
	public static void Frame(){
		Time.deltaTime=0.02f*Time.timeScale;
		Time.realtimeSinceStartup+=0.02f;
		Input.NextFrame();
		List<MonoBehaviour> born=fresh.FindAll(b=>b.gameObject.activeInHierarchy);
		fresh.RemoveAll(born.Contains);
		foreach(MonoBehaviour b in born){Call(b,"Awake");}
		foreach(MonoBehaviour b in born){Call(b,"Start");}
		foreach(MonoBehaviour b in Active<MonoBehaviour>()){Call(b,"FixedUpdate");}
		Physics.Step(Time.deltaTime);
		foreach(MonoBehaviour b in Active<MonoBehaviour>()){Call(b,"Update");}
		foreach(Object o in doomed){
			o.destroyed=true;
			objects.Remove(o as GameObject);
		}
		doomed.Clear();
	}

	// The components of type T on active objects, behaviours only once started.
	internal static List<T> Active<T>() where T : Component {
		List<T> found=new List<T>();
		foreach(GameObject o in objects.FindAll(o=>o.activeInHierarchy)){
			foreach(Component c in o.components){
				if(c is T && !fresh.Contains(c as MonoBehaviour)){found.Add(c as T);}
			}
		}
		return found;
	}

	// Unity's messages are private methods of the scripts, found by name.
	internal static void Call(Component c,string method,params object[] args){
		MethodInfo m=c.GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
		if(m!=null && c.gameObject.activeInHierarchy){m.Invoke(c,args);}
	}
}

public static class Time {
	public static float deltaTime;
	public static float timeScale=1;
	public static float realtimeSinceStartup;
}

// The host sets the axes, the mouse button 0 and its position; Down and Up hold for one frame.
public static class Input {
	public static Dictionary<string,float> axes=new Dictionary<string,float>();
	public static bool mouseHeld;
	public static Vector3 mousePosition;
	static bool wasHeld;
	static bool down;
	static bool up;

	internal static void NextFrame(){
		down=mouseHeld && !wasHeld;
		up=!mouseHeld && wasHeld;
		wasHeld=mouseHeld;
	}

	public static float GetAxis(string axisName){
		float value;
		axes.TryGetValue(axisName,out value);
		return value;
	}

	public static bool GetMouseButtonDown(int button){return button==0 && down;}
	public static bool GetMouseButtonUp(int button){return button==0 && up;}
}

public static class Debug {
	public static void Log(object message){Console.WriteLine(message);}
}

// Loads from the Resources folder beside the program: .xml and .txt files as a TextAsset, any
// other file as a blank GameObject outside the scene, as prefabs are art.
public static class Resources {
	public static Object Load(string path){
		string dir=Path.Combine(AppContext.BaseDirectory,"Resources",Path.GetDirectoryName(path));
		if(!Directory.Exists(dir)){return null;}
		foreach(string file in Directory.GetFiles(dir,Path.GetFileName(path)+".*")){
			string name=Path.GetFileNameWithoutExtension(file);
			string ext=Path.GetExtension(file);
			if(ext==".xml" || ext==".txt"){
				TextAsset asset=new TextAsset();
				asset.name=name;
				asset.text=File.ReadAllText(file);
				return asset;
			}
			return new GameObject(name,false);
		}
		return null;
	}
}

}
