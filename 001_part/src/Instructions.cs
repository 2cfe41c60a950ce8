/*
 * Animates the instructions panel in by playing its default clip forward and out by playing it
 * backward, then tells the delegate it was dismissed.
 */
using UnityEngine;

public class Instructions : MonoBehaviour {

	public InstructionsDelegate delegate_;

	public void show() {
        animation[animation.clip.name].speed = 1.0f;
        animation.Play(animation.clip.name);
    }
    
    public void dismiss() {
        animation[animation.clip.name].speed = -1.0f;
        animation[animation.clip.name].normalizedTime = 1.0f;
        animation.Play(animation.clip.name);

        if (delegate_ != null) {
            delegate_.instructionsDismessed();
        }
    }

    private void buttonAction (ButtonBehaviourBAZ button) {
        // Taps count only while the game is on the instructions screen.
        if (KarateBaz.state != KarateBazState.InInstructionsScreen) return;
        dismiss();
    }
}
