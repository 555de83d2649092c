/*
 * Checks that disposing a ThreadLocalDisposable disposes the value made for each thread that read
 * it. The factory records every value it creates in a concurrent bag. The main thread and one
 * dedicated thread each read Value once, and after Dispose the bag must hold two values, both
 * disposed.
 */
using TalviTo.Common;
using Xunit;

namespace TalviTo.Tests
{
    public class ThreadLocalDisposableTests
    {
        private sealed class Counted : IDisposable
        {
            public bool Disposed;
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void Dispose_ReleasesValuesOfEveryThread()
        {
            var made = new System.Collections.Concurrent.ConcurrentBag<Counted>();
            var local = new ThreadLocalDisposable<Counted>(() => { var c = new Counted(); made.Add(c); return c; });
            var main = local.Value;
            // A thread of its own: a pool task waited on with .Result may run inline on this thread.
            Counted other = null;
            var thread = new Thread(() => other = local.Value);
            thread.Start();
            thread.Join();
            Assert.NotSame(main, other);
            local.Dispose();
            Assert.Equal(2, made.Count);
            Assert.All(made, c => Assert.True(c.Disposed));
        }
    }
}
