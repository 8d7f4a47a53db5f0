/*
 * Animates the material by showing one cell of a sprite sheet at a time, chosen from elapsed time,
 * so the loop restarts every X×Y frames.
 */
using UnityEngine;

public class arrowAnimations : MonoBehaviour {

	
	  public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10.0f;
    

	
	// Update is called once per frame
	void Update () {
	
	/* Scrolling Texture */
    int index = (int)(Time.time * framesPerSecond);
    index = index % (uvAnimationTileX  * uvAnimationTileY );

  
 Vector2 size = new Vector2 ( 1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY );
       
      int uIndex = index % uvAnimationTileX;
    int vIndex = index / uvAnimationTileX;
    
    
    
    // V is counted down from the top of the sheet: with one row, size.y is 1 and the y offset is 1
    // − 1 − 0 = 0.
    Vector2 offset = new Vector2 (  uIndex * size.x , 1.0f - size.y -  vIndex*size.y   );
    
	renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
//end of Scrolling texture
	}
}
