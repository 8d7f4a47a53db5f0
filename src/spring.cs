/*
 * Plays a sprite-sheet loop on the material. When an object named player touches it, it logs a
 * message and sends EndLevel to the player and Menu to GuiEmpty, which shows the end panel one
 * second later.
 */
using UnityEngine;

public class spring : MonoBehaviour {

	
	  public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10.0f;
    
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
    
    
    
    // Each frame sets both the scale and the offset, so the material shows exactly one cell; with
    // the defaults, that is 1/24 of the sheet's width.
    Vector2 offset = new Vector2 (  uIndex * size.x , 1.0f - size.y -  vIndex*size.y   );
    
	renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
//end of Scrolling texture
	}
	
  void OnCollisionEnter(Collision theCollision){
if (theCollision.gameObject.name == "player")

 {	

	print ("EndLevel");
     // spriteAnimate's EndLevel sets the sprite rising and stops the turn at maxScreen.
     GameObject.Find("player").SendMessage("EndLevel");
   	GameObject.Find("GuiEmpty").SendMessage("Menu");
	
	
 }
 }
}
