using Xunit;

// The stand-in engine is one static world: the tests that use it run one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}
