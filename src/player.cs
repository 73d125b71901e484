/*
 * Moves a character around a ring of radius 8.8 centred on the vertical axis. Update plays a timed
 * intro, then waits out any lockout timer, then turns keyboard axes and TapSwipe gestures into
 * speed, jump and toggle actions and picks animations from downward raycasts. FixedUpdate applies
 * the jump and step flags, turns speed into velocity along the ring and moves the camera. Trigger
 * contacts with the princess and with ouch, get and operate objects change health, the collect
 * count, the lockout timer and the gameData.lObjs index that down input toggles. Reset restores
 * the start state and replays the intro.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour {

public TapSwipe swipes;
public GameObject animObj;
public AudioSource footsteps;
public Text flowers;
public GameObject health1;
public GameObject health2;
public GameObject health3;
public menu menuObj;
public AudioClip jumpAudio;
public AudioClip ouchAudio;
public AudioClip getAudio;
public bool reset;
public GameObject thinkBubble;

/// <summary>
/// Signed walking speed: ±2 walking, 0 stopped, ±4 knockback. It persists with no input, so walking
/// continues until down is pressed.
/// </summary>
int speed;
bool jump;
bool step;
/// <summary>
/// Index into gameData.lObjs parsed from the touched operate trigger's name; 0 means none.
/// </summary>
int operate;
/// <summary>
/// Counts down from 1 after a toggle and drives the Operate clip, the turn in FixedUpdate and the
/// toggle debounce.
/// </summary>
float operating;
/// <summary>
/// Seconds of lost control; when it runs out, speed is restored and a pending end trigger ends the
/// game.
/// </summary>
float outcontrol;
float restorespeed;
int health=3;
string trigger;

public int collect;
string animName;
float animWalkState;

int introStep=0;
float introTime;

float angle;
CameraCtrl camCtrl;
public float camRadius = 20;

void Start () {
	camCtrl=Camera.main.GetComponent<CameraCtrl>();
	camCtrl.SetP(new Vector3(0,3,0),0,3);
}

void Update () {
	// Steps 1 to 3 run timed actions; steps 4 and 5 do nothing, so control starts two frames after
	// step 3's second expires.
	if(introStep<5){
		introTime-=Time.deltaTime;
		if(introTime<0){
			introStep++;
			if(introStep==1){	// wave
				introTime=1;
				animObj.animation["Wave"].time=0;
				animObj.animation["Wave"].speed=1;
				animObj.animation.Play ("Wave");
				camCtrl.SetA(0,2,4,13,2);
			}
			if(introStep==2){	// think bubble
				thinkBubble.SetActive(true);
				introTime=3;
			}
			if(introStep==3){	// princess think
				thinkBubble.SetActive(false);
				float a=360-gameData.lObjs[99].angle;
				camCtrl.SetA(a,gameData.lObjs[99].y+2,5,13,2);
				GameObject.Find("princess").GetComponent<princess>().Think();
				introTime=1;
			}
		}
	}else if(outcontrol>0){
		outcontrol-=Time.deltaTime;
		if(outcontrol<=0){
			// Truncates to int, so after knockback (restorespeed ±0.01) the character comes back
			// stopped.
			speed=(int)restorespeed;
			if(trigger=="end"){
				menuObj.endGame=true;}
		}
 	}else{

		float vertical=0;
		float horizontal=0;

		vertical+=Input.GetAxis("Vertical");
		horizontal+=Input.GetAxis("Horizontal");

		bool upInput=false;
		bool downInput=false;
		if(vertical>0){upInput=true;}
		if(vertical<0){downInput=true;}

		// Swipes override the axes: a mostly horizontal swipe sets direction ±1, a mostly vertical
		// one sets up or down, and any tap counts as up.
		foreach (TapSwipe.Gesture gesture in swipes.gestures) {
			if (gesture.type==TapSwipe.GestureType.Swipe) {
				if(Mathf.Abs(gesture.direction.x)>Mathf.Abs(gesture.direction.y)){
						if(gesture.direction.x>0){horizontal=1;}
						if(gesture.direction.x<0){horizontal=-1;}
				}else{
						if(gesture.direction.y>0){upInput=true;}
						if(gesture.direction.y<0){downInput=true;}
				}
			}
			if (gesture.type==TapSwipe.GestureType.Tap) {
				upInput=true;
			}
		}
		// Direction changes only outside a jump; restorespeed keeps it so facing survives a later
		// stop.
		if(animName!="Jump"){
			if (horizontal>0 ) {
				speed=2;}
			if (horizontal<0) {
				speed=-2;}
			if (horizontal!=0) {
				restorespeed=speed;}
		}
		if(upInput && animName!="Jump"){
			animObj.animation["Jump"].time=0;
			animObj.animation["Jump"].speed=1f;
			animObj.animation.Play ("Jump");
			animName="Jump";
			jump=true;
			audio.clip=jumpAudio;
            audio.Play();
            footsteps.Stop ();
		}
		if(downInput && animName!="Jump"){
			speed=0;
			footsteps.Stop();
			// Operating is reset to 1 and must fall below 0.1, so toggles come at most once per
			// roughly 0.9 seconds.
			if(operate>0 && operating<0.1f){
				operating=1;
				if(gameData.lObjs[operate].f){
					gameData.lObjs[operate].f=false;
				}else{
					gameData.lObjs[operate].f=true;
				}
			}
		}

		// Ground distance is the nearer hit of two rays 0.2 to either side, cast 2 down from 0.1
		// above the pivot; 2 means no hit.
		float groundDistance=2;
		RaycastHit hit=new RaycastHit();
		if(Physics.Raycast(transform.position
		                   +transform.right*-0.2f
		                   +new Vector3(0,0.1f,0),
		                   transform.up*-1,out hit,2f)){
			groundDistance=hit.distance;
		}
		if(Physics.Raycast(transform.position
		                   +transform.right*+0.2f
		                   +new Vector3(0,0.1f,0),
		                   transform.up*-1,out hit,2f)){
			if(hit.distance<groundDistance){
				groundDistance=hit.distance;}
		}

		// Hit distance d gives a surface 1.7-d above the pivot, so d in 1.1..1.65 means a ledge
		// 0.05 to 0.6 high, which sets step.
		float stepDistance=0;
		hit=new RaycastHit();
		if(Physics.Raycast(transform.position
		                   +transform.right*-1f
		                   +new Vector3(0,1.7f,0),
		                   transform.up*-1,out hit,1.65f)){
			stepDistance=hit.distance;
		}

		// Grounded: Idle or Walk only start once the body is no longer rising.
		if (groundDistance<0.5f && jump==false) {
			if(groundDistance<0.2f && speed==0){
				if(operating>0){
					if(animName!="Operate"){
						animName="Operate";
						animObj.animation["Operate"].time=0;
						animObj.animation["Operate"].speed=1f;
						animObj.animation.CrossFade("Operate",0.2f);
						footsteps.Stop();
					}
				}else{
					if(animName!="Idle"){
						if(rigidbody.velocity.y<=0){
							animObj.animation.CrossFade("Idle",0.5f);
							animName="Idle";
							footsteps.Stop();
						}
					}
				}
			}else{
				if(groundDistance<0.2f && animName!="Walk"){
					if(rigidbody.velocity.y<=0){
						animObj.animation.CrossFade("Walk",0.5f);
						animName="Walk";
						footsteps.Play();
					}
				}
			}
			if(groundDistance<0.4f && stepDistance>1.1f && jump==false){
				step=true;
			}
		}else{
			// More than 0.6 of clearance without a jump means walking off an edge; between 0.5 and
			// 0.6 nothing changes.
			if (groundDistance>0.6 && animName!="Jump") {
				animName="Jump";
				animObj.animation["Jump"].time=0;
				animObj.animation["Jump"].speed=1f;
				animObj.animation.CrossFade("Jump",0.2f);
				footsteps.Stop();
			}else if(animName=="Jump") {
				if(rigidbody.velocity.y>=0 || jump==true){
					animObj.animation["Jump"].speed=1f;
				}else{
					// While falling, the clip is sped up so that it reaches its last 0.4 s on
					// landing. For example, 0.5 s of clip left and ground 1 away at 5 units/s
					// gives 0.2 s to land, so the speed is 2.5, clamped to 0..3.
					float clipLeft=animObj.animation["Jump"].length-0.4f - animObj.animation["Jump"].time;
					float timeToGround=groundDistance/(Mathf.Abs(rigidbody.velocity.y));
					animObj.animation["Jump"].speed=Mathf.Clamp(clipLeft/timeToGround,0,3);
				}
			}
		}
		if(groundDistance<0.8f && animName=="Walk"){
			animObj.animation["Walk"].speed=Mathf.Abs(speed);
			// Fits the footstep clip to one walk cycle: a 0.5 s clip against a 1 s walk at speed 2
			// gives a 0.5 s cycle and pitch 1.
			footsteps.pitch=footsteps.clip.length / (animObj.animation["Walk"].length / animObj.animation["Walk"].speed);
		}
	}
}

void FixedUpdate () {

	float velY=rigidbody.velocity.y;

	Vector3 plusvel=Vector3.zero;

	// Angle around the ring; adding 180 for negative z extends atan past ±90, matching the
	// position formula below.
	angle=0;
	if(transform.position.z<0){
		angle=180-(Mathf.Atan(transform.position.x/transform.position.z)*Mathf.Rad2Deg);
	}else{
		angle=-Mathf.Atan(transform.position.x/transform.position.z)*Mathf.Rad2Deg;
	}
	float extraAngle=0f;
	if(operating>0){
		// Turns facing by up to 90 degrees, peaking at operating 0.5, then back.
		extraAngle=Mathf.Sin(operating*Mathf.PI)*90;
		operating-=Time.deltaTime;
	}
	if(restorespeed>=0){
		transform.rotation=Quaternion.Euler(0,-angle-extraAngle,0);}
	if(restorespeed<0){
		transform.rotation=Quaternion.Euler(0,180-angle+extraAngle,0);}

	// A step lift only applies when not already rising fast; a jump in the same frame overrides
	// it.
	if(step && velY<1){ // +velocity from steps
		velY=1.2f;
		step=false;
	}

	if(jump){
		velY=6.2f;
		jump=false;
	}

	float cosAngle=Mathf.Cos(angle*Mathf.Deg2Rad);
	float sinAngle=Mathf.Sin(angle*Mathf.Deg2Rad);
	// Snaps back onto radius 8.8 every step, so physics drift off the ring cannot build up.
	transform.position=new Vector3(sinAngle*-8.8f,transform.position.y,cosAngle*8.8f);
	if(speed!=0){
		// Aims 5*speed degrees along the ring. The two multiplications by speed cancel in sign, so
		// the velocity points at the target with magnitude 1.5*|speed|, for example 3 at speed 2.
		float aheadAngle=angle+(5*speed);
		cosAngle=Mathf.Cos(aheadAngle*Mathf.Deg2Rad);
		sinAngle=Mathf.Sin(aheadAngle*Mathf.Deg2Rad);
		Vector3 target=new Vector3(sinAngle*-8.8f,transform.position.y,cosAngle*8.8f);
		plusvel=new Vector3((target.x-transform.position.x)*speed,0,(target.z-transform.position.z)*speed).normalized*speed*1.5f;
	}

	rigidbody.velocity=plusvel+new Vector3(0,velY,0);
	rigidbody.angularVelocity=Vector3.zero;

	camCtrl.SetP(transform.position+new Vector3(0,2,0),angle,transform.position.y+2.5f);
}

public void Reset(){
	reset=false;
	transform.position=new Vector3(0,0,8.8f);
	speed=0;
	jump=false;
	outcontrol=0;
	operate=0;
	operating=0;
	trigger=null;
	collect=0;
	health=3;
	angle=0;
	animName=null;
	animWalkState=0;
	DoGUI();
	introStep=0;
	introTime=0.5f;
}

void OnTriggerEnter (Collider other) {
	if(introStep>1){
		if(other.gameObject.name=="princess"){
			Debug.Log("TRIGGER-PRINCESS: "+transform.position);

			other.gameObject.transform.LookAt(transform.position);
			speed=0;
			animObj.animation.Play("Kneel");
			footsteps.Stop();
			float a=360-gameData.lObjs[99].angle;
			camCtrl.SetA(a-3,gameData.lObjs[99].y+2,2,13,1);
			restorespeed=0;
			// Success needs collect above currentlevel, which is currentlevel+1 items and matches
			// the counter. It locks control for 10 s, a failure for 4.5 s, and trigger end then
			// ends the game.
			if(collect>gameData.currentlevel){
				outcontrol=10;
				menuObj.gameTrigger="MusicEnd";
			}else{
				outcontrol=4.5f;
				menuObj.gameTrigger="MusicFail";
			}
			trigger="end";
		}
		if(other.gameObject.tag=="ouch"){
			// Damage applies only while in control. Knockback is 4 opposite to facing for 0.7 s,
			// and Mathf.Sign(0) is 1, so a facing of 0 knocks to -4. Hits during lockout only
			// refresh the display.
			if(outcontrol<=0){
				speed=(int)Mathf.Sign(restorespeed)*-4;
				restorespeed=(int)Mathf.Sign(restorespeed)*0.01f;
				animName="Shock";
				animObj.animation["Shock"].time=0;
				animObj.animation["Shock"].speed=1f;
				animObj.animation.CrossFade("Shock",0.1f);
				audio.clip=ouchAudio;
				audio.Play();
				outcontrol=0.7f;
				health--;
			}
			DoGUI();
			if(health==0){
				trigger="end";
			}
			Debug.Log("SHOCK Object");
		}
		if(other.gameObject.tag=="get"){
			Destroy (other.gameObject);
			audio.clip=getAudio;
			audio.Play();
			collect++;
			DoGUI();
			Debug.Log("GET Object");
		}
		if(other.gameObject.tag=="operate"){
			int.TryParse(other.gameObject.name,out operate);
		}
	}
}

void DoGUI(){
	// Nothing updates when health1 is unassigned. The icons shown equal health, and the counter
	// reads collect/(currentlevel+1), for example 2/3.
	if(health1){
		if(health>0){
			health1.SetActive(true);
		}else{
			health1.SetActive(false);
		}
		if(health>1){
			health2.SetActive(true);
		}else{
			health2.SetActive(false);
		}
		if(health>2){
			health3.SetActive(true);
		}else{
			health3.SetActive(false);
		}
		flowers.text=collect.ToString("0")+"/"+(gameData.currentlevel+1).ToString("0");
	}
}

void OnTriggerExit (Collider other) {
	if(other.gameObject.tag=="operate"){
		operate=0;
	}
}

}
