/*
 * Each test builds the example's scene anew and plays it as the host does, through Run's typed
 * commands, then checks positions, animations, triggers and level flags. The engine, time, input
 * and gameData are static and shared by every scene, so the constructor resets the level goal,
 * Engine.Clear resets the rest, and parallel runs are turned off. Tests that need one place on the
 * path set a level flag or move the hero there with At, and Until steps single frames until a
 * condition holds.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

// Each test builds the example's scene and types to it, as a player does.
public class GameTests {

scene s;

public GameTests () {
	// currentlevel survives from test to test, and a won game raises it, which would lift the
	// flower goal to 2.
	gameData.currentlevel=0;
	s=new scene();
}

// Runs the intro out: the player takes keys from here.
void Intro () {
	// This is 260 frames, or 5.2 s of game time.
	s.Run("wait 260");
}

// Puts the hero at that ring angle, for a test that plays one place of the path.
void At (float angle) {
	s.hero.transform.position=scene.Ring(angle,0);
}

void Until (Func<bool> done) {
	// After at most 1000 frames the assert fails the test, so a condition that never holds cannot
	// loop forever.
	for(int i=0;i<1000 && !done();i++){s.Run("wait 1");}
	Assert.True(done());
}

string Anim () {
	return s.model.animation.lastPlayed;
}

static string Last (Component c) {
	// Gives null when no trigger was set, unlike the example's Last, which gives -.
	return c.GetComponent<Animator>().triggers.FindLast(t=>true);
}

static void Near (Vector3 expected,Vector3 actual) {
	Assert.True((expected-actual).magnitude<0.05f,"expected "+expected+", got "+actual);
}

[Fact]
public void CameraCirclesTheTowerAndBlendsToAnotherView () {
	Engine.Clear();
	GameObject o=new GameObject("Main Camera");
	o.tag="MainCamera";
	o.AddComponent<Camera>();
	CameraCtrl cam=o.AddComponent<CameraCtrl>();
	cam.SetP(new Vector3(0,2,0),270,3);
	Engine.Frame();
	// By the ring's convention, 270 degrees lies on +x, so the camera looks back along -x, tipped
	// slightly down.
	Near(new Vector3(20,3,0),o.transform.position);
	Near(new Vector3(-1,-0.05f,0),o.transform.forward);
	// Type 0 goes 80% of the angle and height at its middle and comes back.
	cam.SetA(0,5,1,10,0);
	for(int i=0;i<25;i++){Engine.Frame();}
	// At 25 frames, taking 270 as -90, the angle is -90+0.8*90=-18 and the height is 3+0.8*2=4.6.
	Near(new Vector3(Mathf.Sin(-18*Mathf.Deg2Rad)*-10,4.6f,Mathf.Cos(-18*Mathf.Deg2Rad)*10),o.transform.position);
	for(int i=0;i<26;i++){Engine.Frame();}
	Near(new Vector3(20,3,0),o.transform.position);
	// Type 2 holds the whole view in its middle half, then comes back; type 1 stays.
	cam.SetA(0,5,1,10,2);
	for(int i=0;i<20;i++){Engine.Frame();}
	Near(new Vector3(0,5,10),o.transform.position);
	for(int i=0;i<31;i++){Engine.Frame();}
	Near(new Vector3(20,3,0),o.transform.position);
	cam.SetA(0,5,1,10,1);
	for(int i=0;i<80;i++){Engine.Frame();}
	Near(new Vector3(0,5,10),o.transform.position);
}

[Fact]
public void LevelDataComesFromTheShippedFile () {
	gameData.Load();
	Assert.Equal(255f,gameData.lObjs[99].angle);
	Assert.Equal(2.5f,gameData.lObjs[2].a);
	Assert.Equal(6f,gameData.lObjs[3].b);
	Assert.False(gameData.lObjs[3].f);
	// A tag with no closing tag ends the read.
	TinyXmlReader reader=new TinyXmlReader("<a>1</a><b>2");
	Assert.True(reader.Read("level"));
	Assert.True(reader.Read("level"));
	Assert.False(reader.Read("level"));
}

[Fact]
public void TapSwipeTellsATapFromASwipeAndItsDirection () {
	s.Run("tap");
	// Only the release frame holds a gesture, so there is exactly one.
	Assert.Equal(TapSwipe.GestureType.Tap,Assert.Single(s.hero.swipes.gestures).type);
	s.Run("swipe -80 30");
	TapSwipe.Gesture g=Assert.Single(s.hero.swipes.gestures);
	Assert.Equal(TapSwipe.GestureType.Swipe,g.type);
	Near(new Vector3(-80,30,0),g.direction);
}

[Fact]
public void IntroWavesThinksAndTurnsToThePrincess () {
	s.Run("wait 1");
	Assert.Equal("Wave",Anim());
	s.Run("right 60");
	Assert.True(s.thinkBubble.activeSelf);
	// During the intro the right key does not move the hero.
	Assert.Equal(0,s.Angle(),1);
	s.Run("wait 160");
	Assert.False(s.thinkBubble.activeSelf);
	Assert.Equal("Think",Last(s.princessObj));
	Assert.Same(s.princessObj.wishSprite,s.princessObj.thoughtImg.sprite);
	Assert.False(s.exclaim.activeSelf);
	s.Run("wait 60");
	Assert.True(s.exclaim.activeSelf);
	// 105 degrees is the princess's place, 360-255, seen from 13 away at height 2.
	Near(new Vector3(Mathf.Sin(105*Mathf.Deg2Rad)*-13,2,Mathf.Cos(105*Mathf.Deg2Rad)*13),Camera.main.transform.position);
	s.Run("wait 100");
	Assert.False(s.exclaim.activeSelf);
}

[Fact]
public void KeysAndSwipesWalkTheRing () {
	Intro();
	s.Run("right 10");
	Assert.Equal("Walk",Anim());
	Assert.True(s.hero.footsteps.isPlaying);
	Assert.Equal(2,s.hero.footsteps.pitch);
	float a=s.Angle();
	Assert.True(a>0);
	s.Run("wait 5");
	Assert.True(s.Angle()>a);
	// Walking keeps the hero on the ring of radius 8.8.
	Assert.Equal(8.8f,new Vector3(s.hero.transform.position.x,0,s.hero.transform.position.z).magnitude,2);
	s.Run("down 1");
	s.Run("wait 30");
	Assert.Equal("Idle",Anim());
	Assert.False(s.hero.footsteps.isPlaying);
	a=s.Angle();
	// A swipe with dx -100 walks left and lowers the angle.
	s.Run("swipe -100 10");
	s.Run("wait 10");
	Assert.True(s.Angle()<a);
	Assert.Equal("Walk",Anim());
}

[Fact]
public void UpTapAndUpSwipeJumpAndTheHeroLands () {
	Intro();
	s.Run("up 1");
	Assert.Equal("Jump",Anim());
	Assert.Same(s.hero.jumpAudio,s.hero.audio.clip);
	s.Run("wait 20");
	Assert.True(s.hero.transform.position.y>1);
	s.Run("wait 70");
	// 90 frames after the jump the hero is back on the floor's top at y 0.
	Assert.Equal(0,s.hero.transform.position.y,2);
	Assert.Equal("Idle",Anim());
	s.Run("tap");
	s.Run("wait 10");
	Assert.True(s.hero.transform.position.y>0.5f);
	s.Run("wait 70");
	s.Run("swipe 5 100");
	s.Run("wait 10");
	Assert.True(s.hero.transform.position.y>0.5f);
}

[Fact]
public void WalkingIntoTheLowStepClimbsIt () {
	Intro();
	s.Run("right 1");
	Until(()=>s.Angle()>26);
	Assert.Equal(0.3f,s.hero.transform.position.y,1);
}

[Fact]
public void DownInASwitchFlipsItsFlagOncePerPress () {
	Intro();
	At(72);
	s.Run("right 1");
	Until(()=>s.Angle()>75);
	// 20 frames of holding down count as one press and flip the flag once; the next press flips it
	// back.
	s.Run("down 20");
	Assert.True(gameData.lObjs[2].f);
	Assert.Equal("Operate",Anim());
	s.Run("wait 60");
	s.Run("down 1");
	Assert.False(gameData.lObjs[2].f);
}

[Fact]
public void PortcullisRisesWhileItsFlagIsSetAndSinksWhenNot () {
	s.Run("wait 10");
	gameData.lObjs[2].f=true;
	s.Run("wait 150");
	// 2.5 is lObjs[2].a from the level file.
	Assert.Equal(2.5f,s.grill.transform.localPosition.y,3);
	gameData.lObjs[2].f=false;
	s.Run("wait 150");
	Assert.Equal(0,s.grill.transform.localPosition.y,3);
}

[Fact]
public void CraneOfType0GoesDownWaitsAndTurnsByItself () {
	s.Run("wait 300");
	// -6 matches lObjs[3].b, which is 6 in the level file.
	Assert.Equal(-6,s.platform.transform.localPosition.y,2);
	Assert.Equal(0.875f,s.rope.transform.localScale.z,0.01f);
	Assert.False(gameData.lObjs[3].f);
	s.Run("wait 60");
	Assert.True(gameData.lObjs[3].f);
	Assert.True(s.platform.transform.localPosition.y>-5.9f);
}

[Fact]
public void SpikesCycleAndHurtOnlyWhileUpUnlessTheirFlagPinsThemUp () {
	GameObject trigger=s.spikes.transform.parent.GetComponent<spiketrap>().spikeTrigger;
	s.Run("wait 25");
	// 25 frames in, the spikes are down at -0.45 and their trigger is off; 40 frames later they
	// are up and the trigger is on.
	Assert.Equal(-0.45f,s.spikes.transform.localPosition.y,2);
	Assert.False(trigger.activeSelf);
	s.Run("wait 40");
	Assert.Equal(0,s.spikes.transform.localPosition.y,2);
	Assert.True(trigger.activeSelf);
	s.Run("wait 100");
	Assert.False(trigger.activeSelf);
	// A set flag keeps them up: 400 frames later they still are.
	gameData.lObjs[1].f=true;
	s.Run("wait 400");
	Assert.True(trigger.activeSelf);
	Assert.Equal(0,s.spikes.transform.localPosition.y,2);
}

[Fact]
public void SpikesKnockTheHeroBackAndTheThirdHurtEndsTheGame () {
	// The first frame runs menu.Awake, which reloads the level data, so a flag set before it would
	// be lost.
	s.Run("wait 1");
	gameData.lObjs[1].f=true;
	Intro();
	At(35);
	for(int i=3;i>0;i--){
		s.Run("right 1");
		Until(()=>Anim()=="Shock");
		Assert.Same(s.hero.ouchAudio,s.hero.audio.clip);
		Assert.Equal(i-1,Array.FindAll(s.health,h=>h.activeSelf).Length);
		float a=s.Angle();
		s.Run("wait 10");
		Assert.True(s.Angle()<a);
		Assert.False(s.menuObj.menuPanel.activeSelf);
		s.Run("wait 30");
		s.Run("down 1");
	}
	Assert.True(s.menuObj.menuPanel.activeSelf);
}

[Fact]
public void AFlowerGoesAndCounts () {
	Intro();
	GameObject flower=GameObject.Find("flower");
	s.Run("right 1");
	Until(()=>s.hero.collect==1);
	s.Run("wait 1");
	Assert.False(flower);
	Assert.Equal("1/1",s.flowers.text);
	Assert.Same(s.hero.getAudio,s.hero.audio.clip);
}

[Fact]
public void ThePrincessRefusesTooFewFlowers () {
	Intro();
	// Past the gate at 86, so the gate need not open, and with no flower picked up.
	At(96);
	s.Run("right 1");
	Until(()=>Anim()=="Kneel");
	s.Run("wait 1");
	Assert.Equal("Refuse",Last(s.princessObj));
	Assert.Equal("MusicFail",Last(s.menuObj));
	Assert.Same(s.princessObj.refuseSprite,s.princessObj.thoughtImg.sprite);
	Assert.False(s.hearts.activeSelf);
	// A refusal leaves the goal as it was.
	Assert.Equal(0,gameData.currentlevel);
	s.Run("wait 230");
	Assert.True(s.menuObj.menuPanel.activeSelf);
}

[Fact]
public void ThePrincessHandsOutHeartsForEnoughFlowersAndTheGoalRises () {
	Intro();
	gameData.lObjs[2].f=true;
	// Before the flower at 60 and with the gate's flag already set, so the walk picks up one
	// flower and passes the gate.
	At(55);
	s.Run("right 1");
	Until(()=>Anim()=="Kneel");
	s.Run("wait 1");
	Assert.Equal(1,s.hero.collect);
	Assert.Equal("HandOut",Last(s.princessObj));
	Assert.True(s.hearts.activeSelf);
	Assert.Equal("MusicEnd",Last(s.menuObj));
	Assert.Equal(1,gameData.currentlevel);
	s.Run("wait 450");
	Assert.False(s.menuObj.menuPanel.activeSelf);
	s.Run("wait 60");
	Assert.True(s.menuObj.menuPanel.activeSelf);
}

[Fact]
public void TheBriefMessageSlowsTimeOnceThenGoes () {
	Intro();
	s.Run("right 1");
	Until(()=>Time.timeScale==0.5f);
	GameObject message=GameObject.Find("hint(Clone)");
	Assert.Same(GameObject.Find("message").transform,message.transform.parent);
	s.Run("wait 99");
	// At half speed the message is still up 100 frames on; two more frames end it.
	Assert.Equal(0.5f,Time.timeScale);
	s.Run("wait 2");
	Assert.Equal(1,Time.timeScale);
	Assert.False(message);
	Assert.Null(GameObject.Find("briefmsg"));
}

[Fact]
public void PlayStartsANewGame () {
	s.Run("wait 1");
	gameData.lObjs[1].f=true;
	Intro();
	At(35);
	s.Run("right 1");
	Until(()=>Anim()=="Shock");
	s.Run("wait 40");
	s.menuObj.menuPanel.SetActive(true);
	s.Run("play");
	Assert.False(s.menuObj.menuPanel.activeSelf);
	// Play reloads the level data, which clears the flag set above.
	Assert.False(gameData.lObjs[1].f);
	Assert.Equal(3,Array.FindAll(s.health,h=>h.activeSelf).Length);
	Assert.Equal("0/1",s.flowers.text);
	Assert.Equal(0,s.Angle(),1);
	s.Run("wait 30");
	Assert.Equal("Wave",Anim());
	s.Run("right 10");
	// A new game starts with the intro again, during which the key does not move the hero.
	Assert.Equal(0,s.Angle(),1);
}

[Fact]
public void AnUnknownCommandIsSaidAndTheGameGoesOn () {
	Assert.StartsWith("unknown",s.Run("jump"));
	Assert.StartsWith("unknown",s.Run("right x"));
	// The clock starts at 0 with the scene, so the first frame reports t=0.02.
	Assert.StartsWith("t=0.02",s.Run("wait 1"));
}

}
