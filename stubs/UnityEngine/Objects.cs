// Stand-in for the Unity engine, not Unity itself: the objects and components that the game's
// scripts use, kept plain. Audio and animation only record what was asked of them, so a host can
// show it; prefabs and art are blank.
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// GameObjects register with Engine when made and hold the components that Engine's frame loop and
/// lookups search.
/// </summary>
public class Object {
	public string name;
	internal bool destroyed;

	// False for null and for destroyed objects, as in Unity.
	public static implicit operator bool(Object o){
		return (object)o!=null && !o.destroyed;
	}

	// The object leaves the scene at the end of the frame.
	public static void Destroy(Object o){
		Engine.doomed.Add(o);
	}

	public static Object Instantiate(Object original,Vector3 position,Quaternion rotation){
		// Unlike Unity, which copies the original and its components, this gives a blank object
		// with only the name, position and rotation.
		GameObject copy=new GameObject(original.name+"(Clone)");
		copy.transform.position=position;
		copy.transform.rotation=rotation;
		return copy;
	}
}

public class GameObject : Object {
	public string tag="Untagged";
	public Transform transform=new Transform();
	internal List<Component> components=new List<Component>();
	bool active=true;

	public GameObject(string name) : this(name,true){}

	internal GameObject(string name,bool inScene){
		this.name=name;
		transform.gameObject=this;
		if(inScene){Engine.objects.Add(this);}
	}

	public bool activeSelf{get{return active;}}
	public bool activeInHierarchy{get{return active && (transform.parent==null || transform.parent.gameObject.activeInHierarchy);}}
	public void SetActive(bool value){active=value;}
	public Animation animation{get{return GetComponent<Animation>();}}

	public T GetComponent<T>() where T : Component {
		return components.Find(c=>c is T) as T;
	}

	public T AddComponent<T>() where T : Component, new() {
		T c=new T();
		c.gameObject=this;
		components.Add(c);
		if(c is MonoBehaviour){Engine.fresh.Add(c as MonoBehaviour);}
		return c;
	}

	public static GameObject Find(string name){
		return Engine.objects.Find(o=>o.name==name && o.activeInHierarchy);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform{get{return gameObject.transform;}}
	public Rigidbody rigidbody{get{return GetComponent<Rigidbody>();}}
	public AudioSource audio{get{return GetComponent<AudioSource>();}}
	public T GetComponent<T>() where T : Component {return gameObject.GetComponent<T>();}
}

public class Behaviour : Component {}

public class MonoBehaviour : Behaviour {}

// Position and rotation are kept local to the parent; scale does not carry to children.
public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation=Quaternion.identity;
	public Vector3 localScale=new Vector3(1,1,1);
	Transform parentTransform;

	public Vector3 position{
		get{return parentTransform==null?localPosition:parentTransform.position+parentTransform.rotation*localPosition;}
		set{localPosition=parentTransform==null?value:Quaternion.Inverse(parentTransform.rotation)*(value-parentTransform.position);}
	}

	public Quaternion rotation{
		get{return parentTransform==null?localRotation:parentTransform.rotation*localRotation;}
		set{localRotation=parentTransform==null?value:Quaternion.Inverse(parentTransform.rotation)*value;}
	}

	// A new parent keeps the world position and rotation, as in Unity.
	public Transform parent{
		get{return parentTransform;}
		set{
			Vector3 p=position;
			Quaternion r=rotation;
			parentTransform=value;
			position=p;
			rotation=r;
		}
	}

	public Vector3 forward{
		get{return rotation*new Vector3(0,0,1);}
		set{rotation=Quaternion.LookRotation(value);}
	}
	public Vector3 right{get{return rotation*new Vector3(1,0,0);}}
	public Vector3 up{get{return rotation*new Vector3(0,1,0);}}

	public void Rotate(Vector3 eulers){localRotation=localRotation*Quaternion.Euler(eulers);}
	public void LookAt(Vector3 target){forward=target-position;}
}

public class Camera : Component {
	public static Camera main{
		get{
			GameObject o=Engine.objects.Find(g=>g.tag=="MainCamera" && g.activeInHierarchy);
			return o==null?null:o.GetComponent<Camera>();
		}
	}
}

public class AudioClip : Object {
	/// <summary>
	/// Every clip lasts one second here, unlike Unity, where length is the clip's real duration.
	/// </summary>
	public float length=1;
}

public class AudioSource : Component {
	public AudioClip clip;
	public float pitch=1;
	public bool isPlaying;
	/// <summary>
	/// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that does
	/// not loop ends.
	/// </summary>
	public void Play(){isPlaying=true;}
	public void Stop(){isPlaying=false;}
}

public class AnimationState {
	public float time;
	public float speed=1;
	public float length=1;
}

public class Animation : Component {
	public Dictionary<string,AnimationState> states=new Dictionary<string,AnimationState>();
	public string lastPlayed;
	public AnimationState this[string name]{get{return states[name];}}
	public void Play(string name){lastPlayed=name;}
	/// <summary>
	/// fadeLength is ignored; Unity blends over it.
	/// </summary>
	public void CrossFade(string name,float fadeLength){lastPlayed=name;}
}

public class Animator : Component {
	public List<string> triggers=new List<string>();
	public void SetTrigger(string name){triggers.Add(name);}
}

public class Sprite : Object {}

public class TextAsset : Object {
	public string text;
}

}
