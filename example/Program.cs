// The host's part of the game, as Unity's would be: builds the scene in code with the stand-in in
// stubs/UnityEngine, runs its frames of 0.02 s and plays the commands typed on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class scene {

public player hero;
public GameObject model;
public GameObject thinkBubble;
public GameObject[] health=new GameObject[3];
public Text flowers;
public princess princessObj;
public GameObject hearts;
public GameObject exclaim;
public menu menuObj;
public GameObject grill;
public GameObject platform;
public GameObject rope;
public GameObject spikes;

static void Main () {
	scene s=new scene();
	string line;
	while((line=Console.ReadLine())!=null){
		Console.WriteLine(s.Run(line));
	}
}

// Walking right from the start (ring angle 0) meets: the message at 8 degrees, a flower at 18,
// the step at 26, the spike trap at 44, a flower at 60, the switch at 76, the portcullis at 86,
// then the princess where level entry 99 puts her; the crane stands off the path at 200.
public scene () {
	// Clearing first empties the static object list and resets the clock and input, so each new
	// scene starts at t=0 with nothing left from an earlier one.
	Engine.Clear();
	// A box centred at y -0.5 and 1 high has its top at y 0, the ground that everything placed at
	// height 0 stands on.
	Box(new GameObject("floor"),-0.5f,new Vector3(30,1,30),false);

	GameObject cam=new GameObject("Main Camera");
	cam.tag="MainCamera";
	cam.AddComponent<Camera>();
	cam.AddComponent<CameraCtrl>();

	TapSwipe swipes=new GameObject("swipes").AddComponent<TapSwipe>();
	GameObject p=new GameObject("player");
	// z 8.8 is Ring(0,0), so the hero starts on the ring of radius 8.8 at angle 0.
	p.transform.position=new Vector3(0,0,8.8f);
	hero=p.AddComponent<player>();
	p.AddComponent<Rigidbody>();
	// Centred 0.9 up and 1.8 high, the box spans y 0 to 1.8, so it rests on the floor's top.
	Box(p,0.9f,new Vector3(0.6f,1.8f,0.6f),false);
	p.AddComponent<AudioSource>();
	hero.swipes=swipes;
	hero.animObj=model=Child(p,"model");
	Animation animation=model.AddComponent<Animation>();
	foreach(string state in new string[]{"Wave","Jump","Walk","Idle","Operate","Shock","Kneel"}){
		animation.states[state]=new AnimationState();
	}
	hero.footsteps=model.AddComponent<AudioSource>();
	hero.footsteps.clip=new AudioClip();
	hero.jumpAudio=new AudioClip();
	hero.ouchAudio=new AudioClip();
	hero.getAudio=new AudioClip();
	GameObject gui=new GameObject("gui");
	hero.flowers=flowers=Child(gui,"flowers").AddComponent<Text>();
	hero.health1=health[0]=Child(gui,"health1");
	hero.health2=health[1]=Child(gui,"health2");
	hero.health3=health[2]=Child(gui,"health3");
	hero.thinkBubble=thinkBubble=Child(gui,"thinkBubble");
	thinkBubble.SetActive(false);

	GameObject m=new GameObject("menu");
	menuObj=m.AddComponent<menu>();
	m.AddComponent<Animator>();
	menuObj.menuPanel=Child(m,"menuPanel");
	menuObj.menuPanel.SetActive(false);
	menuObj.playerObj=hero;
	hero.menuObj=menuObj;

	// The tests expect the hint's clone to appear under this object, found by its name.
	new GameObject("message");
	// Set 8 degrees along the path; the tests expect this object gone once the message has run.
	briefmsg msg=Place("briefmsg",8,0).AddComponent<briefmsg>();
	msg.messageName="hint";
	msg.timeSpeed=0.5f;
	Box(msg.gameObject,1,new Vector3(1,2,1),true);

	Flower(18);
	Box(Place("step",26,0),0.15f,new Vector3(1.2f,0.3f,1.2f),false);

	// Named 1, the trap reads lObjs[1]; the tests show that entry's flag pinning the spikes up.
	spiketrap trap=Place("1",44,0).AddComponent<spiketrap>();
	trap.spikes=spikes=Child(trap.gameObject,"spikes");
	trap.spikeTrigger=Child(trap.gameObject,"spikeTrigger");
	trap.spikeTrigger.tag="ouch";
	Box(trap.spikeTrigger,0.5f,new Vector3(1,1,1),true);

	Flower(60);

	// The switch and the gate are both named 2 and so share lObjs[2]: pressing down in this
	// operate trigger flips the flag, and the gate rises while it is set.
	Box(Place("2",76,0),1,new Vector3(1,2,1),true).gameObject.tag="operate";
	portcullis gate=Place("2",86,0).AddComponent<portcullis>();
	gate.objAudio=gate.gameObject.AddComponent<AudioSource>();
	gate.grill=grill=Child(gate.gameObject,"grill");
	// A solid box 2.4 high and centred 1.2 up stands across the path, so the physics step pushes
	// the hero back while the grill is low.
	Box(grill,1.2f,new Vector3(1.2f,2.4f,1.2f),false);

	gameData.Load();
	// The level file counts the princess's angle the other way round: its 255 gives 360-255=105
	// degrees on the ring, past the gate at 86.
	GameObject q=Place("princess",360-gameData.lObjs[99].angle,gameData.lObjs[99].y);
	princessObj=q.AddComponent<princess>();
	q.AddComponent<Animator>();
	Box(q,1,new Vector3(1.2f,2,1.2f),true);
	princessObj.hearts=hearts=Child(q,"hearts");
	princessObj.exclaim=exclaim=Child(q,"exclaim");
	hearts.SetActive(false);
	exclaim.SetActive(false);
	princessObj.thoughtImg=Child(q,"thought").AddComponent<Image>();
	princessObj.refuseSprite=new Sprite();
	princessObj.wishSprite=new Sprite();

	crane c=Place("3",200,6).AddComponent<crane>();
	c.objAudio=c.gameObject.AddComponent<AudioSource>();
	c.swing=Child(c.gameObject,"swing");
	c.platform=platform=Child(c.swing,"platform");
	c.rope=rope=Child(c.swing,"rope");
	c.pullyWheel=Child(c.gameObject,"pulley");
}

