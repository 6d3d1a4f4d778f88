/*
 * Drives the bus's stop, finish and crash rules from its Update, open and close calls and
 * collision messages. Students stay hidden while aboard and stand at their own stop. When the bus
 * comes within arriveDistance of one with the door shut, the door toggle is enabled on the first
 * frame of that stop. OpenDoor then shows and counts each such student. Reaching the finish, or a
 * crash into a known tag, sets the shared GameData flags once. Later collisions are ignored after
 * that.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	
	public Transform godPoint;
	public Camera firstCamera;
	
	public Light leftLight;
	public Light rightLight;
	
	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	
	public float maxMoto;
	public float maxSteer;
	public AudioSource motoSound;
	
	public float carBrakeTorque;
	public float nowCarBrakeTorque;
	
	// each student stands at the stop where he gets off, hidden while on board
	public GameObject[] students;
	public int getOffStudentCount;
	
	public Transform finish;
	public float arriveDistance = 5;
	public float lateTime = 10;
	
	private bool isDoorOpen;
	private bool isAtStop;
	private static Car instance;
	
	public static Car GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{
		// The last Car to wake wins, and GetInstance returns null before any Car has woken.
		instance = this;
		// Copied once, so changing carBrakeTorque after Awake does not change nowCarBrakeTorque.
		nowCarBrakeTorque = carBrakeTorque;
	}
	
	void Update () {
		
		bool atStop = false;
		foreach (GameObject student in students)
		{
			if (!isDoorOpen && GetsOffHere(student))
			{
				atStop = true;
			}
		}
		// Fires only on the frame atStop turns true. It stays false while the door is open,
		// because isDoorOpen blocks it.
		if (atStop && !isAtStop)
		{
			GameMain.GetInstance().SetDoorToggleEnable(true);
		}
		isAtStop = atStop;
		
		// Example: finish at x 300 and arriveDistance 5, so the bus must be under 5 units away.
		// The isWin check keeps this from firing twice.
		if (!GameData.isWin && !GameData.isGameOver && Vector3.Distance(transform.position,finish.position) < arriveDistance)
		{
			GameData.isWin = true;
			GameData.isStop = true;
			GameMain.GetInstance().winMenu.SetActive(true);
		}
	}
	
	bool GetsOffHere(GameObject student)
	{
		// Example: Student1 stands at x 100, so a bus at x 100 is 0 away and still has him aboard.
		return !student.active && Vector3.Distance(transform.position,student.transform.position) < arriveDistance;
	}
	
	public void OpenDoor()
	{
		isDoorOpen = true;
		// A student already shown fails !active, so the count cannot grow twice for one student.
		foreach (GameObject student in students)
		{
			if (GetsOffHere(student))
			{
				student.active = true;
				getOffStudentCount ++;
			}
		}
		GameMain.GetInstance().SetDoorToggleEnable(true);
	}
	
	public void CloseDoor()
	{
		isDoorOpen = false;
	}
	
	public bool HadBeenLate()
	{
		// True when GameData.gameTime is below lateTime (10 by default).
		return GameData.gameTime < lateTime;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (GameData.isGameOver || GameData.isWin)
		{
			return;
		}
		// Any tag outside these four leaves msg at -1, so the collision changes nothing.
		int msg = -1;
		if (collision.gameObject.tag == "Human")
		{
			msg = 0;
		}
		else if (collision.gameObject.tag == "Dog")
		{
			msg = 1;
		}
		else if (collision.gameObject.tag == "Bus")
		{
			msg = 2;
		}
		else if (collision.gameObject.tag == "Student")
		{
			msg = 4;
		}
		if (msg >= 0)
		{
			GameData.isGameOver = true;
			GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[msg]);
		}
	}
}
