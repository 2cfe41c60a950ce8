/*
 * Loads four prefabs once, keeps inactive copies as templates and builds flies from them. makeFly
 * clones the fly or ladybug template, adds the matching component and activates it. It then wires
 * in the shared delegate, the position manager and the marker templates, which Fly clones again
 * when it shows them.
 */
using UnityEngine;

public class FlyMaker
{
	private FlyDelegate flyDelegate_;
	private GameObject flyPrototype 				= null;
	private GameObject ladybugPrototype 			= null;
	private GameObject flyTouchedBgPrototype 	= null;
	private GameObject flyHighlightPrototype 	= null;
	private FlyPositionManager flyPositionManager;
	
	public FlyMaker( FlyDelegate flyDelegate )
	{
		flyDelegate_ = flyDelegate;
		
		flyTouchedBgPrototype = (GameObject) Object.Instantiate ( Resources.Load("flyTouchedBg") );
		// The inactive template stays out of the scene; Instantiate copies that inactive state, so
		// each copy is activated where it is made.
		flyTouchedBgPrototype.SetActiveRecursively(false);
		
		flyHighlightPrototype = (GameObject) Object.Instantiate ( Resources.Load("flyHighlight") );
		flyHighlightPrototype.SetActiveRecursively(false);

		flyPrototype = (GameObject) Object.Instantiate ( Resources.Load("fly") );	
		flyPrototype.SetActiveRecursively(false);
		
		ladybugPrototype = (GameObject) Object.Instantiate( Resources.Load("ladybug") );
		ladybugPrototype.SetActiveRecursively(false);

		// One manager serves every fly this maker builds.
		flyPositionManager = new FlyPositionManager();
	}
	
	public Fly makeFly( FlyType type )
	{
		GameObject object_ = null;
		Fly fly = null;
		
		// Only fly and ladybug are handled; any other value leaves object_ and fly null.
		switch ( type )
		{
			case FlyType.fly :
				object_ = (GameObject) Object.Instantiate (flyPrototype);
				fly = (Fly) object_.AddComponent( typeof(Fly));
				
				break;
			case FlyType.ladybug :
				object_ = (GameObject) Object.Instantiate (ladybugPrototype);
				fly = (Fly) object_.AddComponent( typeof(FlyLadybug) );
				break;
		}
		object_.SetActiveRecursively(true);
		
		// These fields are set before the caller invokes enterField, which relies on
		// positionManager.
		fly.type = type;
		fly.positionManager = flyPositionManager;
		fly.delegate_ = flyDelegate_;
		fly.touchedBg = flyTouchedBgPrototype;
		fly.highlight = flyHighlightPrototype;
		
		return fly;
	}
}
