/*
 * Plays a looping clip named "Selezione_" plus this object's name while pressed, stops it on
 * release, and on action plays every clip backward at 1.5x speed.
 */
using UnityEngine;

[System.Serializable]
public class ButtonClickedEreditaStartAnimationSelection : ButtonClicked {
	public ButtonClickedEreditaStartAnimationSelection () {}
	
	public override void pressIn () {
		animation.Stop();
		// Resets this object and its children to scale 1 before the looping clip starts.
		foreach (Transform allChild in this.transform)
			allChild.localScale = new Vector3 (1,1,1);
		transform.localScale = new Vector3 (1,1,1);
		animation[("Selezione_" + gameObject.name)].wrapMode = WrapMode.Loop;
		animation[("Selezione_" + gameObject.name)].speed = 1;
		animation.Play("Selezione_" + gameObject.name);
	}
	
	public override void releaseIn() {
		animation.Stop();
	}
	
	public override void action() {
		animation.Stop();
		foreach (AnimationState anim in animation) {
		// A normalizedTime of 1 with negative speed runs each clip from its end back to its start.
		anim.normalizedTime = 1;
		anim.speed = -1.5f;
		}
		animation.Play();
	}
}
