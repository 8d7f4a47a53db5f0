/*
 * Controls a boss that plays a sprite-sheet loop and patrols between x = −120 and 120 while it is
 * neither stunned nor dead. The hit coroutine stuns it for five seconds. Touching the player while
 * unstunned sends retryMenu and Die. Touching the player while stunned costs one health. When
 * health reaches zero, it sends EndLevel to the player, Menu to GuiEmpty and Die to level. Update
 * and both coroutines share the stuned, dead and left flags, and Update reasserts the dead state
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class boss1 : MonoBehaviour {
	
	 public Texture Hat;
	 public Texture Hit;
	 public Texture Squish1;

	
	
	 public int health = 3;
	 public bool stuned = false;
	 public bool dead = false;
	 
	  public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10.0f;
	
	public float Speed = 1;
	public bool left ;
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	/* Scrolling Texture */
    int index = (int)(Time.time * framesPerSecond);
    index = index % (uvAnimationTileX  * uvAnimationTileY );
    
  
    Vector2 size = new Vector2 ( 1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY );
       
       int uIndex = index % uvAnimationTileX;
    int vIndex = index / uvAnimationTileX;
    
    
    
		    Vector2 offset = new Vector2 (  uIndex * size.x , 1.0f - size.y -  vIndex*size.y   );
    
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
//end of Scrolling texture

		if (dead == false && stuned == false) {
					// Moves Speed units per frame and turns around at x = ±120; setting
					// localScale.x to ±1 mirrors the sprite so it faces the way it moves.
					if (transform.position.x >= 120) {
						
						left = true;
						
					} else if (transform.position.x <= -120) {
						
						
						left = false;
						
					}
					if (left == true) {
						transform.position = new Vector3 (transform.position.x - Speed, transform.position.y, transform.position.z);
						transform.localScale = new Vector3 (-1, transform.localScale.y, transform.localScale.z);
					
					} else {
						
						transform.position = new Vector3 (transform.position.x + Speed, transform.position.y, transform.position.z);
						
						transform.localScale = new Vector3 (1, transform.localScale.y, transform.localScale.z);
					
					}
					
					
		}
		// A dead boss is forced back to Squish1 and stunned every frame, which overrides any
		// texture the coroutines set later.
		if (dead == true) {
			renderer.material.mainTexture = Squish1;
			stuned = true;
			
		}


		
		
		
		
		}
		
		
		
	
	/// <summary>
	/// Because it returns IEnumerator, Unity runs this handler as a coroutine, which lets it wait.
	/// </summary>
	IEnumerator OnCollisionEnter(Collision theCollision){

if (dead == false){
// The else below pairs with the stuned test, so only contact with player does anything: unstunned,
// the boss ends the run; stunned, it takes a hit.
if (theCollision.gameObject.name == "player")
 


	if(stuned == false){
		GameObject.Find("GuiEmpty").SendMessage("retryMenu");
      GameObject.Find("level").SendMessage("Die");
   
 
 } else {
		
		health = health - 1;
		// From the default of 3, the third stunned hit reaches 0 and ends the level; a count that
		// starts at 0 or below never matches.
		if (health == 0) {
			
	stuned = true;	
		 dead = true;
	renderer.material.mainTexture = Squish1;
	GameObject.Find("player").SendMessage("EndLevel");
	GameObject.Find("GuiEmpty").SendMessage("Menu");
	 GameObject.Find("level").SendMessage("Die");
			
	} 
	
		renderer.material.mainTexture = Squish1;
	
		// After a killing hit, Hit is still set one second later, but the next Update puts Squish1
		// back.
		yield return(new WaitForSeconds(1));
		renderer.material.mainTexture = Hit;
		
	 
 }
	
}
}
 
	/// <summary>
	/// Stuns the boss for five seconds, then restores Hat and reverses the patrol direction. If the
	/// boss dies during the wait, stuned is cleared here, but Update sets it again.
	/// </summary>
	IEnumerator hit(){
		if(dead == false){	
		print("leach hit");
		stuned = true;
		renderer.material.mainTexture = Hit;
		yield return(new WaitForSeconds(5));
		renderer.material.mainTexture = Hat;
		stuned = false;
		
		if (left == true){
		left = false;
	} else {
		left = true;
		}
		}
	}
}
