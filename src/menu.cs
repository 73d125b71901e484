using UnityEngine;

/// <summary>
/// End-of-game menu: plays the music trigger that the player sets, shows its panel when the game
/// ends, and starts a new game from its play button.
/// </summary>
public class menu : MonoBehaviour {

public bool endGame;
public string gameTrigger;
public player playerObj;
public GameObject menuPanel;

void Awake () {
	// Before any Start, so the scene's objects find their level data.
	gameData.Load();
}

void Update () {
	if(gameTrigger!=null){
		GetComponent<Animator>().SetTrigger(gameTrigger);
		// A success raises the goal of the next game by one flower.
		if(gameTrigger=="MusicEnd"){
			gameData.currentlevel++;
		}
		gameTrigger=null;
	}
	if(endGame){
		endGame=false;
		menuPanel.SetActive(true);
	}
}

public void Play(){
	menuPanel.SetActive(false);
	gameData.Load();
	playerObj.Reset();
}

}
