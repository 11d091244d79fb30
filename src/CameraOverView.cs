using UnityEngine;

public class CameraOverView : MonoBehaviour {
	// The stage the camera shows: 0 overview, 1 brick, 2 dig, 3 crane, 4 paint, 5 cement.
	public static int cameraState;
}

public class CameraState {
	public const int Crane = 3;
}
