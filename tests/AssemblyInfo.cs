using Xunit;

// The engine stand-in is static, as Unity's engine is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
