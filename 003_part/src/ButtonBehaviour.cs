using UnityEngine;
using System;

/// <summary>
/// Represents a button. Executes certain actions depending on the touch (down/up)
/// </summary>
[RequireComponent(typeof(TouchableBehavior))]
public class ButtonBehaviour : MonoBehaviour {

    /// <summary>
    /// Delegate representing a button action. 
    /// Used in the OnTouch events.
    /// </summary>
    /// <param name="buttonBehaviour">The reference to the object which raised the action</param>
    /// <param name="touch">Point within world space which had the touch interaction</param>
    internal delegate void ButtonAction(ButtonBehaviour buttonBehaviour, TouchSample touch);

    /// <summary>
    /// Action when the button is clicked.
    /// </summary>
    internal event ButtonAction ClickButtonEvent;

    /// <summary>
    /// Action when the button is canceled.
    /// </summary>
    internal event ButtonAction CancelButtonEvent;

    /// <summary>
    /// Action when you press the button.
    /// </summary>
    /// <remarks>
    /// Context: If you want to deal with the 'down' effect, do this action.
    /// </remarks>
    internal event ButtonAction PressButtonEvent;

    /// <summary>
    /// Indicates if the reaction time limit is active.
    /// </summary>
    public bool reactionTimeActive;

    /// <summary>
    /// Gets or sets the reaction time.
    /// </summary>
    /// <value>The reaction time in seconds defined as saved.</value>
    /// <remarks>Only count if 'reactionTimeActive' is setted as true.</remarks>
    public float reactionTime = 1;

    /// <summary>
    /// Defines the scale factor.
    /// </summary>
    /// <remarks>Only count if 'scaleEffectActive' is setted as true.</remarks>
    public float scaleFactor = 1;

    /// <summary>
    /// Defines the distance threshold.
    /// </summary>
    /// <remarks>Only count if 'distanceThresholdActive' is setted as true.</remarks>
    public float distanceThreshold = 1;

    /// <summary>
    /// Indicates if the itemButton was pressed.
    /// </summary>
    private bool pressed = false;

    /// <summary>
    /// The last time that you pressed the button something.
    /// </summary>
    private float oldPressTime;

    /// <summary>
    /// Indicates if the button has the 'flat' effect active
    /// </summary>
    public bool scaleEffectActive;

    /// <summary>
    /// Indicates if the distance threshold is active.
    /// </summary>
    public bool distanceThresholdActive;

    /// <summary>
    /// The initial touch which pressed the button.
    /// </summary>
    private TouchSample initialTouch;

    /// <summary>
    /// Indicates if the rollover of the object is active
    /// </summary>
    public bool rolloverImageActive = false;

    /// <summary>
    /// Defines the renderer objects with the 'down' effect inside the layer ButtonPress.
    /// </summary>
    public MeshRenderer[] imagePress;   

    /// <summary>
    /// Defines the renderer objects with the 'normal' appearance inside the layer ButtonNormal.
    /// </summary>
    public MeshRenderer[] imageNormal;

    /// <summary>
    /// Indicates if the 'press' calling is the only state you can use the button
    /// </summary>
    public bool isOnlyPressOn;

    /// <summary>
    /// Indicates if the button has 'enlarge' on touch effect active
    /// </summary>
    public bool enlargeOnTouch;

    /// <summary>
    /// Subscribes once per component lifetime; the handler is never removed here, so the
    /// TouchableBehavior keeps this instance referenced while both exist.
    /// </summary>
    void Start() {
        TouchableBehavior touchable = GetComponent<TouchableBehavior>();
        touchable.OneFingerEvent += OneFingerFunction;

       // Forces the rollover renderers into the normal state at start; scale is left alone because
       // pressed is still false.
       Deselect();
    }

    private void OneFingerFunction(TouchSample[] touch) {
        // With isOnlyPressOn false, a finger that slides onto the button after touching down
        // elsewhere also presses it; with it true, only a Began phase can press.
        if ((!isOnlyPressOn && touch[0].phase == TouchPhase.Moved) || touch[0].phase == TouchPhase.Began) {
            // Guards against a second Select while held, which would multiply the scale by
            // scaleFactor again and overwrite initialTouch.
            if (!pressed) {
                Select(touch[0]);
            }
        }else if (touch[0].phase == TouchPhase.Ended) {
            // An Ended touch always goes through CallAction, even when the button was never
            // pressed, so it then raises the cancel event.
            CallAction(touch[0]);
        }else if(touch[0].phase == TouchPhase.Canceled) {
            Deselect();
            SendAction(CancelButtonEvent, touch[0]);
        }
    }

    private void Select(TouchSample touch) {	

        initialTouch = touch;
        SendAction(PressButtonEvent, touch);

        oldPressTime = Time.time;
        pressed = true;

        if (scaleEffectActive) {
            // Scale is multiplied here and divided back in Deselect; scaleFactor must be non-zero
            // or the restore divides by zero.
            transform.localScale = transform.localScale * scaleFactor;
        }
        if (rolloverImageActive) {
            foreach (MeshRenderer renderer in imagePress) {
                renderer.enabled = true;
            }
            foreach (MeshRenderer renderer in imageNormal) {
                renderer.enabled = false;
            }
        }
    }

    private void Deselect() {
        // Only undo the scale when a press applied it, so repeated Deselect calls leave the scale
        // unchanged.
        if(pressed){
            pressed = false;
            if (scaleEffectActive) {
                transform.localScale = transform.localScale / scaleFactor;
            }
        }
        
        if (rolloverImageActive) {
            foreach (MeshRenderer renderer in imagePress) {
                renderer.enabled = false;
            }
            foreach (MeshRenderer renderer in imageNormal) {
                renderer.enabled = true;
            }
        }
    }

    private void CallAction(TouchSample touch) {
        // Straight-line screen distance from the press point; for example a press at (0,0)
        // released at (3,4) gives 5.
        float distance = Mathf.Pow(Mathf.Pow(touch.position.x - initialTouch.position.x, 2) + Mathf.Pow(touch.position.y - initialTouch.position.y, 2), 1 / 2f);

        // Non-short-circuit operators evaluate every clause; a click requires all limits to pass
        // and a click subscriber to exist, otherwise cancel is raised.
        if (pressed & (!reactionTimeActive || Time.time - oldPressTime < reactionTime) &
                    (!distanceThresholdActive || distance < distanceThreshold) &
                    ClickButtonEvent != null) {
            SendAction(ClickButtonEvent, touch);
        } else {
            SendAction(CancelButtonEvent, touch);
        }
        
        // Deselect runs after the event so handlers still see the pressed scale and images.
        Deselect();
    }

    /// <summary>
    /// Returns whether any handler was invoked; a null event with no subscribers is skipped.
    /// </summary>
    private bool SendAction(ButtonAction nextAction, TouchSample touch){
        if (nextAction != null) {
            nextAction(this, touch);
            return true;
        }

        return false;
    }
}
