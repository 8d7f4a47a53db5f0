/*
 * Moves the level horizontally while the mouse is dragged. In the overworld, Start places it
 * according to the saved Currentlevel. Stop pauses dragging for stopNum seconds, and Die ends it
 * for good. Both names match the messages other scripts here send to the object named level.
 */
using UnityEngine;
using System.Collections;

public class scrollMovement : MonoBehaviour {
	
	public float curentPosition;
	
	
	public bool overworld;
	public float tmpPosition;
	public bool held;
	/// <summary>
	/// −1 marks that no press is in progress; it is reset on release.
	/// </summary>
	public float lastMouse = -1;
	public bool dead;
	public bool stopped;
	public float stopNum = 1;
	public int movespeed = 10;
	
	public int CurrentLevel;
	
	void Start () {
		
		
		if (overworld == true){
			
		
			
		CurrentLevel = PlayerPrefs.GetInt("Currentlevel");
		
		// Saved level 0, 1, 2, 3 and 4 map to x positions 0, −220, −450, −620 and −775; any other
		// value keeps the scene position.
		if (CurrentLevel == 1){
			transform.position = new Vector3(-220,transform.position.y,transform.position.z);
			
		}
		if (CurrentLevel == 2){
			transform.position = new Vector3(-450,transform.position.y,transform.position.z);
			
		}
		if (CurrentLevel == 3){
			transform.position = new Vector3(-620,transform.position.y,transform.position.z);
			
		}
		if (CurrentLevel == 4){
			transform.position = new Vector3(-775,transform.position.y,transform.position.z);
			
		}
		
		
		if (CurrentLevel == 0){
			transform.position = new Vector3(0,transform.position.y,transform.position.z);
			
		}
		
		
		}
	
	
	}
	
	// Update is called once per frame
	void Update () {
		// held and lastMouse are not updated while dead or stopped, so if a Stop ends mid-drag,
		// the first delta afterwards covers all pointer travel during the pause.
		if (dead == false && stopped == false) {
	
	
				if (Input.GetMouseButtonDown(0)){
					held = true;
				
				lastMouse = Input.mousePosition.x;
				
			}
			if (Input.GetMouseButtonUp(0)){
				held = false;
				lastMouse = -1;
			}
				
			
				
				if (held == true){
				 var tempMouse = Input.mousePosition;
				 var mouseDelta = tempMouse.x - lastMouse;
				 // Dragging 50 pixels to the right moves the level 50 / 2.5 = 20 units to the
				 // right.
				 var moveTo = transform.position.x + (mouseDelta / 2.5f);
				 transform.position = new Vector3 (moveTo, transform.position.y, transform.position.z);
				lastMouse = tempMouse.x;
				 }
				
			
		
		} 
		}
		
	
	
	 
	/// <summary>
	/// Sets stopped for stopNum seconds; Update leaves the level where it is meanwhile.
	/// </summary>
	IEnumerator Stop()
	{
		stopped = true;
		// When Stop calls overlap, each one clears stopped when its own wait ends, so the first to
		// finish resumes movement.
		yield return(new WaitForSeconds (stopNum));
		stopped = false;
	}
	/// <summary>
	/// Nothing in this class clears dead, so dragging stays off for the rest of the scene.
	/// </summary>
	public void Die(){
		dead = true;
	}
	
}
