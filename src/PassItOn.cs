/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class PassitOn : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
