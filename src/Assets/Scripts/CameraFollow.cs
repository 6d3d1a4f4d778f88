/*
 * Eases this object toward godPoint each frame while isGod is set; SetIn snaps there at once.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public GameObject target;
	public Transform godPoint;
	public float changeValue;
	public bool isGod;
	
	public void SetIn()
	{
		transform.position = godPoint.position;
	}
	
	void Update () {
		if (isGod)
		{
			// Closes a changeValue-times-deltaTime fraction of the remaining gap.
			transform.position = Vector3.Lerp(transform.position,godPoint.position,changeValue * Time.deltaTime);
		}
	}
}
