/*
 * Think shows the wish sprite, fires the Think trigger and starts a 3.5 s countdown; exclaim
 * appears for its last 2 s and hides at 0. A touching player whose collect exceeds
 * gameData.currentlevel gets hearts and HandOut; otherwise the princess shows the refuse sprite
 * and exclaim and fires Refuse.
 */
using UnityEngine;
using UnityEngine.UI;

public class princess : MonoBehaviour {

public GameObject hearts;
public GameObject exclaim;
public Image thoughtImg;
public Sprite refuseSprite;
public Sprite wishSprite;
Animator animator;
float wish=0;

void Start () {
	animator=gameObject.GetComponent<Animator>();
}

void Update () {
	if(wish>0){
		wish-=Time.deltaTime;
		if(wish<2){
			ShowWish();
		}
		if(wish<0){
			UnShow();
			wish=0;
		}
	}
}

public void Think(){
	thoughtImg.sprite=wishSprite;
	animator.SetTrigger("Think");
	wish=3.5f;
}

public void ShowWish(){
	exclaim.SetActive(true);
}

public void UnShow(){
	exclaim.SetActive(false);
}

void OnTriggerEnter (Collider other) {
	if(other.gameObject.GetComponent<player>().collect>gameData.currentlevel){
		hearts.SetActive(true);
		animator.SetTrigger("HandOut");
	}else{
		thoughtImg.sprite=refuseSprite;
		exclaim.SetActive(true);
		animator.SetTrigger("Refuse");
	}
}

}
