/*
 * Sends each batch of touches to the handler registered for that finger count. If that count has
 * no handler, it falls back to the nearest lower count that has one. It keeps the previous batch
 * and handler between calls. When the handler changes and the finger count has grown, the old
 * handler first gets its old touches marked as cancelled, so that it can drop an unfinished
 * gesture.
 */
using UnityEngine;

public class TouchableBehavior : MonoBehaviour
{
    #region events and delegates
    internal delegate void TouchAction(TouchSample[] touchSamples);

    internal event TouchAction OneFingerEvent;
    internal event TouchAction TwoFingersEvent;
    internal event TouchAction ThreeFingersEvent;
    internal event TouchAction FourFingersEvent;
    internal event TouchAction FiveFingersEvent;
    internal event TouchAction SixFingersEvent;
    internal event TouchAction SevenFingersEvent;
    internal event TouchAction EightFingersEvent;
    internal event TouchAction NineFingersEvent;
    internal event TouchAction TenFingersEvent;
    #endregion

    #region variables
    public string InputGroup = "Default";

    /// <summary>
    /// These hold the state of the previous DispatchTouches call and are always set together.
    /// </summary>
    private TouchSample[] lastTouches = null;
    private TouchAction lastAction = null;
    #endregion

    #region public & private methods
    internal void DispatchTouches(TouchSample[] touches)
    {
        TouchAction action = null;
        // Each case falls through to the next lower count. For example, with 3 touches and only
        // TwoFingersEvent and OneFingerEvent subscribed, case 3 finds no handler and jumps to case
        // 2, so TwoFingersEvent receives all three samples. A count of 0 or more than 10 matches
        // no case, so action stays null.
        switch (touches.Length)
        {
            case 10:
                if (TenFingersEvent != null) { action = TenFingersEvent; break; }
                goto case 9;
            case 9:
                if (NineFingersEvent != null) { action = NineFingersEvent; break; }
                goto case 8;
            case 8:
                if (EightFingersEvent != null) { action = EightFingersEvent; break; }
                goto case 7;
            case 7:
                if (SevenFingersEvent != null) { action = SevenFingersEvent; break; }
                goto case 6;
            case 6:
                if (SixFingersEvent != null) { action = SixFingersEvent; break; }
                goto case 5;
            case 5:
                if (FiveFingersEvent != null) { action = FiveFingersEvent; break; }
                goto case 4;
            case 4:
                if (FourFingersEvent != null) { action = FourFingersEvent; break; }
                goto case 3;
            case 3:
                if (ThreeFingersEvent != null) { action = ThreeFingersEvent; break; }
                goto case 2;
            case 2:
                if (TwoFingersEvent != null) { action = TwoFingersEvent; break; }
                goto case 1;
            case 1:
                if (OneFingerEvent != null) { action = OneFingerEvent; break; }
                break;
        }
        //if the event is different and the number of fingers is bigger, then I fake the cancelling of these touches
        if (lastAction != null && lastAction != action && lastTouches.Length < touches.Length)
        {
            // For example, one finger went to OneFingerEvent and now two fingers select
            // TwoFingersEvent. OneFingerEvent first gets its earlier sample with phase Canceled. A
            // drop to a null action with more fingers also triggers this.
            lastAction(CancelTouches(lastTouches));
        }
        // This runs even when action is null. A null action clears lastAction, so the next call
        // cancels nothing.
        lastAction = action;
        lastTouches = touches;
        // Nothing is called when action is null, i.e. no handler at or below this finger count.
        if (action != null)
            action(touches);
    }

    /// <summary>
    /// This logs the fingerId and phase of every touch on this object in a single Debug.Log
    /// message.
    /// </summary>
    private void PrintDebug(TouchSample[] touches) 
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("Touches for: " + gameObject.name + ": \n");
        foreach (TouchSample ts in touches) 
        {
            sb.Append(ts.fingerId + "->" + ts.phase + "  ");
        }
        Debug.Log(sb);
    }

    /// <summary>
    /// This changes the phase of each element in the array it is given and returns that same array.
    /// The array passed in earlier as lastTouches is therefore altered as well.
    /// </summary>
    private TouchSample[] CancelTouches(TouchSample[] touches) 
    {
        Debug.Log("FAKE CANCEL FOR: " + touches.Length);
        for (int j = 0; j < touches.Length; j++)
        {
            touches[j].phase = TouchPhase.Canceled;
        }
        return touches;
    }
    #endregion
}
