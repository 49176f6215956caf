using Xunit;

// The client and the engine stand-in keep static state (the scene, the network, the data tables),
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    /// <summary>
    /// Each run of the tests has a writable folder of its own (remembered accounts, settings), as a new
    /// device would.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void NewDevice()
    {
        System.Environment.SetEnvironmentVariable("ENGINE_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "client_tests_" + System.Guid.NewGuid().ToString("N")));
    }
}
