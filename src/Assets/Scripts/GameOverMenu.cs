/*
 * Shows the game-over panel once per round. Update polls GameData every frame and opens the panel
 * when isGameOver is set elsewhere or when gameTime runs out. In the time-out case it also sets
 * the time-out message and isGameOver itself. isOn keeps Show from repeating. Show sets isStop,
 * which freezes GameMain's countdown, and pops the panel in from zero scale; Hide reverses that.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
	
	public tk2dUIItem chooseButton;
	
	public tk2dUIItem retryButton;
	public tk2dUIItem backButton;
	
	public tk2dSprite textSprite;
	
	public AudioSource gameOverSound;
	public bool isOn = false;
	
	public tk2dTextMesh gameoverTip;
	private static GameOverMenu instance;
	
	public static GameOverMenu GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}
	
	
	void OnEnable()
	{
		 // Subscribing in OnEnable and removing in OnDisable keeps each click handler registered
		 // once, however often the panel is toggled.
		 backButton.OnClick  += GameData.LoadStartSurface; 
		
		chooseButton.OnClick  += GameData.LoadChooseLevel; 
	 	
	}
	void OnDisable()
	{
		
		backButton.OnClick  -= GameData.LoadStartSurface; 
		
		chooseButton.OnClick  -= GameData.LoadChooseLevel; 
	  
	}
	// Use this for initialization
	void Start () {
		
		transform.localScale = new Vector3(0,0,1) ;
		
		retryButton.OnClick  += OnReset;
		
	}
	void OnReset () {
		// Retry shows the loading prefab stored in GameData and then requests the loading scene;
		// currentLevel is left unchanged.
		GameData.InstantiateLoading();
		
		StartCoroutine(GameData.WaitAndLoadLevel(1.2f));
		
		
	
	
	}
	
	void Update () {
		if (GameData.isGameOver && !isOn)
		{
			Show();
			
			isOn = true;
			
			if (GameData.isOnBgm)
			{
				// The tween's 0.5-second time is used for its oncomplete, which calls
				// PlayGameOverSound on this object.
				iTween.MoveTo(gameObject,iTween.Hash(
					"name","playGameOverSound",
					"time",0.5,
					"oncomplete","PlayGameOverSound"));
			}
		}
		
		if (GameData.gameTime <=0 && !isOn)
		{
			Show();
			
			isOn = true;
			
				SetGameOverTip( GameData.gameOverMsg[3]);
			GameData.isGameOver = true;
			
			if (GameData.isOnBgm)
			{
				iTween.MoveTo(gameObject,iTween.Hash(
					"name","playGameOverSound",
					"time",0.5,
					"oncomplete","PlayGameOverSound"));
			}
		}
		
	}
	
	public void PlayGameOverSound()
	{
		gameOverSound.volume = GameData.bgmValue;
		gameOverSound.loop =false;
		gameOverSound.Play();
	}
	
	public void Show()
	{
		Instantiate(Resources.Load("housead"));
		transform.localScale = new Vector3(0,0,1) ;
		
		
		GameData.isStop = true;
		iTween.ScaleTo(gameObject,iTween.Hash(
			"name","gameovermenu",
			"time",.5,
			"x",1,
			"y",1,
			"EaseType","easeOutBack"
			));
	
	}
	
	public void Hide()
	{
		iTween.StopByName("gameovermenu");
		transform.localScale = new Vector3(0,0,1) ;
		GameData.isStop = false;
	}
	
	public void SetGameOverTip(string result)
	{
		gameoverTip.text = result;
		gameoverTip.Commit();
	}
	
}
