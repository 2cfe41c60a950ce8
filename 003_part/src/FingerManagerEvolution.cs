/*
 * Routes each frame's touch or mouse input to scene objects that carry a TouchableBehavior. Update
 * gets samples from GetInputTouches. For each active group, a Began sample raycasts from the
 * camera, keeps only hits whose InputGroup matches that group, and binds the finger id to the
 * nearest one in a Finger record. Later samples with the same id are stored in touchMapping under
 * the bound object. Each object's list is then dispatched to its TouchableBehavior, and ended or
 * canceled samples are pruned. fingers and touchMapping persist across frames, and
 * SetEnable(false) starts ClearTouch, which cancels open fingers and resets both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class FingerManagerEvolution : MonoBehaviour {
 
	public Camera cam;
	class Finger {
		public string groupReference;
		public TouchSample touch;
		public bool moved = false;
		public GameObject colliderObject;		
	}

	public bool multiTouch = true;
	public List<string> ActiveGroups = new List<string>(new string[]{"Default"});
	private Dictionary<GameObject, List<TouchSample>> touchMapping = new Dictionary<GameObject, List<TouchSample>>();
	private List<TouchSample> toBeRemoved = new List<TouchSample>();
	private List<GameObject> objToBeRemoved = new List<GameObject>();
	
	private ArrayList fingers = new ArrayList();	
	public bool mouseEmulation = false;
	private bool mousePress = false;	
	
	private Vector3 oldMousePosition = new Vector3(-1f,-1f,-1f);
	
	/// <summary>
	/// Keeps at most one sample per fingerId per object. A newer sample with the same id overwrites
	/// the stored one, and the list is created on first use.
	/// </summary>
	private void AddToMapping(GameObject go, TouchSample t)
	{
		if (!touchMapping.ContainsKey(go)){
		   touchMapping[go] = new List<TouchSample>();
		}		
		int index = -1;
		for (int i = 0; i < touchMapping[go].Count; i++)
		{
			if (touchMapping[go][i].fingerId  == t.fingerId)
			{
				index = i;
				break;
			}
		}
		if (index != -1){
		     touchMapping[go][index] = t;
		} else {
		             touchMapping[go].Add(t);			
		}		
	}
	
	/// <summary>
	/// Runs after dispatch, so ended or canceled samples are dropped once delivered, while Moved or
	/// Stationary ones stay until overwritten. Samples and keys are gathered first because removing
	/// from a collection while enumerating it throws InvalidOperationException.
	/// </summary>
	private void RemoveToMappingCanceledOrEnded()
	{		
		if (enabledTouch && touchMapping.Count > 0)
		{
			objToBeRemoved.Clear();
			foreach(KeyValuePair<GameObject, List<TouchSample>> entry in touchMapping)
			{
				toBeRemoved.Clear();
				foreach (TouchSample t in entry.Value)
				{
					if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
					{
						toBeRemoved.Add(t);						
					}
				}
				if (toBeRemoved.Count > 0)
				{
					foreach(TouchSample t in toBeRemoved)
					{
						touchMapping[entry.Key].Remove(t);
					}
				}
				if (touchMapping[entry.Key].Count == 0)
					objToBeRemoved.Add(entry.Key);				
			}
			foreach(GameObject obj in objToBeRemoved)
			{
				touchMapping.Remove(obj);
			}
		}
	}
		
	/// <summary>
	/// Hits whose object has no TouchableBehavior are discarded, and the surviving hits keep their
	/// input order.
	/// </summary>
	private RaycastHit[] SelectWithActiveGroup(RaycastHit[] hits, string activeGroup)
	{
		List<RaycastHit> selected = new List<RaycastHit>();	
			foreach (RaycastHit hit in hits)
			{
				TouchableBehavior touchable = hit.collider.gameObject.GetComponent<TouchableBehavior>();
				if (touchable != null && touchable.InputGroup == activeGroup)
				{
					selected.Add(hit);					
				}
			}
		RaycastHit[] ret= new RaycastHit[selected.Count];		
		for (int i = 0; i < ret.Length; i++)		
		{
			ret[i] = selected[i];		
		}
		return ret;
	}
	
	/// <summary>
	/// In-place selection sort by ascending distance that returns the same array. For example,
	/// distances 5, 2, 9 become 2, 5, 9, so index 0 is the nearest hit.
	/// </summary>
	private RaycastHit[] OrderByDistance(RaycastHit[] hits)
	{
		for (int i = 0; i < hits.Length; i++)
		{			
			int minimum = i;
			for (int j = i + 1; j < hits.Length; j++)
			{				
				if (hits[j].distance < hits[minimum].distance)
				{
					minimum = j;
				}
			}			
			RaycastHit tmp = hits[i];			
			hits[i] = hits[minimum];			
			hits[minimum] = tmp;
		}
		return hits;		
	}
			
	public void Update () {
		// Cleared so the samples come from this frame. Nothing is processed while touch is
		// disabled, the camera is off, or its orthographicSize is zero.
		inputTouches = null;		
		if(enabledTouch && cam.enabled && (cam.orthographicSize != 0.0)){			
			if(inputTouches == null)
				inputTouches = GetInputTouches();
			foreach(string activeGroup in ActiveGroups)
			{
				foreach (TouchSample t in inputTouches)
				{
					if (t.phase == TouchPhase.Began){
						Finger finger = new Finger();
						finger.touch = t;
						finger.groupReference = activeGroup;
						Ray ray = cam.ScreenPointToRay(t.position);
						RaycastHit[] hits = Physics.RaycastAll(ray,cam.farClipPlane,cam.cullingMask);
						hits = SelectWithActiveGroup(hits, activeGroup);
						hits = OrderByDistance(hits);						
						// The finger is recorded even with no hit. Its colliderObject stays null,
						// so its later samples reach no object, but it is still removed when it
						// ends.
						if (hits.Length > 0)
						{
							finger.colliderObject = hits[0].collider.gameObject;
							AddToMapping(finger.colliderObject, t);				
						}
						fingers.Add(finger);
					} else {
						if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)
						{
							foreach (Finger f in fingers)
								if (f.touch.fingerId == t.fingerId && f.colliderObject != null)
									AddToMapping(f.colliderObject, t);
						}
						else
						{
							if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
							{
								Ray ray = cam.ScreenPointToRay(t.position);						
								RaycastHit[] hits = Physics.RaycastAll(ray,cam.farClipPlane,cam.cullingMask);
								hits = SelectWithActiveGroup(hits, activeGroup);
								hits = OrderByDistance(hits);						
								// Removes matches by moving the last element into slot i and not
								// advancing i, so the moved element is still checked. The order of
								// fingers is not kept.
								for(int i = 0; i < fingers.Count; )
								{						
									Finger f = (Finger) fingers[i];								
									if (f.touch.fingerId == t.fingerId)
									{											
										// Whether or not the release lands on the object where the
										// touch began, the end sample goes to that original
										// object, provided it had one.
										if (hits.Length > 0 &&  hits[0].collider.gameObject == f.colliderObject)
										{
											AddToMapping(hits[0].collider.gameObject, t);
										}
										else
										{
											if (f.colliderObject != null){
												AddToMapping(f.colliderObject, t);
											}	
										}
										fingers[i] = fingers[fingers.Count-1];
										fingers.RemoveAt(fingers.Count-1);					
									}						
									else i++;						
								}
							}
						}
					}
				}		
				// Keys only come from hits that passed SelectWithActiveGroup, so each one had a
				// TouchableBehavior when it was added.
				if (touchMapping.Count > 0)
				{
					foreach( KeyValuePair<GameObject, List<TouchSample>> entry in touchMapping)
					{
						if (entry.Value.Count > 0)
						{
							TouchableBehavior obj = entry.Key.GetComponent<TouchableBehavior>();						
							obj.DispatchTouches(entry.Value.ToArray());
						}
					}			
				}
				RemoveToMappingCanceledOrEnded();
			}
		}
	}
	
	/// <summary>
	/// Returns the first mapped object that has samples and is not in filter, or null if there is
	/// none. With several candidates, which one is returned depends on dictionary enumeration
	/// order.
	/// </summary>
	public GameObject AnyPendingTouches(params GameObject[] filter)
	{		
		if (touchMapping.Count > 0)
		{
			foreach( KeyValuePair<GameObject, List<TouchSample>> entry in touchMapping)
			{
				if (entry.Value.Count > 0 && !filter.Contains(entry.Key))
				{
					return entry.Key;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// With mouse emulation, the left button becomes finger id 1. It is Began on press, Stationary
	/// while the position is unchanged, Moved otherwise, and Ended on the first frame after
	/// release. With no press, the result is empty.
	/// </summary>
	private TouchSample[] GetInputTouches() {
		TouchSample[] inputTouches = new TouchSample[0]; 
		if (mouseEmulation) {		
			TouchSample m;
			if (Input.GetMouseButton(0)) {
				if (!mousePress) { 
					oldMousePosition = Input.mousePosition;
					mousePress = true; 
					m = new TouchSample(1, (Vector2)Input.mousePosition, TouchPhase.Began);			
				} else if (oldMousePosition == Input.mousePosition){
				        m = new TouchSample(1, (Vector2)Input.mousePosition, TouchPhase.Stationary);
				    } else {
				    m = new TouchSample(1, (Vector2)Input.mousePosition, TouchPhase.Moved);
				    oldMousePosition = Input.mousePosition;
				    }
			inputTouches = new TouchSample[1];
			inputTouches[0]  = m;	 
			} else if (mousePress){				
					m = new TouchSample(1, (Vector2)Input.mousePosition, TouchPhase.Ended);
					mousePress = false;
					inputTouches = new TouchSample[1];
					inputTouches[0]  = m;
			}
		} else {
			// Without multiTouch only the first touch is returned.
			inputTouches = new TouchSample[multiTouch ? Input.touches.Length : Mathf.Min(Input.touches.Length, 1)];
			// Example: three touches with multiTouch false give an array of length 1, and only
			// index 0 is copied.
			for (int i = 0; (i < inputTouches.Length  && (i < 1 || multiTouch)); i++) {				
				inputTouches[i] = Input.touches[i];
			}
		}
		
		return inputTouches;
	} 
	
	Vector3 pointGizmos1, pointGizmos2;
	
	
	private TouchSample[] inputTouches; 
	public bool enabledTouch = false;	
	
	/// <summary>
	/// Starting manually touch through this setter
	/// </summary>
	/// <param name="valueSet">Value set.</param>
	public void SetEnable(bool valueSet){		
	   // Disabling stops Update from processing, and the coroutine then sends cancels for touches
	   // still open.
	   enabledTouch = valueSet;
	   if(!valueSet)
	     StartCoroutine(ClearTouch ());
	}	
	
	
	/// <summary>
	/// Cancels all pending touches after touch input has been disabled.
	/// </summary>
	IEnumerator ClearTouch ()	
	{	
	    // Waits one frame before faking cancels. Update no longer runs with enabledTouch false, so
	    // the mapped cancels are dispatched here before the map is replaced.
	    yield return null;
		// Each open finger bound to an object gets a Canceled sample in touchMapping, so that
		// object sees its touch end.
		foreach (Finger finger in fingers){
			TouchSample fakeCancel = finger.touch;
			fakeCancel.phase = TouchPhase.Canceled;
			if (finger.colliderObject!=null)
				AddToMapping(finger.colliderObject, fakeCancel);				
		}
		foreach( KeyValuePair<GameObject, List<TouchSample>> entry in touchMapping)
			entry.Key.GetComponent<TouchableBehavior>().DispatchTouches(entry.Value.ToArray());
		fingers = new ArrayList();
		touchMapping = new Dictionary<GameObject, List<TouchSample>>();		
	}	
}
