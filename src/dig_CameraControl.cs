/*
 * Switches a camera rig between two views on mouse clicks. The rig's root object is tweened over
 * one second to a target object's position and rotation, while the camera itself slides along its
 * local z axis.
 */
using UnityEngine;

public class dig_CameraControl : MonoBehaviour
{
	//camera control, used to:
	//-change camera view 
	
	public Camera digCamera;
	  
	public GameObject overviewPosition;
	public GameObject digCameraHome;
	Ray ray;
	RaycastHit hit; 
	 
// Use this for initialization
void Start ()
{
		 
	}
	 
// Update is called once per frame
void Update ()
{

if (Input.GetKeyDown(KeyCode.Mouse0)){

			iTween.MoveTo(digCamera.transform.root.gameObject,overviewPosition.transform.position, 1);
			iTween.RotateTo(digCamera.transform.root.gameObject, overviewPosition.transform.rotation.eulerAngles, 1);
			// The camera moves in local space, so z 82 is an offset along the root's axes, against
			// 20 for the home view.
			iTween.MoveTo(digCamera.transform.gameObject, iTween.Hash("x", 0, "y", 0, "z", 82, "time", 1, "islocal", true)); 

			}
	
if (Input.GetKeyDown(KeyCode.Mouse1)){

			// A right click reverses the left-click view, using digCameraHome as the target.
			iTween.MoveTo(digCamera.transform.root.gameObject,digCameraHome.transform.position, 1);
			iTween.RotateTo(digCamera.transform.root.gameObject, digCameraHome.transform.rotation.eulerAngles, 1);
			iTween.MoveTo(digCamera.transform.gameObject, iTween.Hash("x", 0, "y", 0, "z", 20, "time", 1, "islocal", true)); 
			
			}  
  
	
	}
	
	void MoveToFar(){

	
		}
	 
}
