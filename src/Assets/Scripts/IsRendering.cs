/*
 * Asks GameMain to show this object's tip once: the first time it is rendered within 40 units of
 * the car. inCameraView then stays true.
 */
using UnityEngine;

public class IsRendering : MonoBehaviour {
	public bool inCameraView = false;
	public string tipName;
	  void OnWillRenderObject() {
		curTime = Time.time;
		}
	
	public float lastTime = 0;
	public float curTime = 0;
	
	public float distance;
	
	void Update() {
		
		if (!inCameraView)
		{
		if (Car.GetInstance()!=null)
		{
			// curTime changes only in OnWillRenderObject, so a difference means a camera rendered
			// the object since the last Update.
			if(lastTime != curTime) {
				distance = Vector3.Distance  (gameObject.transform.position,Car.GetInstance().gameObject.transform.position);
				if (distance < 40)
				{
					inCameraView = true;
					GameMain.GetInstance().OnShowTip(tipName);

				}
				} 
				else {
					inCameraView = false;
				}
				
			lastTime = curTime;
			}
		}
	}	
}
