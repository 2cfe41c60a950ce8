/*
 * Three touch-driven behaviours that move an object in the x/y plane relative to an axis-aligned
 * world box. Each one subscribes in Start to the one-finger and two-finger events of the required
 * TouchableBehavior, and turns a two-finger gesture into a single touch at the midpoint. The two
 * drag classes record an offset at Began, move the object on Moved, and on Ended or Canceled
 * either snap it back, tween it back, or launch a timed deceleration coroutine. DragInBoxBehaviour
 * keeps its collider covering the box, while DragOutBoxBehaviour keeps the collider inside it.
 * InBoxBehaviour only slides the object back toward the box when a finger lifts. All coroutines
 * step about every 0.01 s and measure progress from Time.time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// RequireComponent guarantees the TouchableBehavior that Start fetches with GetComponent and
/// subscribes to.
/// </summary>
[RequireComponent (typeof(TouchableBehavior))]
public class DragInBoxBehaviour : MonoBehaviour
{   
    /// <summary>
    /// Offset from the touch's world point to the object, set at Began and rebased after every
    /// clamped move, so the object follows again at once when the finger comes back from past a
    /// limit.
    /// </summary>
    private Vector3 distanceToCenter;
    public Camera cameraReference;
    
    /// <summary>
    /// When true, release restores the local position captured in Start, and deceleration is
    /// skipped.
    /// </summary>
    public bool returnToStartPosition;
    /// <summary>
    /// Radius of the sphere collider that Start adds; it is enabled only between Began and release.
    /// </summary>
    public float dragColliderRadius;
    
    private Vector3 startPosition;
    /// <summary>
    /// True between Began and release; Moved samples are ignored while it is false.
    /// </summary>
    private bool began;
    
    private SphereCollider dragCollider;
    public bool decelerationOnX = true;
    public float factorDeceleration = 1f;
    
    /// <summary>
    /// World-space box, compared against transform.position, that the BoxCollider's extent is kept
    /// covering; OnDrawGizmos draws it.
    /// </summary>
    public Vector3 center;
    public Vector3 size;
    
    //DECELERATION
    private List<Vector3> lista;
    /// <summary>
    /// Holds one more time stamp than lista holds displacements, because the Began time opens the
    /// first interval; at release the stamps are turned into intervals.
    /// </summary>
    private List<float> listTime; 
    /// <summary>
    /// Prevents a second deceleration from starting; it is cleared at Began and when the
    /// Deceleration coroutine finishes.
    /// </summary>
    private bool isDeceleration;
    public bool deceleration;
    public bool decelerationOnY;
    /// <summary>
    /// Depth of the object along the camera's forward axis, recomputed on every Began and Moved
    /// sample.
    /// </summary>
    private float cameraDistance;
    
    #region Events
    internal delegate void DragAction(DragInBoxBehaviour dragBehaviour, TouchSample touch);
    
    internal event DragAction BeginDragEvent;
    internal event DragAction MoveDragEvent;
    internal event DragAction EndDragEvent;
    #endregion
    
    // Use this for initialization
    void Start () {
        // Falls back to the main camera when none was assigned in the inspector.
        if(cameraReference == null) cameraReference = Camera.mainCamera;
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent += OneFingerFunction;
        touchable.TwoFingersEvent += TwoFingersFunction;
        
        startPosition = gameObject.transform.localPosition;

        // The collider is added at runtime and stays disabled until a drag begins.
        dragCollider = gameObject.AddComponent<SphereCollider>();
        dragCollider.radius = dragColliderRadius;
        dragCollider.enabled = false;
    }

    /// <summary>
    /// Collapses two touches into one sample at their midpoint and forwards it to the one-finger
    /// handler.
    /// </summary>
    private void TwoFingersFunction(TouchSample[] touches)
    {
        TouchSample nuovo = touches[0];
        nuovo.position.x = (nuovo.position.x + touches[1].position.x)/2f;
        nuovo.position.y = (nuovo.position.y + touches[1].position.y)/2f;
        // The result is Began only when both fingers begin together, Ended when either lifts or
        // cancels, and Moved in every other case, including when one finger is stationary.
        if(touches[0].phase == TouchPhase.Began && touches[1].phase == TouchPhase.Began)
        {
            nuovo.phase = TouchPhase.Began;
        }
        else if(touches[0].phase == TouchPhase.Canceled || touches[1].phase == TouchPhase.Canceled
           || touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Ended )
        {
            nuovo.phase = TouchPhase.Ended; 
        }
        else
        {
            nuovo.phase = TouchPhase.Moved;
        }
        // Element 0 of the caller's array is overwritten, because OneFingerFunction reads only
        // index 0.
        touches[0] = nuovo;

        OneFingerFunction(touches);
    }
    
    private void OneFingerFunction(TouchSample[] touches){
        TouchSample touch = touches[0];
        
        if(touch.phase == TouchPhase.Began)
        {
            // Stops any running deceleration or goToPosition tween, so the finger takes over from
            // wherever the object currently is.
            StopAllCoroutines();
            began = true;
            
            isDeceleration = false;
            lista = new List<Vector3>();
            listTime = new List<float>();
            listTime.Add(Time.time);
            
            // The camera-to-object depth along the camera's forward, which ScreenToWorldPoint
            // needs as z.
            Vector3 cameraToObject = transform.position - cameraReference.transform.position;
            // Example: a camera at (0,0,-10) looking along +z and an object at the origin give 10,
            // so the touch is unprojected onto the plane at the object's depth.
            cameraDistance = Vector3.Dot(cameraToObject, cameraReference.transform.forward);

            Vector3 touchPosi = cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance));
            distanceToCenter = gameObject.transform.position - touchPosi;
            
            dragCollider.enabled = true;
            SendAction(BeginDragEvent, touch);
        }
        
        // Without the began guard, a Moved sample that arrives after a release would use a null
        // lista.
        if(began && touch.phase == TouchPhase.Moved)
        {
            Vector3 cameraToObject = transform.position - cameraReference.transform.position;
            cameraDistance = Vector3.Dot(cameraToObject, cameraReference.transform.forward);
            
            Vector3 touchPosition = cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance));
            Vector3 newPosition = distanceToCenter + touchPosition;
            // z is zeroed for the clamping and restored at the end of the step from the current z,
            // so dragging never changes depth.
            newPosition.z = 0;

            //checkcolliders pos
            
            BoxCollider myCollider = (BoxCollider) collider;
            

            
            // Covering rule on x: if the collider's right edge (position plus collider center plus
            // half its size) lies left of the box's right edge, the right edges are aligned;
            // otherwise, if its left edge lies right of the box's left edge, the left edges are
            // aligned. Example: a box at 0 with size 10 and a collider of size 20 centered at 0; x
            // = -6 puts the right edge at 4 < 5, so x becomes 5 - 10 = -5.
            if(newPosition.x+myCollider.center.x+myCollider.size.x/2 < center.x+size.x/2 )
            {
                newPosition.x = center.x + size.x/2-myCollider.size.x/2-myCollider.center.x;
            }
            else if(newPosition.x+myCollider.center.x-myCollider.size.x/2 > center.x-size.x/2)
            {
                newPosition.x = center.x - size.x/2+myCollider.size.x/2-myCollider.center.x;
            }

            // Same covering rule on y, applied to the top and bottom edges.
            if( newPosition.y+myCollider.center.y+myCollider.size.y/2 < center.y+size.y/2 )
            {
                newPosition.y = center.y + size.y/2-myCollider.size.y/2-myCollider.center.y;
            }
            else if( newPosition.y+myCollider.center.y-myCollider.size.y/2 > center.y-size.y/2)
            {
                newPosition.y = center.y - size.y/2+myCollider.size.y/2-myCollider.center.y;
            }
            
            //formula
            distanceToCenter = newPosition - touchPosition;

            if(deceleration)
            {
                // Stores the displacement applied in this step; once more than 10 are stored, the
                // oldest entry is dropped from both lists, leaving 10 moves and 11 stamps.
                lista.Add(newPosition - transform.position);
                listTime.Add(Time.time);
                if(lista.Count > 10)
                {
                    lista.RemoveAt(0);
                    listTime.RemoveAt(0);
                }

                
            }
            newPosition.z = transform.position.z;
            
            transform.position = newPosition;
            
            SendAction(MoveDragEvent, touch);
        }  
        
        // The release path runs for both Ended and Canceled.
        if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
        {
            began = false;
            if(returnToStartPosition)
            {
                // Returning to the start position takes precedence over deceleration.
                gameObject.transform.localPosition = startPosition;
            }
            else if(deceleration)
            {
                if( !isDeceleration)
                {
                    isDeceleration = true;

                    // At least two stamps and two displacements are needed, so a drag with a
                    // single move never gets inertia.
                    if(lista != null && listTime != null && listTime.Count >1 && lista.Count > 1 && deceleration)
                    {

                        //FORMULA DECELARAZIONE COSTANTE
                        int count = listTime.Count;
                        // Appends the gaps between consecutive stamps, and RemoveRange then drops
                        // the original stamps, leaving count-1 intervals aligned index by index
                        // with lista. Example: stamps [0, 0.02, 0.05] become [0.02, 0.03].
                        for(int i=0;i<count-1;i++)
                        {
                            listTime.Add(listTime[i+1]-listTime[i]);
                        }
                        listTime.RemoveRange(0,count);

                        Vector3 averageDistance = Vector3.zero;
                        // Averages the per-move velocities (displacement over interval) in world
                        // units per second. Example: two moves of (0.2,0,0), each over 0.02 s,
                        // give (10,0,0).
                        for(int i=0;i<10 && i < lista.Count && i < listTime.Count;i++)
                        {
                            averageDistance += lista[i]/ listTime[i];
                        }
                        averageDistance /= lista.Count;
                        
                        
                        if(averageDistance.x != 0 || averageDistance.y != 0)
                        {
                            // Started by name so that StopDeceleration can stop it: Unity's
                            // StopCoroutine(string) only reaches coroutines started with the
                            // string overload.
                            StartCoroutine("Deceleration", averageDistance);
                        }
                        else
                        {
                            isDeceleration = false;
                        }
                    }
                }

            }
            // Both lists are discarded on release; the next Began builds new ones.
            lista = null;
            listTime = null;
            
            dragCollider.enabled = false;
            SendAction(EndDragEvent, touch);
        }
    } 

    /// <summary>
    /// Halts the coroutine without touching isDeceleration, which stays set until the next Began
    /// clears it.
    /// </summary>
    public void StopDeceleration()
    {
        StopCoroutine("Deceleration");
    }

    /// <summary>
    /// Runs for 1/costant seconds, which is 0.5 s when factorDeceleration is 1. As the start and
    /// end comments mark, each step adds an increment that goes from Movement*0.01 toward 0 as the
    /// elapsed fraction rises from 0 to 1. The increments accumulate in localPosition.
    /// </summary>
    public System.Collections.IEnumerator Deceleration(Vector3 Movement)
    {
        float costant = 2*factorDeceleration;
        BoxCollider myCollider = (BoxCollider) collider;
        float oldTime = Time.time;
        // A working copy of the local position accumulates the increments and is written back
        // after each axis.
        Vector3 localPosition = transform.localPosition;
        while( ( (Time.time - oldTime)*costant ) <= 1)
        {            
            if(decelerationOnX)
            {
                //creation of base values
                float increment = Interpolate.Linear(Movement.x*0.01f, //start value
                                                     0, //end value
                                                     (Time.time - oldTime)*costant );

                localPosition.x += increment; 
                
                transform.localPosition = localPosition;
            }
            
            if(decelerationOnY)
            {
               
                
                float increment = Interpolate.Linear(Movement.y*0.01f, //start value
                                                     0, //end value
                                                     (Time.time - oldTime)*costant );
                localPosition.y += increment; 
                
                transform.localPosition = localPosition;
            }
            
            //CheckColliders
            Vector3 newPosition = transform.position;

            
            //X BOUND
            if(newPosition.x+myCollider.center.x+myCollider.size.x/2 < center.x+size.x/2 )
            {
                //BOUND DESTRO
                newPosition.x = center.x + size.x/2-myCollider.size.x/2-myCollider.center.x;
            }
            else if(newPosition.x+myCollider.center.x-myCollider.size.x/2 > center.x-size.x/2)
            {
                //BOUND SINISTRO
                newPosition.x = center.x - size.x/2+myCollider.size.x/2-myCollider.center.x;
            }
            
            //Y BOUND
            if( newPosition.y+myCollider.center.y+myCollider.size.y/2 < center.y+size.y/2 )
            {
                //BOUND  SOTTO
                newPosition.y = center.y + size.y/2-myCollider.size.y/2-myCollider.center.y; 
            }
            else if( newPosition.y+myCollider.center.y-myCollider.size.y/2 > center.y-size.y/2)
            {
                //BOUND SOPRA
                newPosition.y = center.y - size.y/2+myCollider.size.y/2-myCollider.center.y;
            }
            
            if(newPosition != transform.position)
            {
                StartCoroutine(goToPosition(newPosition));
                break;
            }
            // Each wait is at least 0.01 s, so the number of steps depends on the frame rate,
            // while the total duration comes from Time.time.
            yield return new WaitForSeconds(0.01f);
        }
        isDeceleration = false;
    }
    
    /// <summary>
    /// Public one-shot check: it applies the covering clamp to the current position and tweens only
    /// if the position changes.
    /// </summary>
    public void MoveToNearLimit()
    {
        Vector3 newPosition = transform.position;
        
        BoxCollider myCollider = (BoxCollider) collider;

            if(newPosition.x+myCollider.center.x+myCollider.size.x/2 < center.x+size.x/2 )
        {
            //BOUND DESTRO
            newPosition.x = center.x + size.x/2-myCollider.size.x/2-myCollider.center.x;
        }
        else if(newPosition.x+myCollider.center.x-myCollider.size.x/2 > center.x-size.x/2)
        {
            //BOUND SINISTRO
            newPosition.x = center.x - size.x/2+myCollider.size.x/2-myCollider.center.x;
        }
        
        //Y BOUND
        if( newPosition.y+myCollider.center.y+myCollider.size.y/2 < center.y+size.y/2 )
        {
            //BOUND  SOTTO
            newPosition.y = center.y + size.y/2-myCollider.size.y/2-myCollider.center.y; 
        }
         else if( newPosition.y+myCollider.center.y-myCollider.size.y/2 > center.y-size.y/2)
        {
            //BOUND SOPRA
            newPosition.y = center.y - size.y/2+myCollider.size.y/2-myCollider.center.y;
        }
        if(newPosition != transform.position)
        {
            StartCoroutine(goToPosition(newPosition));
        }
    }
    
    /// <summary>
    /// Tweens the world position with EaseOutCubic over 0.25 s (1/4). It then assigns the exact
    /// target, because the last fraction inside the loop can stop short of 1.
    /// </summary>
    System.Collections.IEnumerator goToPosition(Vector3 position)
    {
        float costant = 4f;
        Vector3 nowPosition = transform.position;
        
        float oldTime = Time.time;
        while( ( (Time.time - oldTime)*costant ) <= 1)
        {
            transform.position = Interpolate.Vector3Interpolation( new Interpolate.Interpolation(Interpolate.EaseOutCubic),
                                                                  nowPosition,
                                                                  position,
                                                                  (Time.time - oldTime)*costant);
            yield return new WaitForSeconds(0.01f);
        }
        
        transform.position = position;
    }
    
     /// <summary>
     /// Returns false when the event has no subscribers; the callers here ignore the result.
     /// </summary>
     private bool SendAction (DragAction nextAction, TouchSample touch){
        if (null == nextAction) return false;
        nextAction(this, touch);
        return true;
    }

    /// <summary>
    /// Draws the box in the editor, so center and size can be tuned visually.
    /// </summary>
    void OnDrawGizmos () {
        Gizmos.DrawWireCube (center, size);
    }
}

/// <summary>
/// RequireComponent guarantees the TouchableBehavior that Start subscribes to.
/// </summary>
[RequireComponent (typeof(TouchableBehavior))]
public class DragOutBoxBehaviour : MonoBehaviour
{
    public Camera cameraReference;
    private SphereCollider dragCollider;
    public float dragColliderRadius;
    private bool began;
    private bool isDeceleration;
    /// <summary>
    /// positionList is created with capacity 10 and timeList with capacity 11 at each Began.
    /// </summary>
    private LimitedList<Vector3> positionList;
    private LimitedList<float> timeList;
    private float cameraDistance;
    private Vector3 distanceToCenter;
    /// <summary>
    /// When true, the drag is unconstrained and release tweens the object back inside the box. When
    /// false, each move is clamped, a finger leaving the box cancels the drag, and deceleration may
    /// run.
    /// </summary>
    public bool mayExitBounds;
    /// <summary>
    /// World-space box that the collider's half extents must stay inside; OnDrawGizmos also draws
    /// it.
    /// </summary>
    public Vector3 gizmoCenter;
    public Vector3 gizmoSize;
    public bool deceleration;

    public bool decelerationOnY;
    public bool decelerationOnX = true;
    public float factorDeceleration = 1f;
    /// <summary>
    /// The reciprocal of the goToPosition duration in seconds (2 gives 0.5 s); it is also a
    /// multiplier for the deceleration speed.
    /// </summary>
    public float interpSpeed = 2f;

    #region Events
    internal delegate void DragAction(DragOutBoxBehaviour dragBehaviour, TouchSample touch);

    internal event DragAction BeginDragEvent;
    internal event DragAction MoveDragEvent;
    internal event DragAction EndDragEvent;
    #endregion

    // Use this for initialization
    void Start () 
    {
        // Unity's bool conversion treats a destroyed camera as missing too.
        if(!cameraReference) cameraReference = Camera.mainCamera;
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent += OneFingerFunction;
        touchable.TwoFingersEvent += TwoFingersFunction;
 
        dragCollider = gameObject.AddComponent<SphereCollider>();
        dragCollider.radius = dragColliderRadius;
        dragCollider.enabled = false;
    }

    private void OneFingerFunction(TouchSample[] touches)
    {
        TouchSample touch = touches[0];
 
        if(touch.phase == TouchPhase.Began)
        {
            StopAllCoroutines();
            began = true;

            isDeceleration = false;
            positionList = new LimitedList<Vector3>(10);
            // One stamp more than the moves: the Began stamp measures the first move's interval.
            timeList = new LimitedList<float>(10 + 1);
            timeList.Add(Time.time);

            Vector3 touchPosi = GetTouchWorldPosition(touch);
            distanceToCenter = transform.position - touchPosi;
            
            dragCollider.enabled = true;
 
            SendAction(BeginDragEvent, touch);
        }
        
        if(began && touch.phase == TouchPhase.Moved)
        {
            Vector3 touchPosition = GetTouchWorldPosition(touch);
            Vector3 newPosition = distanceToCenter + touchPosition;
            // Keeps the current depth, so only x and y follow the finger.
            newPosition.z = transform.position.z;

            if(!mayExitBounds)
            {
                CheckPositionConstraints(ref newPosition);

                // A touch leaving the box turns this sample into Canceled. The move below is still
                // applied and MoveDragEvent fires with the Canceled phase, and then the release
                // block runs in this same call.
                if(!IsTouchingWithinBorders(GetTouchWorldPosition(touch)))
                {
                    touch.phase = TouchPhase.Canceled;
                }
            }

            // The offset is rebased onto the clamped position, so the object responds at once when
            // the finger moves back.
            distanceToCenter = newPosition - touchPosition;

            if(deceleration)
            {
                // The displacement is stored after clamping; when mayExitBounds is false,
                // newPosition is already clamped, so the copy is unchanged.
                Vector3 constrainedPosition = newPosition;
                CheckPositionConstraints(ref constrainedPosition);
                positionList.Add(constrainedPosition - transform.position);
                timeList.Add(Time.time);
            }

            transform.position = newPosition;
 
            SendAction(MoveDragEvent, touch);
        }  
        
        if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
        {
            began = false;

            // Tweens the object back into the box. When it is already inside, the tween targets
            // its current position.
            if(mayExitBounds)
            {
                Vector3 currentPos = transform.position;
                CheckPositionConstraints(ref currentPos);
                StartCoroutine(goToPosition(currentPos));
            }
            else if(deceleration)
            {
                if(!isDeceleration)
                {
                    isDeceleration = true;

                    if(positionList != null && timeList != null && timeList.Count >1 && positionList.Count > 1 && deceleration)
                    {
                        //FORMULA DECELARAZIONE COSTANTE
                        int count = timeList.Count;
                        // Replaces each stamp in place with the gap to the next one and removes
                        // the last entry. Example: [1.00, 1.02, 1.05] becomes [0.02, 0.03].
                        for(int i=0;i<count-1;i++)
                        {
                            timeList[i] = timeList[i+1]-timeList[i];
                        }
                        timeList.RemoveAt(count-1);

                        Vector3 averageDistance = Vector3.zero;
                        // The loop is bounded by the capacity and by both counts, so it reads only
                        // paired entries.
                        for (int i = 0; i < timeList.MaxCapacity && i < positionList.Count && i < timeList.Count;i++)
                        {
                            averageDistance += positionList[i]/ timeList[i];
                        }

                        // Example: displacements (0.1,0,0) and (0.3,0,0) over intervals 0.02 and
                        // 0.03 give (5+10)/2 = (7.5,0,0).
                        averageDistance /= positionList.Count;

                        // Skips deceleration for a zero velocity or for NaN components, such as a
                        // zero displacement over a zero interval.
                        if((averageDistance.x != 0 || averageDistance.y != 0) && !float.IsNaN(averageDistance.x) && !float.IsNaN(averageDistance.y))
                        {
                            StartCoroutine(Deceleration(averageDistance));
                        }
                        else
                        {
                            isDeceleration = false;
                        }

                        // The object is clamped into the box as the gesture ends.
                        Vector3 clampedPosition = transform.position;
                        CheckPositionConstraints(ref clampedPosition);
                        transform.position = clampedPosition;
                    }
                }
            }

            positionList = null;
            timeList = null;
            
            dragCollider.enabled = false;

            SendAction(EndDragEvent, touch);
        }
    }

    /// <summary>
    /// Shifts the position so the collider's half-size box (taken around the position, ignoring the
    /// collider's center) lies inside the gizmo box. Example: a box at 0 with size 10, a collider
    /// of size 2, and x = 5 give a right edge of 6 &gt; 5, so x becomes 4.
    /// </summary>
    private void CheckPositionConstraints(ref Vector3 newPosition)
    {
        BoxCollider myCollider = (BoxCollider) collider;

        Vector2 targetColliderExtents = new Vector2(myCollider.size.x * 0.5f, myCollider.size.y * 0.5f);
        Vector2 gizmoColliderExtents = new Vector2(gizmoSize.x * 0.5f, gizmoSize.y * 0.5f);

        float targetMinX = newPosition.x - targetColliderExtents.x;
        float targetMaxX = newPosition.x + targetColliderExtents.x;
        float targetMinY = newPosition.y - targetColliderExtents.y;
        float targetMaxY = newPosition.y + targetColliderExtents.y;
        float gizmoMinX = gizmoCenter.x - gizmoColliderExtents.x;
        float gizmoMaxX = gizmoCenter.x + gizmoColliderExtents.x;
        float gizmoMinY = gizmoCenter.y - gizmoColliderExtents.y;
        float gizmoMaxY = gizmoCenter.y + gizmoColliderExtents.y;


        // The minimum edge is tested first, so when the collider is wider than the box, the left
        // or bottom edges are the ones aligned.
        if(targetMinX < gizmoMinX)
        {
            newPosition.x += (gizmoMinX - targetMinX);
        }
        else if(targetMaxX > gizmoMaxX)
        {
            newPosition.x -= (targetMaxX - gizmoMaxX);
        }

        if(targetMinY < gizmoMinY)
        {
            newPosition.y += (gizmoMinY - targetMinY);
        }
        else if(targetMaxY > gizmoMaxY)
        {
            newPosition.y -= (targetMaxY - gizmoMaxY);
        }
    }

    /// <summary>
    /// Writes the midpoint into touches[0] and forces Ended when either finger lifts or cancels;
    /// otherwise finger 0's phase is kept, so a Began needs finger 0 to begin.
    /// </summary>
    private void TwoFingersFunction(TouchSample[] touches)
    {
        touches[0].position.x = (touches[0].position.x + touches[1].position.x) * 0.5f;
        touches[0].position.y = (touches[0].position.y + touches[1].position.y) * 0.5f;
        if(touches[0].phase == TouchPhase.Canceled || touches[1].phase == TouchPhase.Canceled
           || touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Ended )
        {
            touches[0].phase = TouchPhase.Ended; 
        }
        
        OneFingerFunction(touches);
    }

    private bool SendAction (DragAction nextAction, TouchSample touch)
    {
        if (null == nextAction) return false;
        nextAction(this, touch);
        return true;
    }

    // Gets the touch position converted into the game world coordinate space (and updates
    //  cameraDistance with the object's distance along the camera's forward axis)
    private Vector3 GetTouchWorldPosition(TouchSample touch)
    {
        Vector3 cameraToObject = transform.position - cameraReference.transform.position;
        cameraDistance = Vector3.Dot(cameraToObject, cameraReference.transform.forward);

        return cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance));
    }

    // Returns whether the touch position is within the Gizmos center and limits.
    private bool IsTouchingWithinBorders(Vector3 touchPos)
    {
        Vector2 gizmoColliderExtents = new Vector2(gizmoSize.x * 0.5f, gizmoSize.y * 0.5f);
        
        float gizmoMinX = gizmoCenter.x - gizmoColliderExtents.x;
        float gizmoMaxX = gizmoCenter.x + gizmoColliderExtents.x;
        float gizmoMinY = gizmoCenter.y - gizmoColliderExtents.y;
        float gizmoMaxY = gizmoCenter.y + gizmoColliderExtents.y;

        // The comparisons are strict, so a touch exactly on the border counts as outside and
        // cancels the drag.
        return ((touchPos.x > gizmoMinX && touchPos.x < gizmoMaxX) && (touchPos.y > gizmoMinY && touchPos.y < gizmoMaxY));
    }

    void OnDrawGizmos () {
        Gizmos.DrawWireCube (gizmoCenter, gizmoSize);
    }
    
    // Deceleration stuff is below !
    private System.Collections.IEnumerator Deceleration(Vector3 Movement)
    {
        // The loop lasts 1/(interpSpeed*factorDeceleration) seconds, which is 0.5 s with the
        // defaults.
        float costant = interpSpeed * factorDeceleration;
        float oldTime = Time.time;
        Vector3 localPosition = transform.localPosition;
        while( ( (Time.time - oldTime)*costant ) <= 1)
        {            
            if(decelerationOnX)
            {
                //creation of base values
                float increment = Interpolate.Linear(Movement.x*0.01f, //start value
                                                     0, //end value
                                                     (Time.time - oldTime)*costant );

                // A NaN increment is skipped, so the position is never corrupted.
                if (!float.IsNaN(increment))
                {
                    localPosition.x += increment;
                }

                transform.localPosition = localPosition;
            }
            
            if(decelerationOnY)
            {
                float increment = Interpolate.Linear(Movement.y*0.01f, //start value
                                                     0, //end value
                                                     (Time.time - oldTime)*costant );
                if (!float.IsNaN(increment))
                {
                    localPosition.y += increment; 
                }
                
                transform.localPosition = localPosition;
            }
            
            //CheckColliders
            Vector3 newPosition = transform.position;

            // If the step left the box, a tween to the clamped point takes over and the loop
            // breaks; isDeceleration is still cleared afterwards.
            CheckPositionConstraints(ref newPosition);

            if(newPosition != transform.position)
            {
                StartCoroutine(goToPosition(newPosition));
                break;
            }
            yield return new WaitForSeconds(0.01f);
        }

        isDeceleration = false;
    }
    
    System.Collections.IEnumerator goToPosition(Vector3 position)
    {
        Vector3 nowPosition = transform.position;
        
        float oldTime = Time.time;
        // The tween lasts 1/interpSpeed seconds; the exact target is assigned afterwards in case
        // the last fraction fell short of 1.
        while( ( (Time.time - oldTime)*interpSpeed ) <= 1)
        {
            transform.position = Interpolate.Vector3Interpolation( new Interpolate.Interpolation(Interpolate.EaseOutCubic),
                                                                  nowPosition,
                                                                  position,
                                                                  (Time.time - oldTime)*interpSpeed);
            yield return new WaitForSeconds(0.01f);
        }
        transform.position = position;
    }
}

/// <summary>
/// RequireComponent guarantees the TouchableBehavior whose release events start the return tween.
/// </summary>
[RequireComponent (typeof(TouchableBehavior))]
public class InBoxBehaviour : MonoBehaviour
{
    
    
    /// <summary>
    /// World-space box that the object is slid back toward; OnDrawGizmos draws it.
    /// </summary>
    public Vector3 center;
    public Vector3 size;
    
	// Use this for initialization
	void Start () {
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent += OneFingersFunction;
        touchable.TwoFingersEvent += TwoFingersFunction;
	}

    /// <summary>
    /// While false, releases are ignored, and any running return tween stops at its next loop
    /// check.
    /// </summary>
    public bool unlock = true;
    
    /// <summary>
    /// Only the end of a one-finger gesture acts; other phases pass through untouched.
    /// </summary>
    private void OneFingersFunction(TouchSample[] touches)
    {
        if(unlock)
        {
            if( touches[0].phase == TouchPhase.Canceled || touches[0].phase == TouchPhase.Ended)
            {
                StartCoroutine(returnToNormalPosition());
            }
        }
    }
    
    private void TwoFingersFunction(TouchSample[] touches)
    {
        if(unlock)
        {
            // The release of either finger in a two-finger gesture triggers the return.
            if( touches[0].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled  || touches[1].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Canceled)
            {
                StartCoroutine(returnToNormalPosition());
            }
        }
    }
    
    /// <summary>
    /// Starts a new return tween without stopping one that is already running.
    /// </summary>
    public void StartReturnToNormalPosition()
    {
        StartCoroutine(returnToNormalPosition());
    }

    public void Lock()
    {
        unlock = false;
    }

    public void UnLock()
    {
        unlock = true;
    }

    /// <summary>
    /// Returns where the object would settle for the given position and scale, with z unchanged. On
    /// each axis, a span no larger than the box is centered on it; a larger span moves only far
    /// enough to cover the box. Example: center 0, size 10, scale 20; position 7 yields 5, while
    /// position 3 stays at 3.
    /// </summary>
    public Vector3 GetNormalPositionWithPositionAndScale(Vector3 position, Vector3 scale)
    {
            
        float newPositionX;
        if(scale.x - size.x <= 0)
        {
            newPositionX = center.x - position.x;
        }
        else
        {
            // Mathf.Sign returns 1 for zero, so an object exactly at center takes the positive
            // branch.
            float sign = Mathf.Sign(position.x - center.x);
            newPositionX = (sign)*(Mathf.Abs(size.x/2) +Mathf.Abs(position.x - center.x) - scale.x * 0.5f);
            // A sign flip means the span still covers the box on that side, so no shift is needed.
            if( sign != Mathf.Sign(newPositionX))
            {
                newPositionX = 0;
            }
            // Negated so it becomes an offset pointing back toward the box.
            newPositionX = -newPositionX;
        }
        
        float newPositionY;
        if(scale.y - size.y <= 0)
        {
            newPositionY = center.y - position.y;
        }
        else
        {
            float sign = Mathf.Sign(position.y - center.y);
            newPositionY = (sign)*(Mathf.Abs(size.y/2) +Mathf.Abs(position.y - center.y) - scale.y/2);
            if( sign != Mathf.Sign(newPositionY))
            {
                newPositionY = 0;
            }
            newPositionY = -newPositionY;
        }
        
        return position + new Vector3(newPositionX, newPositionY, 0f);
    }

    /// <summary>
    /// Same per-axis rule as GetNormalPositionWithPositionAndScale, using the world position and
    /// localScale. The resulting offset is added to the local position at the start of the tween.
    /// </summary>
    private System.Collections.IEnumerator returnToNormalPosition()
    {
     
            
            float newPositionX;
            if(transform.localScale.x - size.x <= 0)
            {
                newPositionX = center.x - transform.position.x ;
            }
            else
            {
                float sign = Mathf.Sign(transform.position.x - center.x);
                newPositionX = (sign)*(Mathf.Abs(size.x/2) +Mathf.Abs(transform.position.x - center.x) - transform.localScale.x/2);
                if( sign != Mathf.Sign(newPositionX))
                {
                    newPositionX = 0;
                }
                newPositionX = -newPositionX;
            }
            
            float newPositionY;
            if(transform.localScale.y - size.y <= 0)
            {
                newPositionY = center.y - transform.position.y ;
            }
            else
            {
                float sign = Mathf.Sign(transform.position.y - center.y);
                newPositionY = (sign)*(Mathf.Abs(size.y/2) +Mathf.Abs(transform.position.y - center.y) - transform.localScale.y/2);
                if( sign != Mathf.Sign(newPositionY))
                {
                    newPositionY = 0;
                }
                newPositionY = -newPositionY;
            }
        
        // 5 gives a 0.2 s EaseOutCubic tween.
        float costant = 5f;
        Vector3 nowPosition = transform.localPosition;
        Vector3 newPosition = nowPosition + new Vector3(newPositionX, newPositionY, 0f);
        
        float oldTime = Time.time;
        // Once unlock turns false the loop stops. No final assignment follows the loop, so the
        // object keeps the last interpolated position.
        while( ( (Time.time - oldTime)*costant ) <= 1 && unlock )
        {
        
            transform.localPosition = Interpolate.Vector3Interpolation( new Interpolate.Interpolation(Interpolate.EaseOutCubic),
                                                                  nowPosition,
                                                                  newPosition,
                                                                  (Time.time - oldTime)*costant);
            yield return new WaitForSeconds(0.01f);
        }
    }
    
    void OnDrawGizmos () {
        Gizmos.DrawWireCube (center, size);
    }
}
