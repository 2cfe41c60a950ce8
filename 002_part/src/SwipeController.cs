/*
 * Moves an object by drag deltas within bounds that scale with zoom, then keeps it moving after
 * release. swipe averages incoming deltas and passes them to the overridable localSwipe. After
 * deceleration is called, Update eases those deltas to zero, measures how far x and z ended
 * outside the bounds, and eases that overshoot back as a bounce. When the bounce ends it sets
 * @lock, so the next isOut call clamps the position once. Subclasses fill in localSwipe and may
 * call isOut.
 */
using UnityEngine;

public class SwipeController : MonoBehaviour {
    /// <summary>
    /// Bounds on localPosition before the zoom correction in isOut. Awake and ResetScale overwrite
    /// both y values with the current local y, so after either runs the y range has zero width.
    /// </summary>
    public Vector3 LimitedPositionMin=new Vector3(Mathf.NegativeInfinity,Mathf.NegativeInfinity,Mathf.NegativeInfinity);
    public Vector3 LimitedPositionMax=new Vector3(Mathf.Infinity,Mathf.Infinity,Mathf.Infinity);
    /// <summary>
    /// Per-axis margin: x applies to the x bounds and y to the z bounds. Each unit of zoom above 1
    /// pulls both bounds inward by this amount.
    /// </summary>
    public Vector2 SpazioDisponibile=new Vector2(Mathf.Infinity,Mathf.Infinity);
    public bool useDifferentValue;
    public Vector3 differentValue=Vector3.zero;
    protected Vector3 initialScale;
    protected Vector3 initialPosition;
    protected Vector3 initialRotation;
    protected float lastDiffX;
    protected float lastDiffY;
    protected float lastDiffTime;
    protected bool isDeceleration;
    protected bool isVento;
    protected float oldTime;
    protected Vector2 bounce;
    protected bool isBounce;
    protected bool @lock;
    protected Vector3 scaleFactor=new Vector3(1,1,1);
    protected bool onIphone;
    public virtual void changeInitialPosition(Vector3 vector) {
        initialPosition=vector;
    }
    /// <summary>
    /// Takes the current scale as the new baseline and re-pins y to the current local height.
    /// initialPosition and scaleFactor are left as they are.
    /// </summary>
    public virtual void ResetScale() {
        initialScale=transform.localScale;
        LimitedPositionMin.y=transform.localPosition.y;
        LimitedPositionMax.y=transform.localPosition.y;
    }
    public virtual void AfterStart() {
    }
    public virtual void Awake() {
        initialScale=transform.localScale;
        // scaleFactor is chosen so that initialScale/scaleFactor still equals the Awake
        // localScale. For example, localScale 2 and differentValue 4 give a factor of 2, and 4/2 =
        // 2.
        if (useDifferentValue) {
            initialScale=differentValue;
            scaleFactor.x=initialScale.x/transform.localScale.x;
            scaleFactor.y=initialScale.y/transform.localScale.y;
            scaleFactor.z=initialScale.z/transform.localScale.z;
        }
        initialPosition=transform.localPosition;
        initialRotation=transform.localEulerAngles;
        LimitedPositionMin.y=transform.localPosition.y;
        LimitedPositionMax.y=transform.localPosition.y;
    }
    public virtual void Start() {
        AfterStart();
    }
    public virtual Vector3 isOut(Vector3 newPosition) {
        if (LimitedPositionMin!=null && LimitedPositionMax!=null) {
		
            //x
            float scalaCorrente=transform.localScale.x/(initialScale.x/scaleFactor.x);
			
            // scalaCorrente is the current scale over the Awake scale. Example: Min.x -2, Max.x 2,
            // SpazioDisponibile.x 1, initialPosition.x 0 and zoom 1.5 give -3+0.5 = -2.5 and 3-0.5
            // = 2.5.
            float tmpMin=LimitedPositionMin.x*scalaCorrente+((scalaCorrente-1)*SpazioDisponibile.x)+initialPosition.x;
            float tmpMax=LimitedPositionMax.x*scalaCorrente-((scalaCorrente-1)*SpazioDisponibile.x)+initialPosition.x;
            // With negative limits the formula can return min above max; swapping them keeps the
            // comparisons below usable.
            if (tmpMin>tmpMax) {
                float tmp=tmpMin;
                tmpMin=tmpMax;
                tmpMax=tmp;
            }
            //y
            scalaCorrente=transform.localScale.y/(initialScale.y/scaleFactor.y);	
            // Unlike x and z, the y bounds get no margin and no initialPosition offset. Since
            // Min.y and Max.y are normally equal, these match and y is set to them below.
            float tmpMinY=LimitedPositionMin.y*scalaCorrente;
            float tmpMaxY=LimitedPositionMax.y*scalaCorrente;
			
            //z
            scalaCorrente=transform.localScale.z/(initialScale.z/scaleFactor.z);
            float tmpMinz=LimitedPositionMin.z*scalaCorrente+((scalaCorrente-1)*SpazioDisponibile.y)+initialPosition.z;
            float tmpMaxz=LimitedPositionMax.z*scalaCorrente-((scalaCorrente-1)*SpazioDisponibile.y)+initialPosition.z;
            if (tmpMinz>tmpMaxz) {
                float tmp=tmpMinz;
                tmpMinz=tmpMaxz;
                tmpMaxz=tmp;
            }
			
            if (tmpMin==tmpMax)
            {
                newPosition.x=tmpMax; 
            }
            if (tmpMinY==tmpMaxY)
            {
                newPosition.y=tmpMaxY; 
            }
            if (tmpMinz==tmpMaxz)
            {
                newPosition.z=tmpMaxz; 
            }
            if (@lock) {
                if (!(newPosition.x>=tmpMin))
                    newPosition.x=tmpMin;
                else if (!(newPosition.x<=tmpMax))
                    newPosition.x=tmpMax;
                //y
                if (!(newPosition.y>=tmpMinY))
                    newPosition.y=tmpMinY;
                else if (!(newPosition.y<=tmpMaxY))
                    newPosition.y=tmpMaxY;
                //z				
                if (!(newPosition.z>=tmpMinz))
                    newPosition.z=tmpMinz;
                else if (!(newPosition.z<=tmpMaxz))
                    newPosition.z=tmpMaxz;
                @lock=false;
            }
        }
        return newPosition;
    }
	
