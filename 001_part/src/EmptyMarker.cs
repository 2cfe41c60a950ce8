/// <summary>
/// Holds no fields or behavior; its constructor does no work at all.
/// </summary>
internal class EmptyMarker
{
	public EmptyMarker()
	{
	}
}
