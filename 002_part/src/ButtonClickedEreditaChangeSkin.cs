/*
 * Both hooks are empty, so this button only gets the base press and release behaviour.
 */
using UnityEngine;

public class ButtonClickedEreditaChangeSkin : ButtonClicked{
	
	public int skinType;
	
	public override void AfterStart(){}
	
	public override void action(){}
}
