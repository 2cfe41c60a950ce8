/// <summary>
/// Callback contract notified with the specific Fly instance that was touched.
/// </summary>
public interface FlyDelegate
{
	void flyTouched( Fly fly );
}
