/*
 * Turns accumulated drag deltas into one directional swipe per gesture. Each swipe passes
 * GestoreAnimazioniBaz the name of the layer-9 object touched when the gesture started.
 * deceleration resets the totals and that name for the next gesture.
 */
using UnityEngine;

public class SwipeControllerEreditaTouchEvent : SwipeController {
	public GestoreAnimazioniBaz gestoreAnimazioniBaz;
	float totalSwipeX;
	float totalSwipeY;
	float totalTime;
	string nameObj;
	bool gancio;
	public GameObject sezioneVideo;
	public override void localSwipe(float diffX, float diffY, float diffTime)
	{
		// The target is picked once per gesture, while the totals are fresh. nameObj stays null if
		// nothing on layer 9 is under the touch.
		if (totalTime==0 && nameObj==null) {
			if (Input.touchCount > 0) {
		
				RaycastHit hit;
				hit = new RaycastHit();
				Physics.Raycast(Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position), out hit, 1000, 1 << 9);
		
				if(hit.collider != null){ 
					nameObj=hit.collider.gameObject.name;
				}
			}
		}
		totalSwipeY=totalSwipeY+diffY;
		totalSwipeX=totalSwipeX+diffX;
		totalTime=totalTime+diffTime;
		if (gancio && totalSwipeY<-100){
			// Clearing gancio, and setting totalTime to 10 past the 3 limit, lets only one swipe
			// fire per gesture until deceleration resets the totals.
			gancio=false;
			totalTime=10;
			SwipeGiu();
		}
		else if (totalTime<3)
			if (totalSwipeX<-200) {
				totalTime=10;
				SwipeSinistra();
			}
			else if (totalSwipeX>200) {
				totalTime=10;
				SwipeDestra();
			}
			else if (totalSwipeY>200) {
				totalTime=10;
				SwipeSu();
			}
			else if (totalSwipeY<-200) {
				totalTime=10;
				SwipeGiu();
			}
	}
	
	public override void deceleration()
	{
		// gancio survives a reset unless both totals were non-zero.
		if (totalSwipeX!=0 && totalSwipeY!=0)
			gancio=false;
		totalSwipeX=0;
		totalSwipeY=0;
		totalTime=0;
		nameObj=null;
	}
	
	public virtual void SwipeDestra() {
		gestoreAnimazioniBaz.SwipeDestra(nameObj);
		nameObj=null;
	}
	public virtual void SwipeSinistra() {
		gestoreAnimazioniBaz.SwipeSinistra(nameObj);
		nameObj=null;
	}
	public virtual void SwipeSu() {
		gestoreAnimazioniBaz.SwipeSu(nameObj);
		nameObj=null;
	}
	public virtual void SwipeGiu() {
		gestoreAnimazioniBaz.SwipeGiu(nameObj);
		nameObj=null;
	}
	/// <summary>
	/// Arms a lower threshold: while set, a downward total below -100 fires SwipeGiu whatever the
	/// elapsed time.
	/// </summary>
	public virtual void GancioTouch() {
		gancio=true;
	}
}
