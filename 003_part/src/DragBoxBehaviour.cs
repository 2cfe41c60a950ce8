using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Represents a drag object. Allow you to drag an image based on your relation with a 'gizmo box'
/// </summary>
[RequireComponent(typeof(TouchableBehavior))]
public class DragBoxBehaviour : MonoBehaviour {

    /// <summary>
    /// Delegate representing a drag action. 
    /// Used in the OnTouch events.
    /// </summary>
    /// <param name="dragBehaviour">The reference to the object which raised the action</param>
    /// <param name="touch">Point within world space which had the touch interaction</param>
    internal delegate void DragAction(MonoBehaviour dragBehaviour, TouchSample touch);

    /// <summary>
    /// The camera reference which used to get/set the 3D position on screen.
    /// </summary>
    public Camera cameraReference = null;

    /// <summary>
    /// The collider's size.
    /// </summary>
    public float dragColliderRadius;

    /// <summary>
    /// Indicates if the object has deceleration after the drag end.
    /// </summary>
    public bool deceleration;

    /// <summary>
    /// The gizmoCenter from which the Drag operation will operate the position. 
    /// </summary>
    [SerializeField]
    private Vector3 gizmoCenter;

    /// <summary>
    /// Size of the Gizmo Square from which the Drag operation will operate.
    /// </summary>
    [SerializeField]
    private Vector3 gizmoSize;

    /// <summary>
    /// Indicates if the item will return to the start position after the drag ends.
    /// </summary>
    [SerializeField]
    private bool returnToStartPosition = false;

    /// <summary>
    /// Gets or sets a value indicating if the item is auto-centered on X axis inside the box on drag ends.
    /// </summary>
    /// <value><c>true</c> if is centered on the X axis; otherwise, <c>false</c>.</value>
    [SerializeField]
    private bool centerX;

    /// <summary>
    /// Gets or sets a value indicating if the item is auto-centered on Y axis inside the box on drag ends.
    /// </summary>
    /// <value><c>true</c> if is centered on the Y axis; otherwise, <c>false</c>.</value>
    [SerializeField]
    private bool centerY;

    /// <summary>
    /// Cached by ScreenToWorldTouchPosition on each conversion.
    /// </summary>
    private float cameraDistance;

    /// <summary>
    /// The vector distance to the item's center (considering the pivot).
    /// </summary>
    private Vector3 distanceToCenter;

    /// <summary>
    /// The sphere's collider.
    /// </summary>
    private SphereCollider dragCollider;

    /// <summary>
    /// Indicates if the initial touch has been on the item (when it starts).
    /// </summary>
    private bool movStartWithinItem;

    /// <summary>
    /// Indicates if the object is on deceleration.
    /// </summary>
    private bool isDeceleration = false;

    /// <summary>
    /// A list of the distance' sizes in Vector3 representing the current speed after the drag ends.
    /// </summary>
    private LimitedList<Vector3> positionList;

    /// <summary>
    /// List of distances between the touches.
    /// Used for calculate the moeviment's deceleration
    /// </summary>
    private LimitedList<float> timeList;

    /// <summary>
    /// The initial position of the object.
    /// </summary>
    public Vector3 startPosition;

    /// <summary>
    /// Indicates if the object has deceleration on its X axis.
    /// </summary>
    public bool decelerationOnX = true;

    /// <summary>
    /// Indicates if the object has deceleration on its Y axis.
    /// </summary>
    public bool decelerationOnY = false;

    /// <summary>
    /// Indicates if the object can be moved.
    /// </summary>
    public bool mayMove = true;

    /// <summary>
    /// Indicates if the object can be moved on its X axis.
    /// </summary>
    public bool mayMoveOnX = true;

    /// <summary>
    /// Indicates if the object can be moved on its Y axis.
    /// </summary>
    public bool mayMoveOnY = true;

    /// <summary>
    /// Indicates if the object can exits the bounds
    /// </summary>
    public bool mayExitBounds = true;

    /// <summary>
    /// The friction (acceleration) of the object's deceleration.
    /// </summary>
    public float decelFriction = 0.5f;

    /// <summary>
    /// Time without movement (in seconds) for lock after the movement end.
    /// Returns a difference of zero if there were no more movements after this time
    /// </summary>
    public float timeNoMovementForLock = 1;

