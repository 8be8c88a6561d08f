/*
 * Moves a trail renderer's object to 10 units along the ray through the pointer while pressed,
 * enabling the trail on press, then stops updating and destroys the object one second after
 * release.
 */
using UnityEngine;

public class TrailTest : MonoBehaviour
{
	private Ray ray;
	private Transform myTransform;
	private Transform mainCamera;
	private TrailRenderer trail;
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		mainCamera = Camera.main.transform;
		trail = GetComponent<TrailRenderer> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if (Input.GetMouseButtonDown (0)) {
			ray = mainCamera.camera.ScreenPointToRay (Input.mousePosition);
			myTransform.position = ray.GetPoint (10);
			trail.enabled = true;
		}

		if (Input.GetMouseButton (0)) {
			ray = mainCamera.camera.ScreenPointToRay (Input.mousePosition);
			myTransform.position = ray.GetPoint(10);
		}

		if (Input.GetMouseButtonUp (0)) {
			this.enabled = false;
			Destroy (gameObject,1);
		}
		
	}
}
