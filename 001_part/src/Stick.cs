/*
 * Owns the stick object and relays between KarateBaz and StickBehaviour. The constructor
 * instantiates the stick, holds its break clip on the first frame, attaches StickBehaviour and
 * places the stick at startPosition. StickBehaviour calls the two end methods, which forward to
 * the delegate.
 */
using UnityEngine;
using System.Collections;

public class Stick {

    private GameObject stick;
    private StickBehaviour stickb;

    public Vector3 startPosition;
    public Quaternion startRotation;
    
    public StickDelegate delegate_;
    
    public Stick (StickDelegate d) {
        delegate_ = d;
        
        //create stick
        stick = (GameObject)Object.Instantiate(Resources.Load("stick"));
        stick.animation.Play("break");
        // Speed 0 keeps the clip paused until StickBehaviour sets the speed to 1.
        stick.animation["break"].speed = 0;
        stickb = (StickBehaviour)stick.AddComponent(typeof(StickBehaviour));
        stickb.setStickRef(this);
        
        //initial position
        startPosition = new Vector3(0, 0.03f, -0.8f);
        startRotation = Quaternion.Euler(0, 270, 0);
        stick.transform.position = startPosition;
    }
    
    public void catchFly (ArrayList list) {
        stickb.catchFly(list);
    }
    
    public void breakAnimation (Vector3 targetPosition) {
        stickb.breakAnimation(targetPosition);
    }
    
    //called by stickbehaviour
    public void endCatchFlyAnimation () {
        delegate_.stickAnimationEnded();
    }
    
    public void endBreakAnimation () {
        delegate_.stickBreakAnimationEnded();
    }
}
