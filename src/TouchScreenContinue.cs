using UnityEngine;

public class TouchScreenContinue : MonoBehaviour {
	

public string levelToLoad = "TutorialHub";
	// Update is called once per frame
	void Update () {
		if( Input.GetMouseButtonDown(0) ) {
			// Resets saved progress to 0, which places the map at x 0 in scrollMovement.
			PlayerPrefs.SetInt("Currentlevel" , 0);
			Application.LoadLevel( levelToLoad )  ;  
			
			
		}
	}
}
