/*
 * Opens menuObject on a long press. Update spawns it at (100,0,0) once the press has been held
 * longer than timeWait, then resets click so each press spawns it at most once; a short tap does
 * nothing.
 */
using UnityEngine;

public class ButtonClickedEreditaOpenMenuSkin : ButtonClicked{
	
	public GameObject menuObject;
	public float timeWait = 2;
	
	private float oldTime;
	private bool menuIsOpen=false;
	
	public override void action(){}
	
	public override void pressIn(){
		oldTime = Time.time;
		click=1;
		
	}
	
	public virtual void Update(){
		if(click==1&&((Time.time-oldTime)>timeWait)){
			
			Instantiate(menuObject, new Vector3(100,0,0), Quaternion.identity);
			click=0;
			
			
		}
	}
	
	public override void releaseIn(){
		click=0;
	}
}
