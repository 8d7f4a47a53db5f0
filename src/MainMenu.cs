using UnityEngine;

/// <summary>
/// Empty component; it can be attached to an object without adding any behaviour.
/// </summary>
public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
