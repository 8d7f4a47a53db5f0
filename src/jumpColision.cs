using UnityEngine;

public class jumpColision : MonoBehaviour {

	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

/// <summary>
/// A bounce pad: it tells the hero to jump and pauses the level scroll for stopNum seconds.
/// </summary>
void OnCollisionEnter(Collision theCollision){
if (theCollision.gameObject.name == "player")

 {
    
     GameObject.Find("player").SendMessage("Jump");
     GameObject.Find("level").SendMessage("Stop");
	
	
 }
 }
}
