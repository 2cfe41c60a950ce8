//enumerator defining the result of a round, being the number of time the stick is broken
public enum ResultClass
{
    /// <summary>
    /// Each value equals the number of times the stick broke, so casting to int gives the count.
    /// </summary>
    Result0 = 0,		//stick is unbroken
    Result1 = 1,		//stick is broken once
    Result2 = 2			//stick is broken twice.
}
