using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a touch (mouse button 0) into a gesture when it is released: a tap when it moved less
/// than tapDistance pixels, else a swipe along the move. gestures holds this frame's only.
/// </summary>
public class TapSwipe : MonoBehaviour {

public enum GestureType { Tap, Swipe }

public class Gesture {
	public GestureType type;
	public Vector3 direction;
}

public List<Gesture> gestures=new List<Gesture>();
public float tapDistance=20;
Vector3 downPosition;

void Update () {
	gestures.Clear();
	if(Input.GetMouseButtonDown(0)){
		downPosition=Input.mousePosition;
	}
	if(Input.GetMouseButtonUp(0)){
		Gesture gesture=new Gesture();
		gesture.direction=Input.mousePosition-downPosition;
		if(gesture.direction.magnitude<tapDistance){
			gesture.type=GestureType.Tap;
		}else{
			gesture.type=GestureType.Swipe;
		}
		gestures.Add(gesture);
	}
}

}
