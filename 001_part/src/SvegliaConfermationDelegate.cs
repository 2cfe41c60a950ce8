/// <summary>
/// Callback contract, called with no arguments, signalling that a sveglia was received.
/// </summary>
public interface SvegliaConfermationDelegate
{
	void svegliaReceived();
}
