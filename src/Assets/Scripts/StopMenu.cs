/*
 * Show sets GameData.isStop and grows the menu from zero scale; Hide reverses both.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {
	
	void Start () {
		transform.localScale = new Vector3(0,0,1) ;
	}
	
	public void Show()
	{
		GameData.isStop = true;
		iTween.ScaleTo(gameObject,iTween.Hash(
			"name","stopmenu",
			"time",.5,
			"x",1,
			"y",1,
			"EaseType","easeOutBack"
			));
	}
	
	public void Hide()
	{
		// Stops an unfinished grow first, or it would keep reopening the menu.
		iTween.StopByName("stopmenu");
		transform.localScale = new Vector3(0,0,1) ;
		GameData.isStop = false;
	}
}
