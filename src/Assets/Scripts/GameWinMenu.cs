/*
 * Presents the win screen. Start grades the round from the car's dropped-off student count, saves
 * the best grade for the level, and plays star animations timed by iTween delays and callbacks.
 * Stars pop in at 0.8-second steps, each with a higher-pitched sound. After the last one,
 * ShowButton scales in the four buttons and plays the win music. The buttons then advance a level,
 * reload this scene, or load the menu scenes.
 */
using UnityEngine;

public class GameWinMenu : MonoBehaviour {
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	
	public tk2dUIItem nextButton;
	
	public tk2dUIItem backButton;
	public tk2dUIItem resetButton;
	
	public tk2dUIItem chooseButton;
	
	public float showtime=0 ;

	public AudioSource starSound;
	public AudioSource winSound;
	
	
	public GameObject loadingPlayerPrefs;
	
	public tk2dSprite lightCup;
	public tk2dSprite darkCup;
	
	void OnEnable ()
	{
		chooseButton.OnClick +=GameData.LoadChooseLevel;
		backButton.OnClick +=GameData.LoadStartSurface;
		
	}
	
	void OnDisable ()
	{
		chooseButton.OnClick -=GameData.LoadChooseLevel;
		backButton.OnClick -=GameData.LoadStartSurface;
	}
	
	void LoadChooseLevel()
	{
		Application.LoadLevel("ChooseLevel");
	}
	
	void LoadStartSurface()
	{
		Application.LoadLevel("StartSurface");
	}
	
	/// <summary>
	/// Keeps the highest grade per level under a key built from the level number, with a separate
	/// prefix in the debug version. A missing key reads as -1, so even a grade of 0 is stored the
	/// first time.
	/// </summary>
	void SaveGrade(int grade=0)
	{
		if (GameData.isDebugVersion)
		{
			if (grade> PlayerPrefs.GetInt("DebugLevel"+GameData.currentLevel,-1))
			{
				PlayerPrefs.SetInt("DebugLevel"+GameData.currentLevel,grade);
			}	
		}
		else
		{
			if (grade> PlayerPrefs.GetInt("Level"+GameData.currentLevel,-1))
			{
				PlayerPrefs.SetInt("Level"+GameData.currentLevel,grade);
			}	
		}
		
			
	}
	
