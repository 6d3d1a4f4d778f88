/*
 * Makes an object pulse and spin every frame. Start makes the scale uniform from its x. Update
 * then steps currentScale by scaleSpeed in direction upOrDown and lowers the z rotation by
 * rotateSpeed, so both rates are per frame, not per second.
 */
using UnityEngine;

public class FlashControlScale : MonoBehaviour {
	
	public Vector3 localScale;
	public float currentScale ;
	
	public float rotateSpeed;
	public float currentRotateAxis;
	
	public int upOrDown;
	
	int i = 5;
	public int flashSpeed = 10;
	
	public float scaleSpeed = 0.01f;
	
	public float deltaTime = 0.5f;
	
	// Use this for initialization
	void Start () {
		currentScale = gameObject.transform.localScale.x;
		
		gameObject.transform.localScale = Vector3.one * currentScale;
		
		Debug.Log("FlashControlScale :  "+gameObject.name+" Root : "+gameObject.transform.root.gameObject.name);
		
		upOrDown = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		// The direction flips only once the scale passes 1.1 or 0.9. Starting from 1.0 with
		// scaleSpeed 0.01, it grows for about eleven frames before turning down.
		if (currentScale > 1.1f && upOrDown == 1)
		{
			upOrDown = -1;
		}
		if (currentScale < 0.9f && upOrDown == -1)
		{
			upOrDown = 1 ;
		}
		
		currentScale +=(scaleSpeed * upOrDown);
		gameObject.transform.localScale = Vector3.one * currentScale;
		
		currentRotateAxis -= rotateSpeed;
		gameObject.transform.localRotation = Quaternion.Euler (0,0,currentRotateAxis);
		
	}
}
