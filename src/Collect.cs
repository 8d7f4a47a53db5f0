/*
 * Sends Score to the object named EmptyUI, then destroys itself, when touched by an object named
 * BallColider.
 */
using UnityEngine;


public class Collect : MonoBehaviour {
	
void OnCollisionEnter(Collision theCollision){
if (theCollision.gameObject.name == "BallColider")

 {
    {
		GameObject.Find("EmptyUI").SendMessage("Score");
		Destroy (gameObject);
		}
 }
 }

	void Update () {
	
	}
}
