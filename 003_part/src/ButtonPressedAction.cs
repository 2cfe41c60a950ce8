using UnityEngine;

/// <summary>
/// ButtonBehaviour is required because Start subscribes to its click event.
/// </summary>
[ RequireComponent( typeof(ButtonBehaviour) ) ]

/// <summary>
/// Button pressed action.
/// </summary>
public class ButtonPressedAction : MonoBehaviour {

    #region events and delegates
    internal delegate void PopUpNewsAction (string actionURL);
    internal event PopUpNewsAction ClickButton;
    #endregion

    #region variables
	//The box collider that is on top of the button
	public BoxCollider boxCollider;	
	public Vector4 rectArea;
	
	//action that is performed when the button is clicked by a tap gesture
	public string urlToOpen = "CLOSE";
	#endregion

    #region public & private methods
    /// <summary>
    /// Subscribes without ever unsubscribing; the handler lives as long as the ButtonBehaviour.
    /// </summary>
    void Start ()
	{
		gameObject.GetComponent<ButtonBehaviour>().ClickButtonEvent += Clicked;
	}

    /// <summary>
    /// Raises the ClickButton event with the action configured for this button.
    /// </summary>
    /// <param name='button'>
    /// The button that was clicked.
    /// </param>
    /// <param name='touchSample'>
    /// Touch tap sample.
    /// </param>
	private void Clicked(ButtonBehaviour button, TouchSample touchSample)
	{
	    // Nothing happens when no listener is attached.
	    if (ClickButton != null)
	    {
            ClickButton(urlToOpen);
	    }
	}
    #endregion
}
