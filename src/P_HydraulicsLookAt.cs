using UnityEngine;

public class P_HydraulicsLookAt : MonoBehaviour {
	public Transform target;
	public Transform lookVector;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
			// With lookVector set, its world position is passed as the up vector.
			if(lookVector != null)
				transform.LookAt(target,lookVector.position);
			else
				transform.LookAt(target);
	}
}
