/*
 * Circles the camera around a fixed point as an idle view, always facing lookAtobject. Game start
 * and restart events turn it off, and game over and home turn it back on. It subscribes in Start
 * and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {
	private int tapCount;
	public static CameraRotation instance;
	public GameObject lookAtobject;
	private Vector3 endPosition;
	private float radiusX=30;
	private float radiusZ=30;
	private bool rotation=true;

	void Start () {
		instance = this;
		EventManager.GameStart += new EventManager.GameEvent (GameStart);
		EventManager.GameOver += new EventManager.GameEvent (GameOver);
		EventManager.ReStart += new EventManager.GameEvent (ReStart);
		EventManager.Home += new EventManager.GameEvent (Home);
	}

	void OnDestroy () {
		EventManager.GameStart -= new EventManager.GameEvent (GameStart);
		EventManager.GameOver -= new EventManager.GameEvent (GameOver);
		EventManager.ReStart -= new EventManager.GameEvent (ReStart);
		EventManager.Home -= new EventManager.GameEvent (Home);
	}

	void Update () {

		if (rotation) {
						transform.LookAt (lookAtobject.transform);
						Vector3 posi = transform.position;
						// The path is a circle of radius 30 centred on x 0, z 60 at height -10; at
						// 0.2 radians per second one lap takes about 31.4 seconds.
						posi.z = (60 + radiusZ * Mathf.Sin (Time.time * 0.2f));
						posi.x = (0 + radiusX * Mathf.Cos (Time.time * 0.2f));
						posi.y = -10;
						transform.position = posi;
				}
	}
	void GameStart()
	{
		this.enabled = false;
	}
	void GameOver()
	{
		this.enabled = true;
	}
	void ReStart()
	{
		this.enabled = false;
	}
	void Home()
	{
		this.enabled = true;
	}
}
