/*
 * Holds inspector references to cameras and range markers; both of its public methods have empty
 * bodies.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	public Camera ballfollowcamera;
	public GameObject leftCameraRange;
	public GameObject rightCameraRange;
	public GameObject camPos;
	private Vector3 camScreenPos;
	public GameObject cameraObj;
	private Vector3 mvballPos;
	public InputManager _inputManager;

	public void SetRef()
	{
	}
	public void SwitchCamera()
	{
	}
}
