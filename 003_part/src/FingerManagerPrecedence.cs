/*
 * Runs several FingerManagerEvolution instances by hand, in list order, so that earlier entries
 * take precedence. Each frame it updates each manager whose camera is enabled and asks it for a
 * pending touched object. The first manager that returns one wins, and later managers are skipped
 * for that frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class FingerManagerPrecedence : MonoBehaviour {   
   #region variables
   public List<FingerManagerEvolution> fingerManagerPrecedence = new List<FingerManagerEvolution>();
  	
  	public GameObject[] nonBlockingFilter;
	
	public FingerManagerEvolution currentFingerManager;
	public GameObject currentObject;
	public GameObject lastObject;
	#endregion
	
	#region public & private methods
	void Start()
	{
		// Disabled components get no Update from Unity, so the loop below becomes the only caller
		// of their Update.
		fingerManagerPrecedence.ForEach(fme => 
		{
			if(fme != null)
			    fme.enabled = false;
		});
	}

	void Update ()
	{
		foreach(FingerManagerEvolution fme in fingerManagerPrecedence)
		{
		    if (fme == null || !fme.cam.enabled)
		        continue;
		    
	        currentFingerManager = fme;

            fme.Update();
            currentObject = fme.AnyPendingTouches(nonBlockingFilter);

            // currentObject and currentFingerManager are left null when no manager reports a
            // touch, while lastObject keeps the last hit.
            if (currentObject != null)
            {
                lastObject = currentObject;
                return;
            }
            else
            {
                currentFingerManager = null;
                currentObject = null;
            }
		}
    }
	#endregion
}
