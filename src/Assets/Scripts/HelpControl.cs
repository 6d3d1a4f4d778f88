/*
 * Drives a paged help screen whose pages sit under pagesParent. NextPage and PrePage move
 * currentPage by one, swap the highlighted dot, and tween the parent to x = -pageInterval *
 * currentPage over 0.2 seconds. Update shows or hides the arrow buttons at the first and last
 * pages and returns to the start screen on Escape.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {
	public tk2dSprite[] titles;
	public tk2dSprite[] dots;
	public float pageInterval = 3.5f;
	public GameObject[] helpPages;
	private bool isTouch;
	private int currentPage;
	private float deltaTime;
	private Vector3 begin;
	private Vector3 tempPos;
	public GameObject pagesParent;
	static public bool scaleFlag=false;
	public tk2dUIItem b_Goback;
	public tk2dUIItem b_prePage;
	public tk2dUIItem b_nextPage;
	
	void OnEnable()
	{
		   b_Goback.OnClick += GameData.LoadStartSurface; 
		
		   b_prePage.OnClick += PrePage; 
		    
		
		   b_nextPage.OnClick += NextPage; 
	   	
	}
	
	void OnDisable()
	{
		b_Goback.OnClick -= GameData.LoadStartSurface; 
		
		b_prePage.OnClick -= PrePage; 
		 
		
		b_nextPage.OnClick -= NextPage; 
	   	
	}
	
	void Start () {
		// Music on this screen comes from an AudioSource on the main camera, set to match the
		// stored music switch and volume.
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume =GameData.bgmValue;		
		titles[1].renderer.enabled = 	false;
	}
	
	void Update () {
		
		
	    if ( Input.GetKeyUp( KeyCode.Escape ) )
		{
			GameData.LoadStartSurface() ;
		}
		
		if (currentPage ==0)
		{
			b_prePage.gameObject.SetActive(false) ;
		}
		else if(currentPage == (helpPages.Length-1))
		{
			b_nextPage.gameObject.SetActive(false);
			b_prePage.gameObject.SetActive(true) ;
			
		}
		else
		{
			b_nextPage.gameObject.SetActive(true);
			b_prePage.gameObject.SetActive(true) ;
		}
		
	}
	
	void NextPage()
	{
		// dots needs at least as many entries as helpPages. With pageInterval 3.5, moving to page
		// 2 slides the parent to x = -7.
		if (currentPage < helpPages.Length-1)
		{
			dots[currentPage].spriteId  = dots[currentPage].GetSpriteIdByName("DarkDot");
			currentPage ++;
			dots[currentPage].spriteId  = dots[currentPage].GetSpriteIdByName("LightDot");
			iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),.2f);
				
		}
		
	}
	void PrePage()
	{
		if (currentPage > 0)
		{
			dots[currentPage].spriteId  = dots[currentPage].GetSpriteIdByName("DarkDot");
			currentPage --;
			dots[currentPage].spriteId  = dots[currentPage].GetSpriteIdByName("LightDot");
			iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),.2f);
		}
	}
	
	/// <summary>
	/// Returns the page whose world x lies nearest 0, keeping the lower index on ties.
	/// </summary>
	int GetCurrentPage()
	{
		float minDistance = Mathf.Abs(helpPages[0].transform.position.x);
		int shownPage =0 ;
		for (int i=1;i<helpPages.Length;i++)
		{
			if (minDistance >Mathf.Abs( helpPages[i].transform.position.x))
			{
				shownPage = i ;
				minDistance =Mathf.Abs( helpPages[i].transform.position.x);
			}
		}
		return shownPage;
	}
	
	void OnGUI()
	{
	}
}
