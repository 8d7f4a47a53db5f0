/*
 * Steps the material through the cells of a sprite sheet based on elapsed time. When an object
 * named player touches it, it sends retryMenu to GuiEmpty.
 */
using UnityEngine;

public class Moskitoanim : MonoBehaviour {

	
	  public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10.0f;
    
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	/* Scrolling Texture */
    int index = (int)(Time.time * framesPerSecond);
    // With the defaults (24 frames at 10 fps), 3.7 s gives index 37, which wraps to frame 13 with
    // an x offset of 13/24.
    index = index % (uvAnimationTileX  * uvAnimationTileY );

  
 Vector2 size = new Vector2 ( 1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY );
       
      int uIndex = index % uvAnimationTileX;
    int vIndex = index / uvAnimationTileX;
    
    
    
    Vector2 offset = new Vector2 (  uIndex * size.x , 1.0f - size.y -  vIndex*size.y   );
    
	renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
//end of Scrolling texture
	}
	
void OnCollisionEnter(Collision theCollision){
if (theCollision.gameObject.name == "player")

 {
   {
   // The object is not destroyed, so each new contact sends the message again.
   GameObject.Find("GuiEmpty").SendMessage("retryMenu");
	
	}
 }
 }
}
