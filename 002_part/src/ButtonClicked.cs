/*
 * Base class for touch buttons. pressIn arms the button by setting click to 1, and clickIn runs
 * action only while it is armed, then calls releaseIn to disarm it. Start caches the scale and
 * then calls AfterStart for subclasses. With noVisual false, pressing shows buttonPush, or shrinks
 * the button to 95%, so a scale of 2 becomes 1.9.
 */
using UnityEngine;

public class ButtonClicked : MonoBehaviour{
	
	protected int click=0;
	public bool noVisual = true;
	public GameObject buttonPush;
	
	protected Vector3 initialScale;
	
	
	public virtual void AfterStart(){}
	
	public virtual void Start(){
		initialScale = transform.localScale;
		
		
		if(buttonPush!=null)buttonPush.active = false;
		
		AfterStart();
		
	}
	
	
	public virtual void clickIn(){
		if(click==1)action();
		releaseIn();
	}
	
	public virtual void pressIn(){
		if(noVisual==false){
			
			if(buttonPush!=null)
			buttonPush.active = true;
			else
			transform.localScale = new Vector3(initialScale.x*0.95f,initialScale.y*0.95f,initialScale.z*0.95f);
			
		}
		click=1;
	}
	public virtual void releaseIn(){
		if(noVisual==false){
			
			if(buttonPush!=null)
			buttonPush.active = false;
			else transform.localScale = initialScale;
		}
		click=0;
	}
	public virtual void action(){
		
	}
}
