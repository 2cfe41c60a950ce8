/*
 * Moves the object through an endless chain of iTween moves to points from a shared position
 * manager, because each move's completion callback starts the next one. It reports the first touch
 * that ends during a round to a delegate. enterField needs positionManager and delegate_ set
 * first, as FlyMaker does. pause and resume freeze the move while shrinking or regrowing the
 * object; slowDown stops all its tweens and ends the chain.
 */
using UnityEngine;
using System.Collections;

public class Finger
{
	public Touch touch;
	public System.Collections.ArrayList colliders = new System.Collections.ArrayList();
	public bool moved;
}

public class Fly : MonoBehaviour {	
	public FlyType type;
	public FlyPositionManager positionManager;
	public FlyDelegate delegate_;
	public GameObject touchedBg;	
	public GameObject highlight;
	public bool touched = false;
	
	private GameObject highlightObj;
	private int levelNum;
	private int flyNum;
	
	public static float FLY_Y = 0.01f;
    /* max x=0.4 */
    public static float MIN_X = -0.4f;
    public static float MAX_X = 0.4f;
    /* max z=0.4 */
    public static float MIN_Z = -0.4f;
    public static float MAX_Z = 0.4f;

	public virtual void enterField( int lvlNum, int flyNumber )
	{
		levelNum = lvlNum;
		flyNum = flyNumber;
		touched = false;
		
		// Plays the fly animation at 100 times normal speed; slowDown sets it back to 1.
		gameObject.animation["fly"].speed = 100.00f;
		gameObject.animation.Play("fly");
		
		// get angle
		float angle = UnityEngine.Random.value * 360 * Mathf.Deg2Rad;

        /* position in a circle */
        transform.localPosition = new Vector3( Mathf.Cos(angle), FLY_Y, Mathf.Sin(angle) );		
				
		// The start set above is a random point on the unit circle at height FLY_Y; for an angle
		// of 90° that is (0, 0.01, 1).
		flyNextPoint();
	}
	
	public virtual void flyNextPoint()
	{
		Vector3 nextPoint = positionManager.getPosition( levelNum, flyNum );
		
		Hashtable args = new Hashtable();

		// Using speed rather than time means a longer hop takes longer.
		args.Add("speed",0.5f);
		args.Add("position",nextPoint);
		args.Add("oncomplete", "moveToNextPointCompleted");
		args.Add("oncompletetarget", gameObject );
		args.Add("islocal", true );
		args.Add("orienttopath", true );
		iTween.MoveTo( gameObject, args );
	}
	
	/// <summary>
	/// iTween calls this by name on oncompletetarget, so renaming it breaks the move chain.
	/// </summary>
	public void moveToNextPointCompleted()
	{
		flyNextPoint();
	}

	public void slowDown()
	{
		// Stopping every tween on the object means no oncomplete fires, so the fly stays where it
		// is.
		iTween.Stop( this.gameObject ); 
		gameObject.animation["fly"].speed = 1f;
	}
	
	public void pause()
	{
		// Only moveTo is paused, so the ScaleTo started next still runs.
		iTween.Pause( gameObject, "moveTo" ); 
		
		Hashtable args = new Hashtable();
		args.Add("time", 0.5f );
		args.Add("scale",Vector3.zero);
		args.Add("easetype", iTween.EaseType.easeInBack );
		iTween.ScaleTo( this.gameObject, args);
	}
	
	public void resume()
	{
		iTween.Resume( this.gameObject, "moveTo" );
		
		Hashtable args = new Hashtable();
		args.Add("time", 0.5f );
		args.Add("scale",Vector3.one);
		args.Add("easetype", iTween.EaseType.easeOutBack );
		iTween.ScaleTo( this.gameObject, args );
	}
				
	public void showHighlight()
	{
		highlightObj = (GameObject)Instantiate(highlight);
		highlightObj.SetActiveRecursively(true);
		highlightObj.transform.parent  = transform;
		highlightObj.transform.localPosition = new Vector3(0,-0.03f, 0);
		highlightObj.transform.localRotation = Quaternion.identity;
	}

	void FingerMove(Touch evt)
	{
	}
	
	void FingerBegin(Touch evt)
	{
	}

	void FingerEnd(Touch evt)
	{
		if ( KarateBaz.state != KarateBazState.InRound) return;		
		
		// The flag lets the delegate hear of each fly at most once until enterField clears it.
		if ( touched == false )
		{
			touched = true;			
			delegate_.flyTouched( this );
			
			GameObject bg = (GameObject)Instantiate( touchedBg );
			bg.SetActiveRecursively(true);
			// Restoring the template's local position after parenting puts the marker at that
			// offset from the fly.
			Vector3 origPos = bg.transform.localPosition;
			bg.transform.parent = transform;
			bg.transform.localPosition = origPos;
			bg.transform.localRotation = Quaternion.identity;
			
			if ( highlightObj != null )
			{
				Destroy( highlightObj );
			}
		}
	}
	
	void FingerCancel(Touch evt)
	{
		
	}
}
