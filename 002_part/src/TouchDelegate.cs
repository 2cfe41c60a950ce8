/*
 * Serves as the base for gesture receivers. On Start, if setAsDelegate is true, it finds the
 * controller by tag, trying ControllerUpdateTagOriginal before ControllerUpdateTag, registers
 * itself there and pushes its own click and swipe thresholds. The callbacks do nothing here, and
 * subclasses override them.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchDelegate : MonoBehaviour
{
	public bool setAsDelegate = true;
	public float REACTION_CLICK = 0.5f;
	public float REACTION_SWIPE = 200f;
    
	/// <summary>
	/// Forces registration even if setAsDelegate was cleared. Because setDelegate replaces the
	/// previous delegate, the last one to register receives all gestures.
	/// </summary>
	public virtual void  SetAndStart ()
	{
		setAsDelegate = true;
		Start();
	}
	
	public virtual void  Start ()
	{
        if (setAsDelegate)
		{
			GameObject controller = GameObject.FindWithTag("ControllerUpdateTagOriginal");
			if (controller == null)
				 controller = GameObject.FindWithTag("ControllerUpdateTag");
			TouchController scriptController = (TouchController)controller.GetComponent("TouchController");
			scriptController.setDelegate(gameObject);
			scriptController.REACTION_SWIPE = REACTION_SWIPE;
			scriptController.REACTION_CLICK = REACTION_CLICK;
        }
	}
	
	public virtual void  releaseNoClick ( GameObject obj  )
	{
	}
	
	public virtual void  releaseWithClick ( GameObject obj  )
	{
	}
	
	public virtual void  press ( GameObject obj  )
	{
	}
	
	public virtual void  swipe ( GameObject obj , Vector3 initialPosition , Vector3 newPosition , float diffTime  )
	{
	}
	
	public virtual void  pinch ( GameObject obj , Vector3 oldPosition1 , Vector3 oldPosition2 , Vector3 newPosition1 , Vector3 newPosition2  )
	{
	}
}
