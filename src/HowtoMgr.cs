/*
 * Pages a row of items sideways by touch drag or by the SwipeLeft and SwipeRight buttons. The
 * object's local x always snaps to itemNo times itemSize, and itemNo stays between -MaxItem and 0.
 * While a finger drags, the object follows freely and the drag total builds up in deltaPos. When
 * the touch ends, the page moves one step in the drag's direction and the total is cleared.
 */
using UnityEngine;

public class HowtoMgr : MonoBehaviour {
	
	public int MaxItem = 4;
	private float itemSize = 500f;
	private int itemNo = 0;
	
	private float deltaPos = 0f;
	
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		 if (Input.touchCount > 0) {
	             if (Input.GetTouch(0).phase == TouchPhase.Moved){
	                 Vector2 touchDelta = Input.GetTouch(0).deltaPosition;
	                 transform.Translate(touchDelta.x, 0, 0);
	                 deltaPos += touchDelta.x;
	             }
	             if (Input.GetTouch(0).phase == TouchPhase.Ended) {
	                 if (deltaPos > 0 && itemNo < 0) itemNo ++;
	                 else if (deltaPos < 0 && itemNo > -MaxItem ) itemNo -- ; 
	                 
	                 // Example: itemNo -2 snaps to x = -1000.
	                 transform.localPosition = new Vector3(itemNo * itemSize,0,0);
	                 deltaPos = 0f;
	             }
	         }
		
	}
	
	public void SwipeLeft (){
		
		if ( itemNo < 0) 
			itemNo ++;
		
		transform.localPosition = new Vector3(itemNo * itemSize,0,0);
	}
	
	public void SwipeRight (){
	
		if (itemNo > -MaxItem )
			itemNo -- ;
			
		transform.localPosition = new Vector3(itemNo * itemSize,0,0);
	}
	
}
