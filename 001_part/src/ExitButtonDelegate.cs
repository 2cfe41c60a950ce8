/// <summary>
/// Callback contract that a listener implements to react to exit button presses.
/// </summary>
public interface ExitButtonDelegate  
{
	void exitButtonPressed();
}
