// The engine's scene and player loop run on one thread, as the engine's main thread: the tests,
// which all use them, run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
