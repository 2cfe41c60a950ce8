/*
 * Replaces the roaming path with one linear five-second crossing. It starts at a random point on
 * an oval at twice the field bounds and ends at the opposite point.
 */
using UnityEngine;
using System.Collections;

public class FlyLadybug  : Fly {
	float endPositionAngle = 0 ;
	public override void enterField( int levelNum, int flyNumber )
	{				
		touched = false;
		
		gameObject.animation["fly"].speed = 100.00f;
		gameObject.animation.Play("fly");
		
		// The angle lies within 45° of the +x or -x axis. At 30° the ladybug starts at (0.69,
		// 0.01, 0.4) and ends at -150°, which is (-0.69, 0.01, -0.4).
		float angle = (UnityEngine.Random.value*90-45+(UnityEngine.Random.value > 0.5f?0:180))*Mathf.Deg2Rad;
		endPositionAngle= angle - Mathf.PI;
        /* 2x Fly.MAX_X */
		transform.localPosition = new Vector3(Mathf.Cos(angle)*(Fly.MAX_X*2), Fly.FLY_Y,Mathf.Sin(angle)*(Fly.MAX_Z*2));
				
		flyNextPoint();
	}
	
	public override void flyNextPoint()
	{
		Hashtable args = new Hashtable();
		args.Add("time",5.0f);
		args.Add("position", new Vector3(Mathf.Cos(endPositionAngle)*(MAX_X*2), FLY_Y,Mathf.Sin(endPositionAngle)*(MAX_Z*2)));
		args.Add("oncomplete", "moveToNextRandomPointCompleted");
		args.Add("oncompletetarget", gameObject );
		args.Add("islocal", true );
		args.Add("easetype", iTween.EaseType.linear);
		args.Add("orienttopath", true );
		iTween.MoveTo( gameObject, args );
	}
}
