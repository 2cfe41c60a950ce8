//enumerator defining the two posible types of flies available
public enum FlyType
{
	/// <summary>
	/// Default value zero, so an unset FlyType reads as fly.
	/// </summary>
	fly,							
	ladybug						              
}			
