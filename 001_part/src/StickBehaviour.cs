/*
 * Moves the stick with chained iTween tweens. catchFly walks the fly list through catchNextFly,
 * which each tween calls again on arrival with the fly it reached. That fly is parented to the
 * stick and reported, ladybugs are skipped, and after the last entry the stick returns to its
 * start. breakAnimation eases the stick to a point, plays the break clip for its length, then
 * rewinds the clip and puts the stick back.
 */
using UnityEngine;
using System.Collections;

public class StickBehaviour : MonoBehaviour {

    private const float CATCH_TIME = 0.5f;//s
    private const float CATCH_TIME_SPEED_STEP = 5.0f;
    private const float RETURN_TIME = 0.2f;
    private const float GO_TO_CENTER_TIME = 1f;
    
    private Stick stickref;
    private ArrayList flyList;
    private int count;
    private TrailRenderer tr;
    
    public void setStickRef (Stick stick) {
        stickref = stick;
        tr = (TrailRenderer)gameObject.transform.Find("stickTrail").GetComponent(typeof(TrailRenderer));
    }
    
    public void catchFly (ArrayList list) {
        // Starts at -1 because catchNextFly increments before indexing; the null argument reports
        // no pick.
        count = -1;
        flyList = list;
        catchNextFly(null);
    }
    
    private void catchNextFly (Fly lastCatch) {
        if (lastCatch != null) {
            // As a child of the stick, the caught fly travels with it for the rest of the run.
            lastCatch.transform.parent = transform;
            stickref.delegate_.stickAnimationFlyPicked(lastCatch);
        }
        
        count++;
        if (count == flyList.Count) {
            noMoreFly();
            return;
        }
        
        Fly targetFly = (Fly)flyList[count];
        
        //skip ladybug
        if (targetFly.type == FlyType.ladybug) {
            catchNextFly(null);
            return;
        }
        
        //delta per animazione, le prime mosche vengono prese lentamente, di piu' in seguito
        float deltaAnimation = (0.005f * flyList.Count) * CATCH_TIME_SPEED_STEP;
        
        // Each fly takes 0.5 - 0.025 × the list size seconds, with a floor of 0.1, and ladybugs
        // count in the size. For example, 10 entries give 0.25 s and 16 or more give 0.1 s.
        double catchTime = CATCH_TIME - (deltaAnimation > CATCH_TIME - 0.1 ? CATCH_TIME - 0.1 : deltaAnimation);
        
        //rotazione bastoncino
        float targetRotY = (270.0f - 90.0f * targetFly.transform.position.x);
        float targetRotZ = Random.Range(-30, 0);
        Hashtable animArgs = new Hashtable();
        animArgs.Add("time", catchTime);
        animArgs.Add("rotation", new Vector3(0, targetRotY, targetRotZ));
        iTween.RotateTo(this.gameObject, animArgs);
        
        //traslazione bastoncino
        animArgs = new Hashtable();
        animArgs.Add("time", catchTime);
        animArgs.Add("position", targetFly.transform.position);
        animArgs.Add("oncompletetarget", gameObject);
        // The fly reached here comes back as lastCatch in the next catchNextFly call.
        animArgs.Add("oncompleteparams", targetFly);
        animArgs.Add("oncomplete", "catchNextFly");
		
        iTween.MoveTo(this.gameObject, animArgs);
    }
    
    private void noMoreFly () {
        Hashtable animArgs = new Hashtable();
        animArgs.Add("time", RETURN_TIME);
        // Only the position is restored; the rotation keeps the angle of the last catch.
        animArgs.Add("position", stickref.startPosition);
        animArgs.Add("oncompletetarget", gameObject);
        animArgs.Add("oncomplete", "endCatchFly");
		
        iTween.MoveTo(this.gameObject, animArgs);
    }
    
    private void endCatchFly () {
        stickref.endCatchFlyAnimation();
    }
    
    //break
    public void breakAnimation (Vector3 targetPosition) {
        
        //riporto il bastoncino alla rotazione iniziale e vado verso il target
        transform.rotation = stickref.startRotation;
        Hashtable animArgs = new Hashtable();
        animArgs.Add("time", GO_TO_CENTER_TIME);
        animArgs.Add("position", targetPosition);
        animArgs.Add("oncompletetarget", gameObject);
        animArgs.Add("oncomplete", "endGoToCenter");
        animArgs.Add("easetype", iTween.EaseType.easeInCubic);
        
        iTween.MoveTo(this.gameObject, animArgs);
    }
    
    private void endGoToCenter () {       
        // The trail is switched off before the jump back to startPosition, so no streak is drawn
        // across the field.
        stickref.delegate_.stickBreakAnimationReachedCenter();
        setTrail(false);
        gameObject.animation["break"].speed = 1;
        StartCoroutine(waitEndBreak());
    }
    
    private IEnumerator waitEndBreak () {
        yield return new WaitForSeconds(gameObject.animation["break"].length);
        gameObject.animation["break"].speed = 0;
        // Rewinding and freezing at frame 0 readies the clip for the next break.
        gameObject.animation["break"].normalizedTime = 0;
        gameObject.transform.position = stickref.startPosition;
        setTrail(true);
        stickref.endBreakAnimation();
    }
    
    private void setTrail (bool state) {
        // A trail time of 1 keeps a one-second trail; 0 shows none.
        tr.time = (state == true ? 1 : 0);
    }
}