    /// <summary>
    /// The animation time (in seconds).
    /// </summary>
    private float animationTime = 0.5f;

#region Properties
    /// <summary>
    /// Gets or sets the gizmo box center.
    /// </summary>
    /// <value>The gizmo box center.</value>
    public Vector3 GizmoCenter {
        get {
            return gizmoCenter;
        }
        set {
            gizmoCenter = value;
        }

    }

    /// <summary>
    /// Gets or sets the gizmo box size.
    /// </summary>
    /// <value>The gizmo box size.</value>
    public Vector3 GizmoSize {
        get {
            return gizmoSize;
        }
        set {
            gizmoSize = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating if the item will return to the start position after the drag ends..
    /// </summary>
    /// <value><c>true</c> if will return to the start position; otherwise, <c>false</c>.</value>
    public bool ReturnToStartPosition {
        get {
            return returnToStartPosition;
        }
        set {
            if (returnToStartPosition != value) {
                // Any change of the flag, including switching it off, animates the item back to
                // startPosition.
                StartCoroutine(GoToPosition(startPosition));
            }

            returnToStartPosition = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating if the item is auto-centered on X axis inside the box on drag ends.
    /// </summary>
    /// <value><c>true</c> if is centered on the X axis; otherwise, <c>false</c>.</value>
    public bool CenterX {
        get {
            return centerX;
        }
        set {
            centerX = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating if the item is auto-centered on Y axis inside the box on drag ends.
    /// </summary>
    /// <value><c>true</c> if is centered on the Y axis; otherwise, <c>false</c>.</value>
    public bool CenterY {
        get {
            return centerY;
        }
        set {
            centerY = value;
        }
    }
#endregion

#region Events

    /// <summary>
    /// Action called when the 'begin' event is called
    /// </summary>
    internal event DragAction BeginDragEvent;

    /// <summary>
    /// Action called when the 'move' event is called
    /// </summary>
    internal event DragAction MoveDragEvent;

    /// <summary>
    /// Action called when the 'end' event is called
    /// </summary>
    internal event DragAction EndDragEvent;
#endregion

    void Start() {
        if (!cameraReference) {
            cameraReference = Camera.mainCamera;
        }
        
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent += OneFingerFunction;
        touchable.TwoFingersEvent += TwoFingersFunction;

        // Added at runtime and kept disabled except while a drag is in progress, between
        // StartTouchPhase and StopTouchPhase.
        dragCollider = gameObject.AddComponent<SphereCollider>();
        dragCollider.radius = dragColliderRadius;
        dragCollider.enabled = false;

        // Captured after the scene places the item; ReturnToStartPosition animates back here.
        startPosition = transform.position;
    }

    private void TwoFingersFunction(TouchSample[] touches) {
        // Two fingers are treated as one touch at their midpoint, written into the first sample.
        touches[0].position.x = (touches[0].position.x + touches[1].position.x) * 0.5f;
        touches[0].position.y = (touches[0].position.y + touches[1].position.y) * 0.5f;

        // If either finger lifts or is cancelled, the combined drag ends.
        if (touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Ended
            || touches[0].phase == TouchPhase.Canceled || touches[1].phase == TouchPhase.Canceled) {
            touches[0].phase = TouchPhase.Ended;
        }

        OneFingerFunction(touches);
    }

    private void OneFingerFunction(TouchSample[] touches) {
        if (!mayMove) 
            return;

        switch (touches[0].phase) {
            case TouchPhase.Began:
                StartTouchPhase(touches[0]);
                break;
            case TouchPhase.Moved:
                // Moves and ends are ignored unless a drag began on this item, so stray phases do
                // nothing.
                if (movStartWithinItem) {
                    MoveTouch(touches[0]);
                }
                break;
            case TouchPhase.Canceled:
            case TouchPhase.Ended:
                if (movStartWithinItem) {
                    StopTouchPhase(touches[0]);
                }
                break;
        }
    }



    private void StartTouchPhase(TouchSample touch) {

        // Stops any running deceleration or return animation so it does not fight the new drag.
        StopAllCoroutines();
        movStartWithinItem = true;

        isDeceleration = false;

        positionList = new LimitedList<Vector3>(10);
        // The time list holds one more entry than the position list because the first timestamp is
        // stored at touch start with no matching movement.
        timeList = new LimitedList<float>(10 + 1);

        if (deceleration) {
            timeList.Add(Time.time);
        }

        // Keeps the offset between the item and the finger so the item does not jump to centre on
        // the touch.
        distanceToCenter = transform.position - ScreenToWorldTouchPosition(touch);

		dragCollider.enabled = true;

		SendAction(BeginDragEvent, touch);
    }

    private void MoveTouch(TouchSample touch) {

        Vector3 touchPosition = ScreenToWorldTouchPosition(touch);
        Vector3 tempPos = distanceToCenter + touchPosition;
        // Dragging only changes X and Y; depth stays as it is.
        tempPos.z = transform.position.z;

		if (!mayMoveOnX) {
			tempPos.x = transform.position.x;
		}

		if (!mayMoveOnY) {
			tempPos.y = transform.position.y;
		}

        Vector3 displacement;

        if (!mayExitBounds) {
            CheckPositionConstraints(ref tempPos);

            // Ends the drag once the finger leaves both the box and the item, unless the item is
            // larger than the box on both axes.
            if (!IsTouchingWithinBorders(ScreenToWorldTouchPosition(touch)) && !IsItemBiggerThanGizmo()) {
                StopTouchPhase(touch);
                return;
            }  
        } 

        // Recomputed after clamping so the finger-to-item offset follows the constrained position.
        distanceToCenter = tempPos - touchPosition;
        
        if (deceleration) {
            // Per-move displacement, stored with its timestamp to estimate release velocity.
            displacement = tempPos - transform.position;
            
            if (positionList.Count == positionList.MaxCapacity) {
                positionList.RemoveAt(0);
            }

            if (timeList.Count == timeList.MaxCapacity) {
                timeList.RemoveAt(0);
            }

            positionList.Add(displacement);
            timeList.Add(Time.time);
        }

        transform.position = tempPos;

        SendAction(MoveDragEvent, touch);
    }

    private void StopTouchPhase(TouchSample touch) {
        movStartWithinItem = false;

        if (deceleration) {

            // A release more than timeNoMovementForLock seconds after the last move discards the
            // samples so no inertia is applied.
            if (timeList.Count == 0 || Time.time - timeList[timeList.Count - 1] > timeNoMovementForLock) {
                positionList.RemoveRange(0, positionList.Count);
                timeList.RemoveRange(0, timeList.Count);

            } else {

                if (positionList.Count == positionList.MaxCapacity) {
                    positionList.RemoveAt(0);
                }

                if (timeList.Count == timeList.MaxCapacity) {
                    timeList.RemoveAt(0);
                }

                // A zero displacement at release time adds the pause before lifting to the time
                // total, lowering the average speed.
                positionList.Add(Vector3.zero);
                timeList.Add(Time.time);
            }
        }

        if (returnToStartPosition) {
            StartCoroutine(GoToPosition(startPosition));
        } else if (deceleration) {

            if (positionList != null && timeList != null
                && timeList.Count > 1 && positionList.Count > 1 && deceleration) {
                isDeceleration = true;

                int count = timeList.Count;
                LimitedList<float> intervals = new LimitedList<float>(10 + 1);

                // Converts timestamps into intervals; n timestamps give n-1 intervals aligned with
                // the displacement samples.
                for (int i = 0; i < count - 1; i++) {
                    intervals.Add(timeList[i + 1] - timeList[i]);
                }

                timeList = intervals;

                Vector3 average = Vector3.zero;

                float totalTime = 0;
                for (int i = 0; i < positionList.Count && i < timeList.Count; i++) {
                    // Zero-length intervals are skipped so two moves in one frame do not count as
                    // infinite speed.
                    if(timeList[i] != 0.0f) {
                        average += positionList[i];
                        totalTime += timeList[i];
                    }
                }

                // Total distance over total time, for example displacements of 0.2 and 0.1 over
                // 0.05 s each give 3 units per second.
                average /= totalTime;

                // A glide starts on a non-zero speed whose axes are both numbers.
                if ((average.x != 0 || average.y != 0) && !float.IsNaN(average.x) && !float.IsNaN(average.y)) {
                    StartCoroutine(Deceleration(average));
                } else {
                    isDeceleration = false;
                }

            } else {
                isDeceleration = false;
            }
        }

        // Settles the item into the constraints only when no other animation is about to move it.
        if (mayExitBounds && !isDeceleration && !returnToStartPosition) {
            UpdatePosition();
        }

        // The sample lists are rebuilt on the next touch start.
        positionList = null;
        timeList = null;

        dragCollider.enabled = false;

        SendAction(EndDragEvent, touch);
    }

    private bool SendAction(DragAction dragAction, TouchSample touch) {
        if (dragAction != null) {
            dragAction(this, touch);
            return true;
        }

        return false;
    }

    #region Positioning

    /// <summary>
    /// Convert a touch position (screen, 2D) to the world space (3D)
    /// </summary>
    /// <param name="touch">The touch position.</param>
    private Vector3 ScreenToWorldTouchPosition(TouchSample touch) {
        Vector3 distToRef = transform.position - cameraReference.transform.position;
        // Projects the item-to-camera offset onto the camera's forward axis to get the depth used
        // for ScreenToWorldPoint.
        cameraDistance = Vector3.Dot(distToRef, cameraReference.transform.forward);

        return cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance));
    }

    /// <summary>
    /// Check the position and corrects to the constraint if necessary
    /// </summary>
    /// <param name="newPosition">GameObject's position</param>
    private void CheckPositionConstraints(ref Vector3 newPosition) {

        // Requires the object's collider to be a BoxCollider; its size and centre are used as the
        // item bounds in X and Y.
        BoxCollider boxCollider = collider as BoxCollider;

        Vector2 halfBucketSize = (Vector2)boxCollider.size * 0.5f;
        Vector2 halfGizmoSize = (Vector2)gizmoSize * 0.5f;

        float itemMinX = newPosition.x - halfBucketSize.x + boxCollider.center.x;
        float itemMaxX = newPosition.x + halfBucketSize.x + boxCollider.center.x;
        float itemMinY = newPosition.y - halfBucketSize.y + boxCollider.center.y;
        float itemMaxY = newPosition.y + halfBucketSize.y + boxCollider.center.y;

        float boxMinX = gizmoCenter.x - halfGizmoSize.x;
        float boxMaxX = gizmoCenter.x + halfGizmoSize.x;
        float boxMinY = gizmoCenter.y - halfGizmoSize.y;
        float boxMaxY = gizmoCenter.y + halfGizmoSize.y;

        // An item larger than the box is kept covering it, so no gap shows inside the box; a
        // smaller item is kept inside the box.
        if (boxCollider.size.x > gizmoSize.x) { // item is bigger than gizmo
            if (itemMinX > boxMinX) {
                // item's left border is inside the gizmo -> it will move the item to left
                newPosition.x += boxMinX - itemMinX;
            } else if (itemMaxX < boxMaxX) {
                // item's right border is inside the gizmo -> it will move the item to right
                newPosition.x -= itemMaxX - boxMaxX;
            }
        } else { // item is smaller than box
            if (itemMinX < boxMinX) {
                // gizmo's left border is bigger than the item's -> it will move the item to right
                newPosition.x += boxMinX - itemMinX;
            } else if (itemMaxX > boxMaxX) {
                // gizmo's right border is smaller than the item's -> it will move the item to left
                newPosition.x -= itemMaxX - boxMaxX;
            }
        }

        if (boxCollider.size.y > gizmoSize.y) { // item is bigger than gizmo
            if (itemMinY > boxMinY) {
                // item's bottom border is inside the gizmo -> it will move the item down
                newPosition.y += boxMinY - itemMinY;
            } else if (itemMaxY < boxMaxY) {
                // item's top border is inside the gizmo -> it will move the item up
                newPosition.y -= itemMaxY - boxMaxY;
            }
        } else { // item is smaller than box
            if (itemMinY < boxMinY) {
                // gizmo's bottom border is bigger than the item's -> it will move the item up
                newPosition.y += boxMinY - itemMinY;
            } else if (itemMaxY > boxMaxY) {
                // gizmo's top border is smaller than the item's -> it will move the item down
                newPosition.y -= itemMaxY - boxMaxY;
            }
        }

        if (!mayMoveOnX) {
            newPosition.x = transform.position.x;
        }

        if (!mayMoveOnY) {
            newPosition.y = transform.position.y;
        }

        // Centring overrides both clamping and the axis locks.
        if (centerX) {
            newPosition.x = gizmoCenter.x;
        }

        if (centerY) {
            newPosition.y = gizmoCenter.y;
        }
    }

    /// <summary>
    /// Check if touch is inside the bounds
    /// </summary>
    /// <param name="touchPos">touch coordinates</param>
    private bool IsTouchingWithinBorders(Vector3 touchPos) {

        BoxCollider boxCollider = collider as BoxCollider;

        Vector2 halfItemSize = (Vector2)boxCollider.size * 0.5f;

        float minIX = transform.position.x - halfItemSize.x + boxCollider.center.x;
        float maxIX = transform.position.x + halfItemSize.x + boxCollider.center.x;
        float minIY = transform.position.y - halfItemSize.y + boxCollider.center.y;
        float maxIY = transform.position.y + halfItemSize.y + boxCollider.center.y;

        Vector2 halfGizmoSize = (Vector2)gizmoSize * 0.5f;

        float minBX = gizmoCenter.x - halfGizmoSize.x;
        float maxBX = gizmoCenter.x + halfGizmoSize.x;
        float minBY = gizmoCenter.y - halfGizmoSize.y;
        float maxBY = gizmoCenter.y + halfGizmoSize.y;

        // True when the touch is inside either the box or the item's current bounds.
        return ((touchPos.x > minBX && touchPos.x < maxBX && touchPos.y > minBY && touchPos.y < maxBY)
            || (touchPos.x > minIX && touchPos.x < maxIX && touchPos.y > minIY && touchPos.y < maxIY));
    }

    /// <summary>
    /// Check if the item is bigger than gizmo space
    /// </summary>
    private bool IsItemBiggerThanGizmo() {
        BoxCollider boxCollider = collider as BoxCollider;
        // Needs both axes larger; an item larger on one axis only counts as not bigger.
        return 	gizmoSize.x < boxCollider.size.x && gizmoSize.y < boxCollider.size.y;
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// Gets decelerates on axis
    /// </summary>
    /// <param name="movement">The velocity for the movement (X and Y axis)])</param>
    private IEnumerator Deceleration(Vector2 movement) {
        float timeFrame = 0.01f;
        Vector3 localPosition = transform.localPosition;
        float oldTime = Time.time;

        // Runs for 1/decelFriction seconds; with 0.5 that is 2 seconds, while the per-step move
        // falls linearly to zero.
        while ((Time.time - oldTime) * decelFriction < 1) {

            if (decelerationOnX && mayMoveOnX) {
                // Each step moves by speed times the 0.01 s frame length, scaled down as time
                // passes.
                float increment = Interpolate.Linear(movement.x * timeFrame, 0, (Time.time - oldTime) * decelFriction);

                if (!float.IsNaN(increment)) {
                    localPosition.x += increment;
                }

                transform.localPosition = localPosition;
            }

            if (decelerationOnY && mayMoveOnY) {
                float increment = Interpolate.Linear(movement.y * timeFrame, 0, (Time.time - oldTime) * decelFriction);

                if (!float.IsNaN(increment)) {
                    localPosition.y += increment;
                }

                transform.localPosition = localPosition;
            }

            if (!mayExitBounds) {
                Vector3 boundPos = transform.position;
                CheckPositionConstraints(ref boundPos);

                // Stops early as soon as the constraints would alter the position, then
                // UpdatePosition animates it into bounds.
                if (boundPos != transform.position) {
                    break;
                }
            }

            yield return new WaitForSeconds(timeFrame);
        }

        isDeceleration = false;

        UpdatePosition();
    }

    /// <summary>
    /// Goes to desired position with an animation.
    /// </summary>
    /// <param name="targetPosition">position to go</param>
    private IEnumerator GoToPosition(Vector3 targetPosition) {
        float time = 0;
        Vector3 initPosition = transform.position;

        while (time < animationTime) {
            transform.position = Interpolate.Vector3Interpolation(new Interpolate.Interpolation(Interpolate.EaseOutCubic),
                                                                   initPosition, targetPosition, (time += Time.deltaTime) / animationTime);
            yield return new WaitForEndOfFrame();
        }

    }
    #endregion

    /// <summary>
    /// Draws the gizmo in the editor
    /// </summary>
    private void OnDrawGizmos() {
        Gizmos.DrawWireCube(gizmoCenter, gizmoSize);
    }

    /// <summary>
    /// Updates the object position with animation.
    /// </summary>
    public void UpdatePosition() {
        Vector3 targetPosition = transform.position;

        CheckPositionConstraints(ref targetPosition);
        StartCoroutine(GoToPosition(targetPosition));
    }

}
