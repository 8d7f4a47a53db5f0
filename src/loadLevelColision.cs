using UnityEngine;

public class loadLevelColision : MonoBehaviour {

	
	public float loadLevel = 1;
	void OnCollisionEnter(Collision theCollision){
	if (theCollision.gameObject.name == "player")

 {
   {
   // The float is turned into the scene name, so 1 loads the scene named "1".
   Application.LoadLevel (loadLevel.ToString ());
	
	}
 }
}
// Update is called once per frame
	void Update () {
	
	}
}
