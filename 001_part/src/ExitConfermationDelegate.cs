/// <summary>
/// Callback contract that receives a bool telling whether exit was confirmed.
/// </summary>
public interface ExitConfermationDelegate
{
	void confirmedExit( bool confirmed );
}
