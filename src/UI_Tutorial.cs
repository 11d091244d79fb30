/*
 * Drives one tutorial hand. When the camera state first equals sceneState, MoveHand is scheduled
 * 1.7 s later and runs a timed chain: trail, reset position, fade in, move material, Start
 * animation, tween to EndPosition, end material and fade out, then destroys this object. Up arrow
 * runs the chain at once. A held left mouse button or camera state 0 destroys the hand early.
 */
using UnityEngine;

public class UI_Tutorial : MonoBehaviour {
	public Transform startPosition;
	public Transform EndPosition;
	public Transform handStarPosition;
	public Animator handAn;
	public GameObject handMain;
	public GameObject handMesh;
	public Material startStateMat;
	public Material moveStateMat;
	public Material endStateMat;
	public float trilRenderTime = 0.2f;
	public float fadeOutTime = 2f;
	/// <summary>
	/// key lets the chain be scheduled only once per object.
	/// </summary>
	bool key;
	public int sceneState;
	public float time;
	float times;

	bool particleKey;
	public  ParticleSystem tapParticle;
	public GameObject TrailRenderOBJ;
	// Use this for initialization
	void Start () {
		// In the crane scene the start point is copied from a hook object found by name.
		if(sceneState == CameraState.Crane)
		{
			startPosition.position = GameObject.Find("F02_Crane:Hook").transform.position;
		}
	}
	void Update(){
		// particleKey limits the tap particle to the first time the animator is in Start; it only
		// plays for objects named with "tap", state 1 or the crane state.
		if(!particleKey){
			if(handAn.GetCurrentAnimatorStateInfo(0).IsName("Start")){
				particleKey = true;
				if(tapParticle != null){
					if(this.gameObject.name.Contains("tap")||sceneState == 1||sceneState ==CameraState.Crane){
						if(!IsInvoking("PlayTapParticle"))
							Invoke("PlayTapParticle",0.5f);
					}
				}
			}
		}
		if(Input.GetKey(KeyCode.Mouse0))
		{
			Invoke("ChangeToShaderStop",0.01f);
			// A material whose name contains this string is switched but never faded.
			if(!handMesh.renderer.material.name.Contains("H03_Hand_002"))
				iTween.FadeTo(handMesh.gameObject,0,0.2f);
			// Destruction follows the 0.2 s fade, so the hand disappears before the timed chain
			// finishes.
			Invoke("DestroyHand",0.2f);
		}
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			MoveHand();
		}

		if(CameraOverView.cameraState == sceneState&&!key){
			key = true;
			Invoke("MoveHand",1.7f);
		}
		if(CameraOverView.cameraState == 0)
		{
			DestroyHand();
		}
	}
	void PlayTapParticle()
	{
		tapParticle.Play();
	}
	void FadeIn()
	{
		if(!handMesh.renderer.material.name.Contains("H03_Hand_002"))
			iTween.FadeTo(handMesh.gameObject,1f,0.1f);
	}
	void ChangeToShaderMove(){
		handMesh.renderer.material = moveStateMat;
	}
	void Move(){
		// Hands named with "tap" animate in place.
		if(!this.gameObject.name.Contains("tap")){
			iTween.MoveTo(handMain,iTween.Hash("position",EndPosition,
			                                   "easetype",iTween.EaseType.easeOutExpo,
			                                   "time",2));
		}
	}
	void PlayStart(){
		handAn.Play("Start");
	}
	void PlayEnd(){
		if(TrailRenderOBJ.activeSelf == true)
			TrailRenderOBJ.SetActive(false);
		handAn.Play("End");
	}
	void ChangeToShaderStop(){
		handMesh.renderer.material = endStateMat;
		FadeOut();	
	}
	/// <summary>
	/// With fadeOutTime 2, the end material and fade start at 2 s and DestroyHand runs at 2.8 s.
	/// </summary>
	void FadeOut(){
		if(!handMesh.renderer.material.name.Contains("H03_Hand_002"))
			iTween.FadeTo(handMesh.gameObject,0f,0.1f);
		Invoke("DestroyHand",0.8f);
	}
	void MoveHand(){
		Invoke("StartTraiRender",trilRenderTime);
		handMain.transform.position = handStarPosition.position;
		FadeIn();
		Invoke("ChangeToShaderMove",0.2f);
		Invoke("PlayStart",0.6f);
		Invoke("Move",time);
		Invoke("ChangeToShaderStop",fadeOutTime);
	}
	void DestroyHand(){
		Destroy(this.gameObject);
	}
	void StartTraiRender()
	{
		// State 1 never shows the trail.
		if(sceneState != 1)
		{
			if(TrailRenderOBJ != null)
				TrailRenderOBJ.SetActive(true);
		}
	}
}
