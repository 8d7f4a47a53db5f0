/*
 * Draws the on-screen menus with immediate-mode GUI: a corner restart button during play, a retry
 * panel once RetryMenu is set, and an end panel showing the Blood count once EndLevel is set. The
 * flags and Blood change only through retryMenu, Menu and BLOOD. Their names match the messages
 * that other scripts here send to the object named GuiEmpty. The buttons load scenes by build
 * index 1, by the current index, or by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gui : MonoBehaviour {
	
	public Texture RTexture;
	public Texture btnContinue;
	public Texture btnReplay;
	public Texture btnMenue;
	public Texture bloodX;
	public Texture bgMenu;
	
	
	public bool EndLevel = false;
	public bool RetryMenu = false;
	
    public string levelType = "overworld";
	public GUIStyle customGuiStyle ;
	public GUIStyle NoStyle ;
	
	public GUIStyle TEXStyle;


	public string levelToLoad = "green";

	public int  CurrentLevel = 1;
	
	public int Blood;
		
	
void Start() {
	  Blood =0;
	
	// Writes the inspector value of CurrentLevel into the Currentlevel key that scrollMovement and
	// ScoreKeeper read, so reading it back leaves CurrentLevel unchanged.
	PlayerPrefs.SetInt("Currentlevel", CurrentLevel);
	
	CurrentLevel = PlayerPrefs.GetInt("Currentlevel");

	
	EndLevel = false;
	Application.targetFrameRate = 60;
	
}

void OnGUI() {
	if (EndLevel == true){
     // The 200-wide group is centred on the screen; on an 800×600 screen it starts at (300, 210).
     GUI.BeginGroup(new Rect (Screen.width / 2 - 100, Screen.height / 2 - 90, 200, 200));
  	GUI.Box (new Rect (0,0,200,190),  bgMenu, customGuiStyle );
	if (GUI.Button (new Rect (35,20, 128, 32), btnMenue,customGuiStyle)) {
			Application.LoadLevel (1);
	}
	if (GUI.Button (new Rect (35, 60, 128, 32), btnReplay,customGuiStyle)){
			Application.LoadLevel (Application.loadedLevel);
			}
	if (GUI.Button (new Rect (35, 100, 128, 32), btnContinue,customGuiStyle)){
			Application.LoadLevel ("TutorialHub");
		}
		GUI.Box (new Rect (55,140, 128, 32),bloodX,NoStyle);	
	
		// Drawn inside the group, so these coordinates are relative to the centred panel, not the
		// screen.
		GUI.Label (new Rect (120,140,100,100), Blood.ToString(),TEXStyle);
		GUI.EndGroup ();
	}
	// The corner button hides once either flag is set, but the two panels are drawn independently,
	// so both appear if both flags are set.
	if (EndLevel == false && RetryMenu == false){
	if (GUI.Button (new Rect (10, 10, 32, 32), RTexture,customGuiStyle)){
			Application.LoadLevel (Application.loadedLevel);
			}
	}
	
	if (RetryMenu == true){
     GUI.BeginGroup(new Rect (Screen.width / 2 - 100, Screen.height / 2 - 50, 200, 200));
  	GUI.Box (new Rect (0,0,200,120),  bgMenu, customGuiStyle );
	if (GUI.Button (new Rect (35,20, 128, 32), btnMenue,customGuiStyle)) {
			Application.LoadLevel (1);
	}
	if (GUI.Button (new Rect (35, 60, 128, 32), btnReplay,customGuiStyle)){
			Application.LoadLevel (Application.loadedLevel);
			}
	
		GUI.EndGroup ();
	}
}

IEnumerator Menu(){
	// EndLevel turns true one second after Menu is invoked, so the end panel appears after that
	// delay.
	yield return new WaitForSeconds(1);
	EndLevel = true;
}


void retryMenu(){
RetryMenu = true;
}

 void BLOOD(){
 Blood = Blood + 1;
 }
}