// The point of the ring at that angle, as player counts it: walking right raises the angle.
public static Vector3 Ring (float angle,float y) {
	// Angle 0 gives (0,y,8.8) and angle 90 gives (-8.8,y,0); Angle reads this same convention
	// back.
	return new Vector3(Mathf.Sin(angle*Mathf.Deg2Rad)*-8.8f,y,Mathf.Cos(angle*Mathf.Deg2Rad)*8.8f);
}

static GameObject Place (string name,float angle,float y) {
	GameObject g=new GameObject(name);
	g.transform.position=Ring(angle,y);
	return g;
}

static void Flower (float angle) {
	GameObject g=Place("flower",angle,0);
	g.tag="get";
	Box(g,0.5f,new Vector3(0.6f,1,0.6f),true);
}

static GameObject Child (GameObject parent,string name) {
	GameObject g=new GameObject(name);
	g.transform.parent=parent.transform;
	g.transform.localPosition=Vector3.zero;
	return g;
}

static Collider Box (GameObject g,float centerY,Vector3 size,bool trigger) {
	Collider c=g.AddComponent<Collider>();
	c.center=new Vector3(0,centerY,0);
	c.size=size;
	c.isTrigger=trigger;
	return c;
}

// Plays one typed command and gives back what the screen shows after it.
public string Run (string line) {
	string[] w=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
	string command=w.Length>0?w[0]:"";
	int n=0;
	int dy=0;
	// A count needs exactly one more word, a whole number of at least 0, so "right x" or "right
	// -1" falls through to the error below.
	bool count=w.Length==2 && int.TryParse(w[1],out n) && n>=0;
	if(command=="right" && count){Hold("Horizontal",1,n);}
	else if(command=="left" && count){Hold("Horizontal",-1,n);}
	else if(command=="up" && count){Hold("Vertical",1,n);}
	else if(command=="down" && count){Hold("Vertical",-1,n);}
	else if(command=="wait" && count){Hold("Vertical",0,n);}
	else if(command=="tap" && w.Length==1){Touch(0,0);}
	else if(command=="swipe" && w.Length==3 && int.TryParse(w[1],out n) && int.TryParse(w[2],out dy)){Touch(n,dy);}
	else if(command=="play" && w.Length==1){menuObj.Play();}
	else{return "unknown or malformed command: "+line;}
	return Screen();
}

/// <summary>
/// The axis goes back to 0 after the frames, so a later command does not keep walking; a count of 0
/// runs no frame.
/// </summary>
static void Hold (string axis,float value,int frames) {
	Input.axes[axis]=value;
	for(int i=0;i<frames;i++){Engine.Frame();}
	Input.axes[axis]=0;
}

/// <summary>
/// The press and the release fall in consecutive frames, so Input reports Down and then Up, and the
/// gesture spans the pixels moved; a tap moves 0, below tapDistance.
/// </summary>
static void Touch (int dx,int dy) {
	Input.mousePosition=new Vector3(400,300,0);
	Input.mouseHeld=true;
	Engine.Frame();
	Input.mousePosition+=new Vector3(dx,dy,0);
	Input.mouseHeld=false;
	Engine.Frame();
}

public float Angle () {
	Vector3 p=hero.transform.position;
	// atan2(-x,z) inverts Ring: (-8.8,0,0) gives atan2(8.8,0)=90. Results lie between -180 and
	// 180, so walking left from 0 gives negative angles.
	return (float)Math.Atan2(-p.x,p.z)*Mathf.Rad2Deg;
}

string Screen () {
	string icons="";
	foreach(GameObject h in health){icons+=h.activeSelf?"+":"-";}
	// Arguments 16 and 17 come last but print second and third; t is the frame clock, which
	// advances 0.02 per frame whatever timeScale is.
	return string.Format(CultureInfo.InvariantCulture,
		"t={0:F2} timeScale={16} message={17} angle={1:F1} y={2:F2} anim={3} health={4} flowers={5} camera={6} bubble={7} menu={8} menuTrigger={9} princessTrigger={10} hearts={11} exclaim={12} grill={13:F2} crane={14:F2} spikes={15:F2}",
		Time.realtimeSinceStartup,Angle(),hero.transform.position.y,model.animation.lastPlayed,icons,flowers.text,
		Camera.main.transform.position,On(thinkBubble),On(menuObj.menuPanel),Last(menuObj),Last(princessObj),
		On(hearts),On(exclaim),grill.transform.localPosition.y,platform.transform.localPosition.y,spikes.transform.localPosition.y,
		Time.timeScale,GameObject.Find("hint(Clone)")?"on":"off");
}

static string On (GameObject g) {
	return g.activeSelf?"on":"off";
}

static string Last (Component c) {
	Animator a=c.GetComponent<Animator>();
	// Gives the last trigger set on the object's Animator, or - if none was set; the object needs
	// an Animator, as the menu and the princess have.
	return a.triggers.Count>0?a.triggers[a.triggers.Count-1]:"-";
}

}
