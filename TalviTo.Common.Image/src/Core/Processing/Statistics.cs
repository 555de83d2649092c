using Emgu.CV;
using Emgu.CV.Structure;
using TalviTo.Common.Image.Core.Extensions;
using System;
using System.Drawing;
using System.Linq;

namespace TalviTo.Common.Image.Core.Processing
{
    public class Statistics
    {
        /// <summary>
        /// Returns the first histogram bin whose cumulative fraction reaches 0.5; if none does, it
        /// returns 0.
        /// </summary>
        public static int Median(Image<Gray, ushort> image)
        {
            Histogram histogram = new Histogram();
            histogram.UpdateHistogram(image);
            var cdf = CDF.GetCDF(histogram);
            int index = 0;
            for (int i = 0; i < cdf.Data.Length; i++)
            {
                if (cdf.Data[i] >= 0.5)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns numBins instead of an index when no bin reaches 0.5.
        /// </summary>
        public static int Median(ushort[] values)
        {
            var data = new Histogram();
            var numBins = data.UpdateHistogram(values);

            var cdf = CDF.GetCDF(data, numBins + 1);

            int median_index = -1;
            for (int i = 0; i < numBins; i++)
            {
                if (cdf.Data[i] >= 0.5)
                {
                    median_index = i;
                    break;
                }
            }

            if (median_index == -1)
            {
                // we found no median? return max value
                return numBins;
            }

            return median_index;
        }

        /// <summary>
        /// Sums a uint16 rectangle into a double; an empty rectangle divides by zero and gives NaN.
        /// </summary>
        public static double Mean(Image<Gray, ushort> image, Rectangle rect)
        {
            double mean = 0;
            var data = image.Data;
            int x2 = rect.X + rect.Width;
            int y2 = rect.Y + rect.Height;
            for (int r = rect.Y; r < y2; r++)
            {
                for (int c = rect.X; c < x2; c++)
                {
                    mean += data[r, c, 0];
                }
            }
            mean /= (rect.Width * rect.Height);
            return mean;
        }


        /// <summary>
        /// Population standard deviation about the given mean (divides by n, not n - 1); an empty
        /// array gives 0.
        /// </summary>
        public static double Std(double[] x, double avg)
        {
            double sd = 0;
            double StdDev = 0;
            if (x.Length == 0)
            {
                return StdDev;
            }
            // Compute Standard Deviation
            foreach (var val in x)
            {
                sd += (val - avg) * (val - avg);
            }

            return (StdDev = Math.Sqrt(sd / (x.Length)));
        }

        /// <summary>
        /// Replaces y with its median-filtered copy; this happens even when the result comes from
        /// x[max_index].
        /// </summary>
        public static double FindPeak(double[] x, ref double[] y)
        {
            bool are_data_sufficient = true;
            if (x == null || y == null) { are_data_sufficient = false; }
            if (x?.Length != y?.Length) { are_data_sufficient = false; }
            // At least 6 points are needed, because the 3-point filter zeroes both ends and the
            // fit needs two points on each side.
            if (x?.Length <= 5) { are_data_sufficient = false; }      // +-2 in length, min 5 elements are required
            if (!are_data_sufficient)
            {
                throw new ArgumentException();
            }

            // median filter all of y, to remove outliers from your y data.
            // You can still use it against image Data, but be careful if using
            // it for y data being returned.
            double[] filtered_data = MedianFilter(y, 3);
            y = filtered_data;
            // Find the max index from the filtered data
            int max_index = IndexOfMaxValue(filtered_data);
            double maxValue = filtered_data[max_index];

            // common peak fit uses +-2 about the max index to interpolate the
            // peak value x position. Basically calculates the area under the curve
            // for those 3 intervals, and gets the centroid of the area.
            // we already know y picked off the max value and index. 
            // so we need to calculate the area and tally the total weight.

            if (max_index >= 2 && max_index < x.Length - 2)        // make sure we are ok for interval
            {
                double tally = 0.0;    // holds y contributions
                double weights = 0.0;  // holds x contributions
                // Weighted centroid of five points; for example x 1..5 with weights 1, 2, 4, 2, 1
                // gives 30 / 10 = 3.
                for (int cc = max_index - 2; cc <= (max_index + 2); cc++)       // 5 point peak fit
                {
                    weights += filtered_data[cc];
                    tally += (filtered_data[cc] * x[cc]);
                }
                if (weights > 0.0)
                {
                    return tally / weights;
                }
            }

            return x[max_index];
        }

        /// <summary>
        /// The first maximum wins on ties; an empty array throws.
        /// </summary>
        public static int IndexOfMaxValue(double[] data)
        {
            double max = data[0];
            int index = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                {
                    max = data[i];
                    index = i;
                }
            }
            return index;
        }

        public static double[] MedianFilter(double[] data, int med_N)
        {
            bool are_data_sufficient = true;
            // range checks
            if (data == null) { are_data_sufficient = false; }
            if (data.Length <= med_N) { are_data_sufficient = false; }
            if (med_N <= 1) { are_data_sufficient = false; }
            if (med_N % 2 == 0) { are_data_sufficient = false; }
            
            // sanity check here
            if (!are_data_sufficient)
            {
                throw new ArgumentException();
            }

            double[] result = new double[data.Length];

            double[] arr = new double[med_N];

            // The med_N / 2 entries at each end are left at 0 rather than filtered.
            for (int index = med_N / 2; index < data.Length - med_N / 2; index++)
            {
                for (int m = 0; m < med_N; m++)
                {
                    arr[m] = data[index + m - (med_N / 2)];
                }

                Array.Sort(arr);

                result[index] = arr[med_N / 2];
            }

            return result;
        }

    }
}
