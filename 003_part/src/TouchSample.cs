using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Touch sample.
/// Define how a touch is received (and stored) by the system.
/// This is done to have a common interface for the processing of touches and/or mouse (they are handled as touches).
/// </summary>
internal struct TouchSample
{
	
	/// <summary>
	/// The finger identifier.
	/// Samples of the same finger share the same id. That allows to track different fingers on the same touch
	/// </summary>
	public int fingerId;
	
	/// <summary>
	/// The position.
	/// Screen position of the touch.
	/// </summary>
	public Vector2 position;
	
	/// <summary>
	/// The phase.
	/// Represents the state of the touch (BEGAN, MOVED, ENDED)
	/// </summary>
	public TouchPhase phase;

	/// <summary>
	/// Initializes a new instance of the <see cref="TouchSample"/> struct.
	/// </summary>
	/// <param name='fingerId'>
	/// Finger identifier.
	/// </param>
	/// <param name='position'>
	/// Position.
	/// </param>
	/// <param name='phase'>
	/// Phase.
	/// </param>
	public TouchSample(int fingerId, Vector2 position, TouchPhase phase)
	{
		// A struct constructor must assign every field before returning.
		this.fingerId = fingerId;
		this.position = position;
		this.phase = phase;
	}
	
	/// <summary>
	/// Converts from touch to TouchSample
	/// </summary>
	/// <param name="t">
	/// A <see cref="Touch"/>
	/// </param>
	/// <returns>
	/// A <see cref="TouchSample"/>
	/// </returns>
	public static implicit operator TouchSample(Touch t)
	{
	    // This lets a UnityEngine.Touch be passed wherever a TouchSample is expected. Only id,
	    // position and phase are copied, and other Touch data such as deltaPosition and tapCount
	    // is dropped.
	    return new TouchSample(t.fingerId, t.position, t.phase);
	}
}
