using Xunit;

// The parts keep global state (ClsPub.AppPath, the open forms), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
