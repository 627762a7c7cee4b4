using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    [CollectionDefinition("Engine")]
    public class EngineCollection
    {
    }
}
