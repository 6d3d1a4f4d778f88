/*
 * Blinks a sprite's alpha while inflash is set. A frame counter cycles from 0 to FlashSpeed-1: the
 * sprite turns darkColor at 0 and lightColor at FlashSpeed/2. StopFlash leaves it dark.
 */
using UnityEngine;

public class FlashControl : MonoBehaviour {
	
	public tk2dSprite sprite;
	
	public bool inflash = false;
	
	public Color darkColor ;
	public Color lightColor;
	int i = 5;
	public int FlashSpeed = 10;
	// Use this for initialization
	void Start () {
		darkColor  =new Color (1,1,1,.6f);
		lightColor=new Color (1,1,1,1);
		StopFlash();
	}
	
	// Update is called once per frame
	void Update () {
		if (inflash)
		{
			if (i==0)
			{
				sprite.color = darkColor;
			}
			else if (i==FlashSpeed/2)
			{
				sprite.color = lightColor;
			}
			i++;
			// With FlashSpeed 10 the sprite goes dark on frame 0 and light on frame 5, giving a
			// 10-frame period.
			i = i % FlashSpeed ;
		}
	}
	public void StartFlash()
	{
		 inflash = true;
		i = 0;
	}
	
	public void StopFlash()
	{
		inflash = false;
		i = 0;
		sprite.color = darkColor;
		
	}
	
}
