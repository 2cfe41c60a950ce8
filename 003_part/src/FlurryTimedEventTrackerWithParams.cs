/*
 * Times eventName from Start until destruction, and starts it with the parameter "sezione" set to
 * param.
 */
using UnityEngine;

public class FlurryTimedEventTrackerWithParams : MonoBehaviour {

    public string eventName;
    public string param;

    void Start()
    {
        FlurryController.instance.StartLogTimedEventWithParams(eventName, "sezione", param);
    }

    void OnDestroy()
    {
        FlurryController.instance.EndLogTimedEvent(eventName);
    }

}
