using System.Runtime.CompilerServices;
using System.Threading;

// One test at a time: the game's singletons are shared in this process, and the sessions' game
// processes would otherwise load the machine while the timed socket tests run.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    // Tests block test threads while the game's socket callbacks run on the thread pool; on a
    // machine with few cores the pool would otherwise add threads too slowly for those callbacks.
    [ModuleInitializer]
    internal static void Init() { ThreadPool.SetMinThreads(32, 32); }
}
