using UnityEngine;

/// <summary>
/// Simple script to drag objects using a touch screen.
/// </summary>
[RequireComponent(typeof(TouchableBehavior))] //This behavior needs the simplest touch behavior (to activate touch events).
public class DragBehaviour:MonoBehaviour
{

	#region Inspector Properties
	/// <summary> There is no horizontal movement in this behavior.</summary>
	public bool lockX;
	/// <summary> There is no vertical movement in this behavior.</summary>
	public bool lockY;
	/// <summary> The distance of the drag effect to the center of the object.</summary>
	Vector3 distanceToCenter;
	/// <summary> A reference to the camera used to convert screen points (the main camera if none is set).</summary>
	public Camera cameraReference;
	/// <summary> The object returns to the first position it was when this behavior is activated.</summary>
	public bool returnToStartPosition;
	/// <summary> The radius of the sphere collider that is enabled while dragging.</summary>
	public float dragColliderRadius;


	/// <summary>The BeginDragAction event gets triggered when the initial touch of the drag effect happens and only once per draggin moment.</summary>
	internal event DragAction BeginDragEvent;
	/// <summary>The MoveDragAction event gets triggered when the some movement is done.</summary>
	internal event DragAction MoveDragEvent;
	/// <summary>The EndDragAction event gets triggered when the finger is no longer there..</summary>
	internal event DragAction EndDragEvent;
	#endregion

	#region Internal classes
	/// <summary>
	/// In this event the object that has drag behavior, it's behavior propierties
	/// and the current <see cref="TouchSample"/> are sent to anyone who wants to react.
	/// </summary>
	internal delegate void DragAction(DragBehaviour dragBehaviour,TouchSample touch);
	#endregion

	#region Internal properties
	Vector3 startPosition;
	bool began;
	SphereCollider dragCollider;
	float cameraDistance;
	#endregion

	#region MonoBehavior Methods
	///<summary>
	///Initializes this behavior.
	///</summary>
	void Start()
	{
		//If no camera is referenced, we use the main camera
		if(cameraReference==null)
			cameraReference=Camera.main;
		//Adds this behavior to the OneFingerEvent events of the touch
		TouchableBehavior touchable=GetComponent<TouchableBehavior>();
		touchable.OneFingerEvent+=OneFingerFunction;
		touchable.TwoFingersEvent+=TwoFingersFunction;
		//Makes a note of the actual starting position of the game object.
		startPosition=this.gameObject.transform.localPosition;
		//Creates a sphere collider to use as the effect range.
		dragCollider=this.gameObject.AddComponent<SphereCollider>();
		dragCollider.radius=dragColliderRadius;
		// Stays off until a drag begins, and is switched off again when it ends.
		dragCollider.enabled=false;
	}
	#endregion

	#region Touch methods
	/// <summary>
	/// Process the event of the drag effect with two fingers.
	/// </summary>
	/// <param name="touches">The touches of the user.</param>
	void TwoFingersFunction(TouchSample[] touches)
	{
		//Behave as it was a simple touch
		TouchSample newTouch=touches[0];
		//Calculates the middle point of the two positions
		newTouch.position.x=(newTouch.position.x+touches[1].position.x)/2f;
		newTouch.position.y=(newTouch.position.y+touches[1].position.y)/2f;
		if(touches[0].phase==TouchPhase.Began&&touches[1].phase==TouchPhase.Began)
		{
			// Began only when both fingers land in the same sample. A second finger arriving later
			// gives Moved, so a drag already started by one finger carries on.
			newTouch.phase=TouchPhase.Began;
		}
		else if(touches[0].phase==TouchPhase.Ended||touches[1].phase==TouchPhase.Ended||
			touches[0].phase==TouchPhase.Canceled||touches[1].phase==TouchPhase.Canceled)
		{
			// Lifting or cancelling either finger ends the whole drag.
			newTouch.phase=TouchPhase.Ended;
		}
		else
		{
			newTouch.phase=TouchPhase.Moved;
		}
		// Writes the averaged sample back into the caller's array so OneFingerFunction reads it
		// from index 0.
		touches[0]=newTouch;
		OneFingerFunction(touches);
	}

	void OneFingerFunction(TouchSample[] touches)
	{
		TouchSample touch=touches[0];
		//If began, gets distance and start.
		if(touch.phase==TouchPhase.Began)
		{
			// Moved or Stationary samples are ignored until a Began has set this.
			began=true;
			//Since the camera coodinates are not the games, we calculate the ones that matter
			Vector3 cameraToZPositionDistance=transform.position-cameraReference.transform.position;
			// The depth along the camera's forward, so with forward (0,0,1), an object at z=10 and
			// the camera at z=-10 give a distance of 20.
			cameraDistance=Vector3.Dot(cameraToZPositionDistance,cameraReference.transform.forward);
			//And get the distance.
			Vector3 fingerPosition=cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,cameraDistance));
			//We set the object with the proper distance.
			distanceToCenter=gameObject.transform.position-fingerPosition;
			//Enables the drag collider.
			dragCollider.enabled=true;
			//Act upon the event.
			SendAction(BeginDragEvent,touch);
		}
		//If the drag movement has began carry on.
		if(began)
		{
			//Recalculate if the finger did not forfeit, carry on with the calculations.
			if(touch.phase==TouchPhase.Moved||touch.phase==TouchPhase.Stationary)
			{
				//Since the camera coodinates are not the games, we calculate the ones that matter
				Vector3 cameraToZPositionDistance=transform.position-cameraReference.transform.position;
				// Recomputed on every move so the depth follows the object and camera if either
				// has moved.
				cameraDistance=Vector3.Dot(cameraToZPositionDistance,cameraReference.transform.forward);
				//Move the object.
				Vector3 movePosition=distanceToCenter+cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,cameraDistance));
				if(lockX)
				{
					// Keeps the current world X, so that axis never changes while dragging.
					movePosition.x=transform.position.x;
				}
				if(lockY)
				{
					movePosition.y=transform.position.y;
				}
				transform.position=movePosition;
				//Act upon the event.
				SendAction(MoveDragEvent,touch);
			}
		}
		//End the movement.
		if(touch.phase==TouchPhase.Canceled||touch.phase==TouchPhase.Ended)
		{
			// Cleared so later move samples are ignored until the next Began.
			began=false;
			if(returnToStartPosition)
			{
				// Restores the local position noted in Start, although the drag itself moves the
				// world position.
				this.gameObject.transform.localPosition=startPosition;
			}
			dragCollider.enabled=false; //Disables the drag collider.
			SendAction(EndDragEvent,touch);
		}
	}
	#endregion

	#region Debug & Editor
	/// <summary>
	/// Called when [draw gizmos].
	/// </summary>
	void OnDrawGizmos()
	{
	}
	#endregion

	#region Action methods
	/// <summary>
	/// Sends the action.
	/// </summary>
	/// <param name="nextAction">The next action.</param>
	/// <param name="touch">The touch.</param>
	/// <returns>Whether the action had any listener.</returns>
	bool SendAction(DragAction nextAction,TouchSample touch)
	{
		// Null when nothing has subscribed to the event.
		if(nextAction==null)
			return false;
		nextAction(this,touch);
		return true;
	}
	#endregion
}
