/*
 * Scales the object up on X and Z while the left mouse button goes down on the target collider,
 * and back to its original size on release; the Up and Down arrows fade it in or out and toggle
 * its collider. Start stores the original X and Z scales that ButtonKeyUp returns to.
 */
using UnityEngine;

public class UI_ButtonAnimation : MonoBehaviour {
	public float largeScale;
	public float fadeTime = 0.2f;
	float startScaleX;
	float startScaleZ;
	Ray ray;
	RaycastHit hit;
	public LayerMask layerUI;
	public Collider target;
	// Use this for initialization
	void Start () {
		startScaleX = transform.localScale.x;
		startScaleZ = transform.localScale.z;
	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Mouse0)){
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerUI.value))
			{
				// The match is by name, so any collider on the UI layers sharing the target's name
				// also triggers the press.
				if(hit.collider.name == target.name){
					ButtonKeyDown();
				}
			}
		}
		// The release restores scale wherever the pointer is.
		if(Input.GetKeyUp(KeyCode.Mouse0)){
				ButtonKeyUp();
		}
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			BtnFadeIn();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			BtnFadeOut();
		}
	}
	void ButtonKeyDown(){
		LeanTween.scaleX (gameObject, largeScale, 0.05f);
		LeanTween.scaleZ (gameObject, largeScale, 0.05f);
	}
	void ButtonKeyUp(){
		LeanTween.scaleX (gameObject, startScaleX, 0.05f);
		LeanTween.scaleZ (gameObject, startScaleZ, 0.05f);
	}
	void BtnFadeIn(){
		iTween.FadeTo(gameObject, 1f, fadeTime);
		collider.enabled = true;
	}
	void BtnFadeOut(){
		iTween.FadeTo(gameObject, 0f, fadeTime);
		collider.enabled = false;
	}

}