	void Start () {
		// Detaching makes the panel a root object, so its transform no longer follows the former
		// parent.
		gameObject.transform.parent = null;
		
		  resetButton.OnClick  += OnReset; 
		 nextButton.OnClick  += OnNextLevel; 
	 	
		
		Instantiate(Resources.Load("housead"));
		 star1.transform.localScale = new Vector3(0,0,1);
		 star2.transform.localScale = new Vector3(0,0,1);
		 star3.transform.localScale = new Vector3(0,0,1);
		
		
		nextButton.transform.localScale = new Vector3(0,0,1);
		backButton.transform.localScale = new Vector3(0,0,1);
		resetButton.transform.localScale = new Vector3(0,0,1);
		chooseButton.transform.localScale = new Vector3(0,0,1);
		
		
		// Grades use integer division: with 10 students, 10*3/4 = 7 drop-offs give two stars and
		// 10/3 = 3 give one. Three stars also need HadBeenLate to be false; otherwise a full count
		// falls to two.
		if (Car.GetInstance().getOffStudentCount == Car.GetInstance().students.Length && !Car.GetInstance().HadBeenLate())
		{
			SaveGrade(3);
			showtime = 2.4f;
			darkCup.renderer.enabled = false;
			
			iTween.ScaleTo(star1,
				iTween.Hash(
				"delay",.8f  ,
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
				
				
			iTween.ScaleTo(star2,
				iTween.Hash(
				"delay",1.6f  ,
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
				
			iTween.ScaleTo(star3,
				iTween.Hash(
				"delay",2.4f  ,
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
	
			iTween.MoveTo(gameObject,
			iTween.Hash(
			"delay",.8f,
			"time",0,
			"oncomplete","Play1"));
	
			iTween.MoveTo(gameObject,
			iTween.Hash(
			"delay",1.6f,
			"time",0,
			"oncomplete","Play2"));
			
			iTween.MoveTo(gameObject,
			iTween.Hash(
			"delay",2.4f,
			"time",0,
			"oncomplete","Play3"));
			
			
		}
		else if ( Car.GetInstance().getOffStudentCount  >=Car.GetInstance().students.Length *3/4)
		{
			SaveGrade(2);
			
			
			showtime = 1.6f;
			darkCup.renderer.enabled = false;
			
			iTween.ScaleTo(star1,
				iTween.Hash(
				"delay",.8f  ,
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
				
				
			iTween.ScaleTo(star2,
				iTween.Hash(
				"delay",1.6f  ,
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
				
			iTween.MoveTo(gameObject,
			iTween.Hash(
			"delay",.8f,
			"time",0,
			"oncomplete","Play1"));
	
			iTween.MoveTo(gameObject,
			iTween.Hash(
			"delay",1.6f,
			"time",0,
			"oncomplete","Play2"));	
			
		}
		else if ( Car.GetInstance().getOffStudentCount  >=Car.GetInstance().students.Length /3)
		{
			SaveGrade(1);
			
			showtime = 0.8f;
			darkCup.renderer.enabled = false;
			
			
			iTween.ScaleTo(star1,
				iTween.Hash(
				"delay",.8f  ,
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
			
			iTween.MoveTo(gameObject,
			iTween.Hash(
			"delay",.8f,
			"time",0,
			"oncomplete","Play1"));
	
	
		}
		else
		{
			SaveGrade(0);
			showtime = 0;
			
			lightCup.renderer.enabled = false;
			
		}
		
		
		// The tween's oncomplete calls ShowButton. The tween starts after showtime, which equals
		// the delay of the last star, or 0 when no star is shown.
		iTween.ScaleTo(gameObject,
			iTween.Hash(
				"delay",showtime  ,
				
				"oncomplete","ShowButton"));
		
		
		// With the default grade 0 this writes only when no grade exists for the level yet.
		SaveGrade();
		
		
	}

	public void ShowButton()
	{
		iTween.ScaleTo(nextButton.gameObject,
			iTween.Hash(
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
		iTween.ScaleTo(resetButton.gameObject,
			iTween.Hash(
				"time",.2f  ,
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
		iTween.ScaleTo(backButton.gameObject,
			iTween.Hash(
				"time",.2f  ,
				
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
			
			iTween.ScaleTo(chooseButton.gameObject,
			iTween.Hash(
				"time",.2f  ,
				
				"x",1,
				"y",1,
				"EaseType","easeOutBack"));
		
		if (GameData.isOnBgm)
		{
			winSound.volume = GameData.bgmValue;
			
			winSound.Play();
		}
	}
	
	public void OnNextLevel()
	{
		GameData.currentLevel ++;
		// Past the last level, the choose-level scene loads and currentLevel stays above
		// totalLevel. Otherwise the loading prefab is shown and the loading scene is requested.
		if (GameData.currentLevel > GameData.totalLevel)
		{
			GameData.LoadChooseLevel();
			return;
		}
		GameData.InstantiateLoading();
		StartCoroutine(GameData.WaitAndLoadLevel(1.2f));
	}
	
	public   void Play1()
	{
		if (GameData.isOnSound)
		{
			starSound.pitch =1.0f;
			starSound.volume = GameData.soundValue;
			// Stopping first restarts the clip even if an earlier star sound is still playing;
			// Play2 and Play3 differ only in pitch.
			starSound.Stop();
			starSound.Play();
		}
		
	}
	
	public   void Play2()
	{
			if (GameData.isOnSound)
			{
			starSound.pitch =1.2f;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();		
			}
	}
	public   void Play3()
	{
			if (GameData.isOnSound)
			{
			starSound.pitch =1.6f;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();		
			}
		
	}
	
	
	
	
	
	void OnReset () {
		GameData.Reset();
		
		// Clears the round flags before reloading the current scene by name; currentLevel is
		// unchanged.
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	void Update () {
		
	}
}
