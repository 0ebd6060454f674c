using Xunit;

// The stand-in's world is shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
