using Xunit;

// The site and the database are shared by all tests: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
