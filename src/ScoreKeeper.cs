/*
 * Counts Score messages into ScoreGot and copies the count into a GUIText every frame. Once Goal
 * sets Ended, it prints a grade for scores 0 to 3.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour {
		
public int ScoreGot;
	public int currentLevel;
	public bool Ended ;
	public GUIText targetGuiScore;
	public int Health = 3;
	public Texture HBoxes;
	
	public bool GuiRetry = false;
public void Start () {
	// targetGuiScore must be assigned in the inspector, or Start and every Update throw.
	targetGuiScore.text = "0";
		
	currentLevel = PlayerPrefs.GetInt("Currentlevel");
}


public void Score() {
        print ("Score");
        ScoreGot = ScoreGot + 1;
}
public void Goal() {
    Ended = true;
   
}
public void TakeHit() {
	Health = Health - 1;
	    }
	    
	    
	    
void OnGUI (){

}


public void Update () {
		
		targetGuiScore.text = ScoreGot.ToString();
		
		// These checks run every frame, so the grade prints repeatedly while Ended stays set; a
		// score above 3 prints nothing.
		if (Ended == true && ScoreGot == 3){
			print ("Well done Fullmarkes");
			
		}
		
		if (Ended == true && ScoreGot == 2){
			print ("Almost");
			
		}
		if (Ended == true && ScoreGot == 1){
			print ("Try Again");
			
		}
		
		if (Ended == true && ScoreGot == 0){
			print ("Better Luck Next Time");
			
		}
		
		if (ScoreGot <= -1){
			print ("U R DEED");

		}
	}
}
