/// <summary>
/// Callback contract with two separate hooks, one for replay, one for exit.
/// </summary>
public interface ResultsDelegate
{
	void replayButtonPressed();
	void exitButtonPressed();
}
