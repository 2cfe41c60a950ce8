/*
 * Times the eventName event through FlurryController, from this component's Start until its
 * destruction.
 */
using UnityEngine;

public class FlurryTimedEventTracker : MonoBehaviour {

    public string eventName;

    void Start()
    {
        FlurryController.instance.StartLogTimedEvent(eventName);
    }

    void OnDestroy()
    {
        FlurryController.instance.EndLogTimedEvent(eventName);
    }

}
