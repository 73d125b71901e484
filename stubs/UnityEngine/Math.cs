// Stand-in for the Unity engine, not Unity itself: the vector, rotation and math types that the
// game's scripts use, with Unity's conventions (y up, Euler angles applied as z, then x, then y).
using System;
using System.Globalization;

namespace UnityEngine {

public struct Vector3 {
	public float x;
	public float y;
	public float z;

	public Vector3(float x,float y,float z){
		this.x=x;
		this.y=y;
		this.z=z;
	}

	public static Vector3 zero{get{return new Vector3(0,0,0);}}

	/// <summary>
	/// In this stub any index other than 0 or 1 reads and writes z; Unity throws
	/// IndexOutOfRangeException for an index outside 0 to 2.
	/// </summary>
	public float this[int i]{
		get{return i==0?x:i==1?y:z;}
		set{if(i==0){x=value;}else if(i==1){y=value;}else{z=value;}}
	}

	public float magnitude{get{return (float)Math.Sqrt(x*x+y*y+z*z);}}

	public Vector3 normalized{
		get{
			float m=magnitude;
			return m>1e-5f?this/m:zero;
		}
	}

	public static Vector3 operator +(Vector3 a,Vector3 b){return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);}
	public static Vector3 operator -(Vector3 a,Vector3 b){return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);}
	public static Vector3 operator -(Vector3 a){return new Vector3(-a.x,-a.y,-a.z);}
	public static Vector3 operator *(Vector3 a,float f){return new Vector3(a.x*f,a.y*f,a.z*f);}
	public static Vector3 operator *(float f,Vector3 a){return a*f;}
	public static Vector3 operator /(Vector3 a,float f){return new Vector3(a.x/f,a.y/f,a.z/f);}

	public static float Dot(Vector3 a,Vector3 b){return a.x*b.x+a.y*b.y+a.z*b.z;}

	public static Vector3 Cross(Vector3 a,Vector3 b){
		return new Vector3(a.y*b.z-a.z*b.y,a.z*b.x-a.x*b.z,a.x*b.y-a.y*b.x);
	}

	// Turns the direction spherically and lerps the length, t clamped to 0..1.
	public static Vector3 Slerp(Vector3 a,Vector3 b,float t){
		t=Mathf.Clamp(t,0,1);
		float la=a.magnitude;
		float lb=b.magnitude;
		if(la<1e-5f || lb<1e-5f){return a+(b-a)*t;}
		Vector3 da=a/la;
		Vector3 db=b/lb;
		float dot=Mathf.Clamp(Dot(da,db),-1,1);
		float turn=(float)Math.Acos(dot)*t;
		Vector3 across=(db-da*dot).normalized;
		return (da*Mathf.Cos(turn)+across*Mathf.Sin(turn))*Mathf.Lerp(la,lb,t);
	}

	public override string ToString(){
		return string.Format(CultureInfo.InvariantCulture,"({0:F2}, {1:F2}, {2:F2})",x,y,z);
	}
}

public struct Quaternion {
	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x,float y,float z,float w){
		this.x=x;
		this.y=y;
		this.z=z;
		this.w=w;
	}

	public static Quaternion identity{get{return new Quaternion(0,0,0,1);}}

	static Quaternion AngleAxis(float degrees,Vector3 axis){
		float half=degrees*Mathf.Deg2Rad/2;
		axis=axis*Mathf.Sin(half);
		return new Quaternion(axis.x,axis.y,axis.z,Mathf.Cos(half));
	}

	public static Quaternion Euler(float x,float y,float z){
		return AngleAxis(y,new Vector3(0,1,0))*AngleAxis(x,new Vector3(1,0,0))*AngleAxis(z,new Vector3(0,0,1));
	}

	public static Quaternion Euler(Vector3 euler){return Euler(euler.x,euler.y,euler.z);}

	// The rotation that turns forward (0,0,1) to the direction, with no roll.
	internal static Quaternion LookRotation(Vector3 direction){
		Vector3 d=direction.normalized;
		return Euler(-(float)Math.Asin(d.y)*Mathf.Rad2Deg,(float)Math.Atan2(d.x,d.z)*Mathf.Rad2Deg,0);
	}

	public static Quaternion Inverse(Quaternion q){return new Quaternion(-q.x,-q.y,-q.z,q.w);}

	public static Quaternion operator *(Quaternion a,Quaternion b){
		return new Quaternion(
			a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,
			a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
			a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w,
			a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
	}

	public static Vector3 operator *(Quaternion q,Vector3 v){
		Vector3 u=new Vector3(q.x,q.y,q.z);
		Vector3 t=2*Vector3.Cross(u,v);
		return v+q.w*t+Vector3.Cross(u,t);
	}
}

public static class Mathf {
	public const float PI=(float)Math.PI;
	public const float Deg2Rad=PI/180f;
	public const float Rad2Deg=180f/PI;

	public static float Abs(float f){return Math.Abs(f);}
	public static float Sin(float f){return (float)Math.Sin(f);}
	public static float Cos(float f){return (float)Math.Cos(f);}
	public static float Atan(float f){return (float)Math.Atan(f);}
	public static float Sign(float f){return f>=0?1:-1;}
	public static float Clamp(float value,float min,float max){return value<min?min:value>max?max:value;}
	public static float Lerp(float a,float b,float t){return a+(b-a)*Clamp(t,0,1);}
}

}
