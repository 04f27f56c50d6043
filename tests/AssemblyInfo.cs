// The game keeps its state in statics, as Unity scripts do: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
