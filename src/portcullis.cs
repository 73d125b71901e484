/*
 * Moves the grill's local height toward raiseUp at one unit per second while status is true, and
 * down to 0 otherwise, playing objAudio while it moves. An object named with a positive number
 * copies status, and any positive a, from that gameData.lObjs entry every frame.
 */
using UnityEngine;

public class portcullis : MonoBehaviour {

public AudioSource objAudio;
public GameObject grill;
public bool status=false;

int dataRef=0;

public float raiseUp=2.5f;

void Start () {
	int.TryParse(gameObject.name,out dataRef);
}

void Update () {
	if(dataRef>0){
		status=gameData.lObjs[dataRef].f;
		if(gameData.lObjs[dataRef].a>0){
			raiseUp=gameData.lObjs[dataRef].a;}
	}
	float height=grill.transform.localPosition.y;
	if(status){
		if(height<raiseUp){
			if(!objAudio.isPlaying){
				objAudio.Play();
			}
			height+=Time.deltaTime;
			if(height>raiseUp){
				height=raiseUp;
			}
		}
	}else{
		if(height>0){
			if(!objAudio.isPlaying){
				objAudio.Play();
			}
			height-=Time.deltaTime;
			if(height<0){
				height=0;
			}
		}
	}
	grill.transform.localPosition=new Vector3(0,height,0);
}
}
