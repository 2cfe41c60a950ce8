using System.Collections.Generic;

// A list of the last MaxCapacity items added: past it, the oldest is dropped.
public class LimitedList<T> : List<T>
{
	public int MaxCapacity { get; private set; }

	public LimitedList(int capacity) : base(capacity)
	{
		MaxCapacity = capacity;
	}

	public new void Add(T item)
	{
		base.Add(item);
		if (Count > MaxCapacity)
			RemoveAt(0);
	}
}
