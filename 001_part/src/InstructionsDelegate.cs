/// <summary>
/// Callback contract, called with no arguments, signalling that instructions were dismissed.
/// </summary>
public interface InstructionsDelegate
{
	void instructionsDismessed();
}
