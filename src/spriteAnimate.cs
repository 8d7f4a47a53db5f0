/*
 * Moves a sprite up or down by jumpSpeed every frame while a sprite-sheet loop plays. Down selects
 * the direction: reaching maxScreen switches to falling, and dropping to minScreen sets dead. Jump
 * messages flip the direction after 0.1 s. EndLevel forces a rise that never turns back.
 */
using UnityEngine;
using System.Collections;

public class spriteAnimate : MonoBehaviour {

	
	  public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10.0f;
    
    public bool Down = true ;
    
    public float jumpSpeed = 3.5f;
   public AudioClip jumpUp;
   
  /// <summary>
  /// Heights in world units: a rise turns into a fall at maxScreen, and falling to minScreen sets
  /// dead.
  /// </summary>
  public float maxScreen = 10;
  public float minScreen = -10;
  
  public int fallCounter;
  public bool dead;
  
  
  public bool End = false;
	void Start () {
	fallCounter = 0;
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
	
	
	if (Down == false){
		
		transform.position = new Vector3(transform.position.x,transform.position.y + jumpSpeed,transform.position.z);
	}else {
		
		transform.position = new Vector3(transform.position.x,transform.position.y - jumpSpeed,transform.position.z);
		
		// Counts the frames spent falling. While alive it resets when it reaches 55; once dead it
		// keeps climbing.
		fallCounter += 1;
		}
		
		// After EndLevel, End stops this turn, so the sprite keeps rising past maxScreen.
		if (transform.position.y >= maxScreen){
			if (End == false){
			Down = true;
			}
		}
		if (transform.position.y <= minScreen){
	  		
	  		// Nothing in this class clears dead once it is set.
	  		dead = true;
	  	}
	  	
	  	
	  	if (fallCounter == 55){
			if (dead == false){
				fallCounter = 0;
			}
		}
	}
	
	/// <summary>
	/// A Jump message while already rising sets Down, so a second pad hit cancels the jump after
	/// 0.1 s; after EndLevel a Jump does nothing.
	/// </summary>
	IEnumerator Jump () {
	if (Down == true && End == false){
	// The wait delays the sound and the change of direction; Down is checked only before the wait,
	// so a change during it is not seen.
	yield return new WaitForSeconds(0.1f);
	audio.PlayOneShot(jumpUp);
	  Down = false;
	
	  }else if (End == false) {
	  	yield return new WaitForSeconds(0.1f);
	  	
	  	Down = true;
	  }
	  	
	}
	  	
	  	
	
void EndLevel(){
	
// Sets the sprite rising for good: with End set, later Jump messages and the maxScreen check both
// leave Down false.
Down = false;
End = true;
}
}
