using UnityEngine;

/// <summary>
/// Empty component; it can be attached to an object without adding any behaviour.
/// </summary>
public class Overworld : MonoBehaviour {
	
		
	
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
