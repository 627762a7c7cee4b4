using Xunit;

// Each test points the process-wide saved-data folder (GAME_DATA_PATH) at its own: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
