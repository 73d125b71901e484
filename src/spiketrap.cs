using UnityEngine;

/// <summary>
/// Spike cycle driven by one countdown: a timer of 0 or more keeps spikes down, below 0 they are up
/// and harmful until -timeUp.
/// </summary>
public class spiketrap : MonoBehaviour {

public GameObject spikes;
public GameObject spikeTrigger;
public bool status=false;

int dataRef=0;

public float timeDown=2f;
public float timeUp=2f;
public float timeToTrigger=2f;

void Start () {
	int.TryParse(gameObject.name,out dataRef);
	if(dataRef>0){
		timeToTrigger=gameData.lObjs[dataRef].a;}
}

void Update () {
	if(dataRef>0){
		status=gameData.lObjs[dataRef].f;
		timeDown=gameData.lObjs[dataRef].b;
		timeUp=gameData.lObjs[dataRef].c;
	}
	timeToTrigger-=Time.deltaTime;
	if(status){
		// With the flag set, the timer is pinned at -timeUp so the spikes stay up; otherwise it
		// restarts at timeDown.
		if(timeToTrigger<-timeUp){timeToTrigger=-timeUp;}
	}else{
		if(timeToTrigger<-timeUp){timeToTrigger=timeDown;}
	}
	if(timeToTrigger<0){
		// Rise at 2 units/s over the first 0.225s; the second formula lowers them during the last
		// 0.45s before -timeUp, unless the flag pins them up.
		spikes.transform.localPosition=new Vector3(0,Mathf.Clamp(-0.45f-timeToTrigger*2,-0.45f,0),0);
		if(!status && timeToTrigger < -timeUp +0.45f){
			spikes.transform.localPosition=new Vector3(0,Mathf.Clamp(-0.45f+(timeToTrigger+timeUp),-0.45f,0),0);
		}
		spikeTrigger.SetActive(true);
	}else{
		spikes.transform.localPosition=new Vector3(0,-0.45f,0);
		spikeTrigger.SetActive(false);
	}
}
}
