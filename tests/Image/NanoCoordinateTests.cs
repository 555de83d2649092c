/*
 * Checks NanoCoordinate's four-axis arithmetic and equality. An axis stays null only when both
 * operands are null; otherwise a null side counts as zero. A Position contributes only to the
 * first three axes.
 */
using TalviTo.Common.Image.Data;
using Xunit;

namespace TalviTo.Tests.Image
{
    public class NanoCoordinateTests
    {
        [Fact]
        public void Arithmetic_FollowsTheNullRules()
        {
            var a = new NanoCoordinate(2, null, 5, null);
            var b = new NanoCoordinate(1, null, null, 4);
            Assert.True((a + b) == new NanoCoordinate(3, null, 5, 4));
            // 5 − null keeps 5, and null − 4 gives −4.
            Assert.True((a - b) == new NanoCoordinate(1, null, 5, -4));

            var p = new Position { X = 10, Y = null, Z = 1 };
            Assert.True((a + p) == new NanoCoordinate(12, null, 6, null));
            Assert.True((b - p) == new NanoCoordinate(-9, null, -1, 4));
            // With the Position on the left, the fourth axis is 0 − 4 = −4.
            Assert.True((p - b) == new NanoCoordinate(9, null, 1, -4));
            Assert.True(new NanoCoordinate(p) == new NanoCoordinate(10, null, 1, null));
        }

        [Fact]
        public void Equality_ComparesAxesAndNulls()
        {
            NanoCoordinate none = null;
            Assert.True(none == null);
            Assert.True(new NanoCoordinate() != none);
            // A null axis and 0 are not equal.
            Assert.True(new NanoCoordinate(1, 2, 3, null) != new NanoCoordinate(1, 2, 3, 0));
            // An array of three values is rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => new NanoCoordinate(new double?[] { 1, 2, 3 }));
        }
    }
}
