/*
 * Hides itself and the trail at Start, then polls every second, starting after 2 seconds, until
 * the camera state equals camerastate. It then shows a hand: fade in, end material after 0.2 s,
 * trail after 2.2 s, fade out after fadeouttime. Once hidden, Update counts idle seconds in that
 * state, and 15 of them replay the sequence.
 */
using UnityEngine;

public class UI_Guide_Paint : MonoBehaviour {
	public TrailRenderer paintRenderPath;
	bool ischeck;
	float times;
	public int camerastate = 4;
	public float fadeouttime = 5.8f;
	public Material startStateMat;
	public Material endStateMat;
	public GameObject handgm;
	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
		paintRenderPath.gameObject.SetActive(false);
		InvokeRepeating("ShowGuide",2f,1f);
	}
	void ShowGuide()
	{
		if(CameraOverView.cameraState == camerastate){
			Invoke("ShowGm",1.3f);
			CancelInvoke("ShowGuide");
		}
	}
	void ShowGm()
	{
		gameObject.SetActive(true);
		FadeIn();
		Invoke("ChangeShader",0.2f);
		Invoke("ShowRenderPath",2.2f);
		Invoke("FadeOut",fadeouttime);
	}
	void DestoryGm()
	{
		// Setting ischeck starts the idle timer in Update.
		ischeck = true;
		paintRenderPath.gameObject.SetActive(false);
	}
	void ShowRenderPath()
	{
		paintRenderPath.gameObject.SetActive(true);
	}
	void FadeIn()
	{
		iTween.FadeTo(handgm,1f,0.2f);
	}
	void FadeOut()
	{
		ChangeShaderBack();
		iTween.FadeTo(handgm,0f,0.2f);
		Invoke("DestoryGm",0.4f);
	}
	void ChangeShader()
	{
		handgm.renderer.material = endStateMat;
	}
	void ChangeShaderBack(){
		handgm.renderer.material = startStateMat;
	}
	void Update()
	{
		// The overview cancels every pending step, including the poll, then fades the hand out and
		// lets the DestoryGm that FadeOut schedules run.
		if(CameraOverView.cameraState == 0 && !IsInvoking("DestoryGm"))
		{
			CancelInvoke();
			FadeOut();
		}
		// Holding the left mouse button keeps times at 0, so 15 seconds must pass in camerastate
		// with no press; leaving the state also resets it.
		if(ischeck)
		{
			if(CameraOverView.cameraState == camerastate){
				times += Time.deltaTime;
				if(Input.GetKey(KeyCode.Mouse0))
					times = 0;
				if(times > 15f)
				{
					gameObject.SetActive(false);
					Invoke("ShowGm",0.1f);
					times = 0;
					ischeck = false;
				}
			}
			else{
				times = 0;
			}
		}
	}
}
