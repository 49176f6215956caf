using Xunit;

// The client and the engine stand-in keep static state (the scene, the network, the data tables),
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
