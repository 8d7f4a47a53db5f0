/*
 * Drags targetItem across the screen with a single touch. Each physics step casts a ray from the
 * main camera through the first touch. If the ray hits a collider within 50 units, the finger's
 * movement is scaled and added to stored x and y values, which are clamped to ± the limits. The
 * stored values persist between steps, so each drag continues from where the last one left off.
 */
using UnityEngine;
 
public class moveTouchfromnet : MonoBehaviour {
    
   
     public GameObject targetItem;
    public float horizontalLimit = 2.5f;
    public float verticalLimit = 2.5f; 
    private float scrollDistanceX;
    private float scrollDistanceY;
    private RaycastHit hit;
    /// <summary>
    /// Start inverts this mask, so the raycast hits every layer except those whose bits are set in
    /// 260.
    /// </summary>
    int  layerMask = 260; 
     
     // Use this for initialization
    void Start ()
    {
        // The starting values come from the target's position, not from the limits; the first drag
        // clamps them into range.
        scrollDistanceX = targetItem.transform.position.x;
        scrollDistanceY = targetItem.transform.position.y;
        //this sets it so the layermask 
          layerMask = ~layerMask;
    }
  
    void FixedUpdate ()
    {

         if (Input.touchCount > 0) {
    Touch finger1 = Input.GetTouch(0);
     Ray ray = Camera.main.ScreenPointToRay(finger1.position );
            
    // Touches that do not land on a collider within 50 units of the camera are ignored, even if
    // the finger moves.
    if (Physics.Raycast(ray,out hit ,50.0f, layerMask) )
    { 
	                 if( Input.touchCount == 1 ) {
				              float x =  finger1.deltaPosition.x;
				              float y =  finger1.deltaPosition.y;
				            
				                  // For example, a 40-pixel x delta with a deltaTime of 0.02 moves
				                  // 40 × 0.02 × 0.5 = 0.4 units, then the result is clamped to
				                  // ±horizontalLimit.
				                  scrollDistanceX = Mathf.Clamp(scrollDistanceX + x * Time.deltaTime * 0.5f, -horizontalLimit,  horizontalLimit);
				                  scrollDistanceY = Mathf.Clamp(scrollDistanceY + y * Time.deltaTime * 0.5f, -verticalLimit,    verticalLimit);
				                  
				             
				                   // The first write sets x and the second sets y; the second
				                   // reads back the x just written, so both changes are kept.
				                   targetItem.transform.position = new Vector3(  scrollDistanceX , targetItem.transform.position.y, targetItem.transform.position.z);
				                  targetItem.transform.position = new Vector3( targetItem.transform.position.x , scrollDistanceY, targetItem.transform.position.z);
				              }
				}
	}
	}
  
}
