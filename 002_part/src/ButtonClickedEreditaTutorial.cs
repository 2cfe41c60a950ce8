/*
 * Steps through the testi panels one per click and keeps only the current one visible; once the
 * last panel shows, cancel is revealed and this button is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonClickedEreditaTutorial : ButtonClicked 
{
	public UnityEngine.GameObject cancel;
	public UnityEngine.GameObject[] testi;
	private int show;
	
	public ButtonClickedEreditaTutorial () 
	{
	}
	
	public virtual void Awake ()
	{
		cancel.SetActiveRecursively(false);
		testi[0].SetActiveRecursively(true);
		int i = 1;
		while (i < testi.Length)
		{
			testi[i].SetActiveRecursively(false);
			i += 1;
		}
	}
	
	public override void action ()
	{
		testi[show].SetActiveRecursively(false);
		show = show + 1;
		testi[show].SetActiveRecursively(true);
		// With three panels, the second click shows index 2 and ends the tutorial; at least two
		// panels are needed.
		if (show >= testi.Length - 1) 
		{
			cancel.SetActiveRecursively(true);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
