/*
 * For camera states 1, 2, the crane state and 5, counts seconds since the left mouse button was
 * last held. Once a count exceeds timecount, it spawns one of that state's two hand prefabs,
 * alternating on each spawn. Every counter starts at 9.9, so with timecount below 9.9 the first
 * hand appears on the first frame in a state. State 0 puts all counters back to 9.9.
 */
using UnityEngine;

public class UI_HandControl : MonoBehaviour {
	public Object brickHand_brick;
	public Object brickHand_cement;
	bool brickHandState;
	float brickTimecount = 9.9f;
	public Object dighand_move;
	public Object digHand_tap;
	bool digHandState;
	float digTimecount = 9.9f;
	public Object roofHand_move;
	public Object roofHand_tap;
	bool roofHandState;
	float roofTimecount = 9.9f;
	public Object cement_move;
	public Object cement_tap;
	bool cementHandState;
	float cementTimecount = 9.9f;
	/// <summary>
	/// Shared idle threshold for all four states; with 5, a hand appears at once and then after
	/// every 5 seconds without a press.
	/// </summary>
	public float timecount;
	// Use this for initialization
	void Start () {
	
	}
	void Update()
	{
		if(CameraOverView.cameraState == 0)
		{
			// Only the brick alternation is reset; the dig, roof and cement ones carry over
			// between visits.
			brickHandState = false;
			brickTimecount = 9.9f;
			digTimecount = 9.9f;
			roofTimecount = 9.9f;
			cementTimecount = 9.9f;
		}
		if(CameraOverView.cameraState == 1){
			brickTimecount = brickTimecount + Time.deltaTime;
			if(Input.GetKey(KeyCode.Mouse0))
			{
				brickTimecount = 0;
			}
			if(brickTimecount > timecount)
			{
				brickTimecount = 0;
				// The flag flips before spawning, so after a reset the first brick hand is
				// brickHand_brick.
				if(!brickHandState)
				{
					brickHandState = true;
				}
				else{
					brickHandState = false;
				}
				NewBrickHand();
			}	
			
		}
		if(CameraOverView.cameraState == 2){
			digTimecount = digTimecount + Time.deltaTime;
			if(Input.GetKey(KeyCode.Mouse0))
			{
				digTimecount = 0;
			}
			if(digTimecount > timecount)
			{
				digTimecount = 0;
				if(!digHandState)
				{
					digHandState = true;
				}
				else{
					digHandState = false;
				}
				NewDigHand();
			}	
			
		}
		if(CameraOverView.cameraState == CameraState.Crane){
			roofTimecount = roofTimecount + Time.deltaTime;
			if(Input.GetKey(KeyCode.Mouse0))
			{
				roofTimecount = 0;
			}
			if(roofTimecount > timecount)
			{
				roofTimecount = 0;
				if(!roofHandState)
				{
					roofHandState = true;
				}
				else{
					roofHandState = false;
				}
				NewRoofHand();
			}	
			
		}
		if(CameraOverView.cameraState == 5){
			cementTimecount = cementTimecount + Time.deltaTime;
			if(Input.GetKey(KeyCode.Mouse0))
			{
				cementTimecount = 0;
			}
			if(cementTimecount > timecount)
			{
				// cementHandState starts false, so the first cement spawn is cement_tap, the
				// reverse pairing of the other three states.
				if(!cementHandState)
				{
					cementHandState = true;
				}
				else{
					cementHandState = false;
				}
				cementTimecount = 0;
				NewCementHand();
			}	
			
		}
	}
	void NewBrickHand(){
		if(brickHandState)
		{
			Instantiate(brickHand_brick);
		}
		else{
			Instantiate(brickHand_cement);
		}
	}
	void NewDigHand(){
		if(digHandState)
		{
			Instantiate(dighand_move);
		}
		else{
			Instantiate(digHand_tap);
		}
	}
	void NewRoofHand()
	{
		if(roofHandState)
		{
			Instantiate(roofHand_move);
		}
		else{
			Instantiate(roofHand_tap);
		}
	}
	void NewCementHand(){
		if(cementHandState){
			Instantiate(cement_tap);
		}
		else{
			Instantiate(cement_move);
		}
	}
}
