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
            var other = Task.Run(() => local.Value).Result;
            Assert.NotSame(main, other);
            local.Dispose();
            Assert.Equal(2, made.Count);
            Assert.All(made, c => Assert.True(c.Disposed));
        }
    }
}
