/*
 * Turns the object toward the main camera every 0.2 seconds after Start.
 */
using UnityEngine;

public class UI_Center_POSLookAt : MonoBehaviour {
	public Transform camera;
	// Use this for initialization
	void Start () {
		InvokeRepeating("Listening",0.2f,0.2f);
	}

	void Listening()
	{
		gameObject.transform.LookAt(Camera.main.transform);
	}
}
