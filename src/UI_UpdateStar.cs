/*
 * Shows a rating by enabling the first n of three star renderers and disabling the rest, for n
 * from 0 to 3; the star array needs at least three entries.
 */
using UnityEngine;

public class UI_UpdateStar : MonoBehaviour {
	public Renderer [] star;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Show0Star(){
		star[0].enabled = false;
		star[1].enabled = false;
		star[2].enabled = false;
	}
	void Show1Star(){
		star[0].enabled = true;
		star[1].enabled = false;
		star[2].enabled = false;
	}
	void Show2Star(){
		star[0].enabled = true;
		star[1].enabled = true;
		star[2].enabled = false;
	}
	void Show3Star(){
		star[0].enabled = true;
		star[1].enabled = true;
		star[2].enabled = true;
	}
}
