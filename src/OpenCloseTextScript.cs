/*
 * Animates the object's x scale toward 1 to open it, or toward 0 to close it, at 4 units per
 * second, snapping y and z to 1 at the end. openComponent and closeComponent set the flag that
 * Update follows each frame, and whichever was called last wins.
 */
using UnityEngine;

public class OpenCloseTextScript : MonoBehaviour {

	private bool open;
	private bool close;

	// Use this for initialization
	void Start () {
		open = false;
		close = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(open){
			// An x of exactly 1 neither grows nor snaps, so open stays set with no change. Opening
			// from 0 takes a quarter second.
			if(transform.localScale.x < 1){
				
				transform.localScale += new Vector3(4, 0, 0) * Time.deltaTime;
			} else if(transform.localScale.x > 1){
				transform.localScale = new Vector3(1, 1, 1);
				open = false;

			}
			
		}
		
		if(close){
			// Because the test is >= 0, shrinking goes one frame past 0 before snapping back to
			// exactly 0.
			if(transform.localScale.x >= 0){
				
				transform.localScale -= new Vector3(4, 0, 0) * Time.deltaTime;
			} else if(transform.localScale.x < 0){
				transform.localScale = new Vector3(0, 1, 1);
				close = false;
				
			}
		}
	}
	
	public void closeComponent(){
		open = false;
		
		close = true;
	}
	
	public void openComponent(){
		open = true;
		
		close = false;
	}
}
