/*
 * Drives a pop-up icon menu that works while the finger stays down. The finger moves a cursor, and
 * the icon under it is highlighted through ButtonClicked pressIn and releaseIn calls. Awake plays
 * the opening zoom and schedules finishOpen, and Update polls for release and starts close. close
 * either rewinds an unfinished opening, or fires the highlighted icon's action and cambioAbito
 * with its name. destroyAll then rewinds the other icons and destroys the parent object. The
 * inherited glide and bounce never run, because Update and deceleration are replaced.
 */
using UnityEngine;
using System.Collections;

public class SwipeControllerEreditaMoveCursoreMenuSkin : SwipeController {
	
	public bool LockMove=true;
	public GameObject cursore;
	public GameObject cameraTemp;
	/// <summary>
	/// Cleared once close has fired the selection. From then on, Update slides oldObj back toward
	/// the origin.
	/// </summary>
	bool isOpen=true;
	public GameObject[] allIcon;
	/// <summary>
	/// The icon currently under the finger and the one close acts on; null when none is.
	/// </summary>
	GameObject oldObj;
	public GameObject icone;
	GameObject trace;
	Vector3 posizioneBase;
	float oldTimeAnimation;
	bool isFinishOpen;
	/// <summary>
	/// Set once on release so close starts only once. It also makes finishOpen skip playing the
	/// icons.
	/// </summary>
	bool rilascio;
	
	public virtual void finishOpen()
	{
		CancelInvoke();
		if (rilascio)
			return;
		isFinishOpen=true;
		for(int i=0;i<allIcon.Length;i++)
			allIcon[i].animation.Play();
	}
	
	public override void Awake()
	{
		trace=GameObject.Find("TouchParticle");
		trace.active=false;
		icone.animation.Play();
		// finishOpen cancels all invokes on its first run, so this fires once, after the zoom
		// clip's length.
		InvokeRepeating("finishOpen",icone.animation["ZoomIcona"].length , 0.01f);
	}
	
	public override void deceleration()
	{
		// Routes release through Update, so close is started by the same release check instead of
		// the inherited glide.
		Update();
	}
	
	public override void Update()
	{
		// Release is detected by polling: no touch, or a single touch that ended or was cancelled.
		// Once released, close() is not started again.
		if (!rilascio && (Input.touchCount== 0 || ( Input.touchCount==1 && ( Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase ==TouchPhase.Ended )))) {
             rilascio=true;
			StartCoroutine(close());
		}
		if (!isOpen && oldObj!=null)
		{
			// Lerps from the saved position toward zero over 0.25 s after close; y stays 0.
			float scossa=Mathf.Lerp(posizioneBase.x,0, (Time.time-oldTimeAnimation)*4);
			float scossa2=Mathf.Lerp(posizioneBase.z,0, (Time.time-oldTimeAnimation)*4);
			oldObj.transform.localPosition=new Vector3(scossa,0,scossa2);
		}
	}
	
	public virtual IEnumerator close()
	{
		// If release came before opening finished, the zoom plays backwards from its current time,
		// taking as long as it had played. The menu is then torn down without firing any icon.
		if (!isFinishOpen) {
             icone.animation["ZoomIcona"].speed = -1;
            yield return new WaitForSeconds(icone.animation["ZoomIcona"].time);
			trace.active=true;
			(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
			(GameObject.Find("MainCameraController").GetComponent("TouchDelegateEredita") as TouchDelegateEredita).Start();
            Destroy( gameObject.transform.parent.gameObject);
		}else if (isOpen)
		{
			// Plays backwards at double speed from the end, so the clip takes half its length,
			// which is when hideIcona deactivates fisso.
			icone.animation["ZoomIcona"].speed =-2;
			icone.animation["ZoomIcona"].normalizedTime =1;
			icone.animation.Play("ZoomIcona");
			StartCoroutine(hideIcona());
			if (oldObj!=null) {
				 (oldObj.GetComponent("ButtonClicked") as  ButtonClicked).action();
 (GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).StartCoroutine(( GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")as GestoreAnimazioniBaz).cambioAbito(oldObj.name));
				oldTimeAnimation=Time.time;
				posizioneBase=oldObj.transform.localPosition;
			}
			isOpen=false;
			StartCoroutine(destroyAll());
		}
	}
	public virtual IEnumerator hideIcona()
	{
		yield return new WaitForSeconds(icone.animation["ZoomIcona"].length/2);
		GameObject.Find("fisso").SetActiveRecursively(false);
	}
	/// <summary>
	/// After 0.1 s, rewinds every icon except the selected one at double speed. It then waits 0.5
	/// s, restores the scene objects and destroys this object's parent, this component included.
	/// </summary>
	public virtual IEnumerator destroyAll()
	{
		yield return new WaitForSeconds(0.1f);
		foreach(GameObject newObject in allIcon)
		{
			if (newObject!=oldObj) {
				foreach(AnimationState state in newObject.animation)
				{
					state.normalizedTime=1;
					state.speed=-2;
				}
				newObject.animation.Play();
			}
		}	
		trace.active=true;
		yield return new WaitForSeconds(0.5f);
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
		(GameObject.Find("MainCameraController").GetComponent("TouchDelegateEredita") as TouchDelegateEredita).Start();
        Destroy( gameObject.transform.parent.gameObject);
	}
	public override void localSwipe(float diffX,float diffY, float diffTime) {
		if (diffX!=0 || diffY!=0) {
			if(Input.touchCount > 0)
			{
				Vector2 touchPosition = Input.GetTouch(0).position;
				// Maps the touch linearly onto the cursor's local x and z, with both axes flipped
				// and height fixed at 0.2. For example, touch x 768 gives -0.76, x 384 gives 0,
				// and y 912 gives z -1.02.
				Vector3 newPos=new Vector3(-(touchPosition.x-384)*0.76f/384,0.2f,-(touchPosition.y-400)*1.02f/512);
				cursore.transform.localPosition=newPos;
			}
            if(Input.touchCount > 0)
            {
                 RaycastHit hit = new RaycastHit();
				Vector2 touchPosition = Input.GetTouch(0).position;
                // Only layer 8 is hit. When the target changes, the old icon is released before
                // the new one is pressed, and a miss releases and clears the selection.
                Physics.Raycast(cameraTemp.camera.ScreenPointToRay(touchPosition), out hit, 1000, 1 << 8);
				GameObject newObj=null;
                if(hit.collider != null) 
                {
                    newObj= hit.collider.gameObject;
                    if (oldObj!=newObj) {
                        if (oldObj!=null) (oldObj.GetComponent("ButtonClicked") as  ButtonClicked).releaseIn();
                        oldObj=newObj;
                        if (oldObj!=null) (oldObj.GetComponent("ButtonClicked") as  ButtonClicked).pressIn();
                    }
					
                }
                else
                {
                    if (oldObj!=null) (oldObj.GetComponent("ButtonClicked") as  ButtonClicked).releaseIn();
                    oldObj=null;
                }
			}
        }
	}	
}
