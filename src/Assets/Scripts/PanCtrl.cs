/*
 * On PC only, rolls this object about Z from horizontal input and springs back to level when
 * released.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour {
	// degrees, -360 to 360: right brings it down
	public float angle;
	public float turnSpeed = 360;
	
	void Update () {
		if (GameData.isPC)
		{
			float horizontal = Input.GetAxis("Horizontal");
			if (horizontal != 0)
			{
				// Full right input at 360 per second over 0.02 seconds lowers angle by 7.2.
				angle = Mathf.Clamp(angle - horizontal * turnSpeed * Time.deltaTime,-360,360);
			}
			else
			{
				angle = Mathf.MoveTowards(angle,0,turnSpeed * Time.deltaTime);
			}
			transform.localRotation = Quaternion.Euler(0,0,angle);
		}
	}
}
