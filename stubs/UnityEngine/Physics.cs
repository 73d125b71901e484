// Stand-in for Unity's physics, not Unity itself: colliders are axis-aligned boxes (rotation and
// scale ignored), rigidbodies fall, move by their velocity and are pushed out of solid boxes, and
// trigger boxes send OnTriggerEnter and OnTriggerExit.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Collider : Component {
	public Vector3 center;
	public Vector3 size=new Vector3(1,1,1);
	public bool isTrigger;
	internal Vector3 min{get{return transform.position+center-size/2;}}
	internal Vector3 max{get{return transform.position+center+size/2;}}
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public Vector3 angularVelocity;
	internal HashSet<Collider> inside=new HashSet<Collider>();
}

public struct RaycastHit {
	public float distance;
}

public static class Physics {
	// The nearest solid box that the ray meets within maxDistance; a box holding the start is not hit.
	public static bool Raycast(Vector3 origin,Vector3 direction,out RaycastHit hitInfo,float maxDistance){
		hitInfo=new RaycastHit();
		direction=direction.normalized;
		bool found=false;
		foreach(Collider c in Engine.Active<Collider>()){
			if(c.isTrigger){continue;}
			Vector3 lo=c.min;
			Vector3 hi=c.max;
			float near=0;
			float far=maxDistance;
			bool holds=true;
			for(int i=0;i<3;i++){
				holds&=origin[i]>lo[i] && origin[i]<hi[i];
				if(Math.Abs(direction[i])<1e-6f){
					if(origin[i]<lo[i] || origin[i]>hi[i]){far=-1;}
				}else{
					float t1=(lo[i]-origin[i])/direction[i];
					float t2=(hi[i]-origin[i])/direction[i];
					near=Math.Max(near,Math.Min(t1,t2));
					far=Math.Min(far,Math.Max(t1,t2));
				}
			}
			if(!holds && near<=far && (!found || near<hitInfo.distance)){
				hitInfo.distance=near;
				found=true;
			}
		}
		return found;
	}

	internal static void Step(float dt){
		foreach(Rigidbody body in Engine.Active<Rigidbody>()){
			body.velocity.y-=9.81f*dt;
			body.transform.position+=body.velocity*dt;
			Collider box=body.GetComponent<Collider>();
			if(box==null){continue;}
			HashSet<Collider> inside=new HashSet<Collider>();
			foreach(Collider c in Engine.Active<Collider>()){
				if(c.gameObject==body.gameObject){continue;}
				Vector3 lo=box.min;
				Vector3 hi=box.max;
				Vector3 clo=c.min;
				Vector3 chi=c.max;
				int axis=0;
				Vector3 overlap=Vector3.zero;
				for(int i=0;i<3;i++){
					overlap[i]=Math.Min(hi[i],chi[i])-Math.Max(lo[i],clo[i]);
					if(overlap[i]<overlap[axis]){axis=i;}
				}
				if(overlap[axis]<=0){continue;}
				if(c.isTrigger){
					inside.Add(c);
					continue;
				}
				// Out along the axis of least overlap, losing the velocity along it.
				Vector3 push=Vector3.zero;
				push[axis]=lo[axis]+hi[axis]<clo[axis]+chi[axis]?-overlap[axis]:overlap[axis];
				body.transform.position+=push;
				body.velocity[axis]=0;
			}
			foreach(Collider c in inside){
				if(!body.inside.Contains(c)){Send("OnTriggerEnter",box,c);}
			}
			foreach(Collider c in body.inside){
				if(!inside.Contains(c)){Send("OnTriggerExit",box,c);}
			}
			body.inside=inside;
		}
	}

	static void Send(string message,Collider a,Collider b){
		foreach(MonoBehaviour m in a.gameObject.components.FindAll(c=>c is MonoBehaviour)){Engine.Call(m,message,b);}
		foreach(MonoBehaviour m in b.gameObject.components.FindAll(c=>c is MonoBehaviour)){Engine.Call(m,message,a);}
	}
}

}
