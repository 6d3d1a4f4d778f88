/*
 * Holds game-wide settings and round state as static fields, so values survive scene loads and are
 * shared by GameMain and the menu scripts. GameMain sets gameTime, the win values and
 * loadingPlayerPrefs when its scene starts, and counts gameTime down unless isStop is set. The
 * menus raise isGameOver, read the flags and call the scene-loading helpers. Reset clears the
 * round flags for a new attempt.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {
	
	static public bool isOnSound = true;
	static public bool isOnBgm =false;
	
	static public float soundValue = 1;
	static public float bgmValue =1;
	
	static public bool isPC = true;
	
	static public bool isStop = false;
	static public float gameTime = 30f;
	
	static public bool isGameOver = false;
	static public bool isWin = false;
	
	static public int winGold = 20;
	static public int winSilver = 10;
	static public int winCopper = 5;
	
	static public int currentLevel = 21;
	static public int totalLevel = 40;
	
	static public bool isDebugVersion = false;
	static public bool isEnglishVersion = false;
	
	
	static public string[] gameOverMsg = new string[]{"You just bumped\ninto a passer-by.",
														"You just bumped\ninto a dog.",
														"Bus crash.",
														"Time out.",
														"You just bumped\ninto a student."
														};
	static public void Reset()
	{
		isGameOver = false;
		isStop = false;
		isWin =false;
	}
	
	static public void SetSound(bool isOn)
	{
		isOnSound = isOn;
	}
	
	/// <summary>
	/// These coroutine helpers must be run through StartCoroutine on a MonoBehaviour instance, as
	/// the menus do. This one requests the scene load before it yields the wait.
	/// </summary>
	static public IEnumerator WaitAndLoadLevel(float waitTime)
	{
		Application.LoadLevel("LoadLevelScene");
		yield    return new WaitForSeconds(waitTime);
	}
	static public IEnumerator Wait(float waitTime)
	{
		
		yield    return new WaitForSeconds(waitTime);
	}
	
	public static GameObject loadingPlayerPrefs;
	
	public static void InstantiateLoading()
	{
		Instantiate(loadingPlayerPrefs);
	}
	
	public static void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/search?q=trimcogames");
 
	}
	public static void Rate(){
		Debug.Log("Rate");
	}
	
	public static void LoadChooseLevel()
	{
		Application.LoadLevel("ChooseLevel");	
		
	}
 
	public static void LoadStartSurface()
	{
		Application.LoadLevel("StartSurface");
	}
}
