using UnityEngine;

public class pelmevanScreen : MonoBehaviour {
public int counter;

public AudioClip introSound;

// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		animation.CrossFade("Spin");
		
		// Counts frames, not time; at 60 fps the sound plays near 0.8 s and the next scene loads
		// near 4.5 s.
		counter += 1;
		
		
	
	if (counter == 50){
	  	audio.PlayOneShot(introSound);
	}
		
		if (counter == 270){
		// Loads by build index 1, not by scene name.
		Application.LoadLevel(1);
		}
		
	}
}
