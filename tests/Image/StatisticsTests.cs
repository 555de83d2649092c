/*
 * Unit tests pin the statistics helpers with small hand-computed inputs: histogram counts and
 * their cumulative distribution, mode and median of bin arrays, scaling LUTs, sample medians, peak
 * finding with a median filter, and standard deviation.
 */
using TalviTo.Common.Image.Core;
using TalviTo.Common.Image.Core.Processing;
using Xunit;

namespace TalviTo.Tests.Image
{
    public class StatisticsTests
    {
        [Fact]
        public void HistogramAndCdf_CountBinsAndAccumulate()
        {
            var hist = new Histogram();
            Assert.Equal(3, hist.UpdateHistogram(new ushort[] { 0, 0, 1, 3 }));
            var cdf = CDF.GetCDF(hist);
            // Four samples: two zeros give 2/4, the one gives 3/4, bin 2 stays at 3/4, and the
            // three reaches 4/4.
            Assert.Equal(new[] { 0.5, 0.75, 0.75, 1.0 }, cdf.Data.Take(4));
            Assert.Equal(1.0, cdf.Data[65535]);
            Assert.Equal(0, hist.GetMode());
            Assert.Equal(1, Histogram.Median(new double[] { 3, 3 }, 6));
            // A histogram with no counts has no mode, and Mode reports it as -1.
            Assert.Equal(-1, Histogram.Mode(new double[] { 0, 0 }));

            var lut = Histogram.GetScalingLUT(0.5);
            Assert.Equal(150, lut._data[300]);
            // 600 * 0.5 = 300 exceeds the byte range and is clamped to 255.
            Assert.Equal(255, lut._data[600]);
            Assert.Equal(255, Histogram.GetScalingLUT(2)._data[32800]);
        }

        [Fact]
        public void Median_CountsTheHighestValue()
        {
            Assert.Equal(2, Statistics.Median(new ushort[] { 1, 2, 3 }));
            Assert.Equal(4, Statistics.Median(new ushort[] { 4, 4, 9 }));
            Assert.Equal(9, Statistics.Median(new ushort[] { 1, 9, 9 }));
        }

        [Fact]
        public void PeakStdAndMedianFilter()
        {
            double[] x = { 1, 2, 3, 4, 5, 6, 7 };
            double[] y = { 0, 1, 2, 4, 2, 1, 0 };
            // Median-filtered y is 0,1,2,2,2,1,0; the 5-point centroid about the first maximum (index 2) is 26/7.
            Assert.Equal(26.0 / 7, Statistics.FindPeak(x, ref y), 6);
            Assert.Equal(new double[] { 0, 1, 2, 2, 2, 1, 0 }, y);
            // Deviations of 1 and 5 from 3 are plus and minus 2; dividing the sum of their
            // squares, 8, by the count 2 and taking the root gives 2.
            Assert.Equal(2.0, Statistics.Std(new double[] { 1, 5 }, 3));
            // On a tie the first index of the maximum wins.
            Assert.Equal(0, Statistics.IndexOfMaxValue(new double[] { 7, 7, 1 }));
            Assert.Throws<ArgumentException>(() => Statistics.FindPeak(new double[5], ref y));
        }
    }
}