    /// <summary>
    /// Measures how far x and z lie outside the same bounds isOut computes and returns the negated
    /// overshoot as (x, z), with zero on an axis inside its range. Example: tmpMax 2.5 and x 3 give
    /// -0.5, the distance Update's bounce moves back.
    /// </summary>
    public virtual Vector2 isOutDeceleration(Vector3 newPosition) {
        Vector2 diference=new Vector2(0,0);
        if (LimitedPositionMin!=null && LimitedPositionMax!=null) {
            //x
            float scalaCorrente=transform.localScale.x/(initialScale.x/scaleFactor.x);
            float tmpMin=LimitedPositionMin.x*scalaCorrente+((scalaCorrente-1)*SpazioDisponibile.x)+initialPosition.x;
            float tmpMax=LimitedPositionMax.x*scalaCorrente-((scalaCorrente-1)*SpazioDisponibile.x)+initialPosition.x;
            if (tmpMin>tmpMax) {
                float tmp=tmpMin;
                tmpMin=tmpMax;
                tmpMax=tmp;
            }
			
            //z
            scalaCorrente=transform.localScale.z/(initialScale.z/scaleFactor.z);
            float tmpMinZ=LimitedPositionMin.z*scalaCorrente+((scalaCorrente-1)*SpazioDisponibile.y)+initialPosition.z;
            float tmpMaxZ=LimitedPositionMax.z*scalaCorrente-((scalaCorrente-1)*SpazioDisponibile.y)+initialPosition.z;
            if (tmpMinZ>tmpMaxZ) {
                float tmp=tmpMinZ;
                tmpMinZ=tmpMaxZ;
                tmpMaxZ=tmp;
            }
			
            if (!(newPosition.x>=tmpMin))
                diference.x=newPosition.x-tmpMin;
            else if (!(newPosition.x<=tmpMax))
                diference.x=newPosition.x-tmpMax;
            if (!(newPosition.z>=tmpMinZ))
                diference.y=newPosition.z-tmpMinZ;
            else if (!(newPosition.z<=tmpMaxZ))
                diference.y=newPosition.z-tmpMaxZ;
			
        }
        return-diference;
    }
    /// <summary>
    /// Scales the deltas, then divides them by the parent's x and z scale, since the y delta moves
    /// along z. It keeps a running half-average as the glide's starting speed and hands the deltas
    /// to localSwipe. Any drag cancels a running glide.
    /// </summary>
    public virtual void swipe(float diffX,float diffY,float diffTime) {
        if (onIphone) {
            diffX*=1.5f;
            diffY*=1.5f;
        }
        isDeceleration=false;
        isVento=false;
        if (transform.parent!=null) {
            diffX/=transform.parent.localScale.x;
            diffY/=transform.parent.localScale.z;
        }
        // Example: a previous value of 4 and a new delta of 2 give 3. Each older delta's weight
        // halves with every call.
        lastDiffX=(lastDiffX+diffX)/2;
        lastDiffY=(lastDiffY+diffY)/2;
        lastDiffTime=diffTime;
        localSwipe(diffX,diffY,diffTime);
    }
    public virtual void localSwipe(float diffX, float diffY, float diffTime){
    }
    /// <summary>
    /// Records the start time for the Lerp in Update and starts the glide from the last averaged
    /// deltas.
    /// </summary>
    public virtual void deceleration() {
        oldTime=Time.time;
        isDeceleration=true;	
        isBounce=false;
        bounce=new Vector3(0,0,0);
    }
    /// <summary>
    /// Reports whether a glide or bounce was running before it overwrites the flag. The zeroed
    /// deltas mean a glide restarted here moves nothing and goes straight to the bounce check.
    /// </summary>
    public virtual bool setDeceleration(bool newValue)
    {
        bool returnValue=isDeceleration||isBounce;
        isDeceleration=newValue;
        lastDiffX=0;
        lastDiffY=0;
        return returnValue;
    }
    public virtual void AfterUpdate() {
    }
    public virtual void Update() {
		
        if (isDeceleration)
        {
            isBounce=false;
            // The Lerp factor reaches 1 after 0.2 s. Each frame moves a shrinking share of the
            // last delta, and exactly 0 after that, which ends the glide and computes the bounce
            // from the resting position.
            float moveX=Mathf.Lerp(lastDiffX,0,(Time.time-oldTime)*5);
            float moveY=Mathf.Lerp(lastDiffY,0,(Time.time-oldTime)*5);
            localSwipe(moveX,moveY,0);
            if (moveX==0 && moveY==0) {
                isDeceleration=false;
                bounce=isOutDeceleration(transform.localPosition);
                isBounce=true;
                oldTime=Time.time;
            }
        }
        else if (isBounce)
            if (Mathf.Abs(bounce.x)==0 && Mathf.Abs(bounce.y)==0) {
                isBounce=false;
                @lock=true;
                lastDiffX=0;
                lastDiffY=0;
                localSwipe(0,0,-1);
            }
            else {
                // Each frame moves a fraction of the remaining bounce that grows with time since
                // the glide ended. Once 0.2 s have passed, the whole remainder moves, bounce
                // becomes zero, and the next frame ends the bounce.
                float moveX=Mathf.Lerp(0,bounce.x,(Time.time-oldTime)*5);
                float moveY=Mathf.Lerp(0,bounce.y,(Time.time-oldTime)*5);
                bounce=bounce-new Vector2(moveX,moveY);
                localSwipe(moveX,moveY,0);
            }
        AfterUpdate();
    }
	
}
