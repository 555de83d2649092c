/*
 * Provides small numeric helpers for one-dimensional data: a population standard deviation around
 * a given mean, a median filter, an argmax, and a peak locator. FindPeak checks its inputs,
 * median-filters y with a window of 3, returns the smoothed data to the caller through ref, finds
 * the largest smoothed value, and refines its x position with a weighted centroid when there is
 * room to do so.
 */
using System;

namespace TalviTo.Common.Image.Processing
{
    public class Statistics
    {
        /// <summary>
        /// Divides by the element count, not count minus one, so this is the population deviation.
        /// An empty array gives 0.
        /// </summary>
        public static double Std(double[] x, double avg)
        {
            double sum = 0;
            double stdev = 0;
            if (x.Length == 0)
                return stdev;
            foreach (double xi in x)
                sum += (xi - avg) * (xi - avg);
            return stdev = Math.Sqrt(sum / x.Length);
        }

        /// <summary>
        /// Find the peak which is usually the local maxima with the task of peak smooth
        /// </summary>
        /// <param name="x"> x-axis </param>
        /// <param name="y"> y axis </param>
        /// <returns></returns>
        public static double FindPeak(double[] x, ref double[] y)
        {
            bool case_err = true;

            if (x == null || y == null)
            {
                case_err = false;
            }

            if (x?.Length != y?.Length)
            {
                case_err = false;
            }

            //要求至少6个点
            if (x?.Length <= 5)
            {
                case_err = false;
            }

            if (!case_err)
            {
                throw new System.ArgumentException();
            }

            //数据先中值滤波
            double[] filter_data = MedianFilter(y, 3);
            // The caller's array reference is replaced with the smoothed copy. Its first and last
            // elements are 0, because MedianFilter leaves them unfilled.
            y = filter_data;

            //寻找整型最大值索引
            int max_index = IndexOfMaxValue(filter_data);
            double max_value = filter_data[max_index];

            // The centroid needs two neighbours on each side of the maximum. Near either end, the
            // raw x of the maximum is returned instead.
            if (max_index >= 2 && max_index < x.Length - 2)
            {
                double sum_v = 0;
                double sum = 0;

                for (int pos = max_index - 2; pos <= max_index + 2; pos++)
                {
                    sum_v += filter_data[pos];
                    sum += filter_data[pos] * x[pos];
                }

                if (sum_v > 0)
                {
                    // The result is the intensity-weighted mean x over five points. For x 2..6
                    // with weights 1,2,4,2,1, sum_v is 10, sum is 40, and the peak is 4.0.
                    return sum / sum_v;
                }
            }

            return x[max_index];
        }


        /// <summary>
        /// Because the comparison is strict, the first index wins when values tie. The array must
        /// hold at least one element.
        /// </summary>
        public static int IndexOfMaxValue(double[] data)
        {
            double max_value = data[0];
            int max_index = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max_value)
                {
                    max_value = data[i];
                    max_index = i;
                }
            }
            return max_index;
        }


        public static double[] MedianFilter(double[] data, int med_N)
        {
            bool case_err = true;

            if (data == null)
            {
                case_err = false;
            }

            // The data must be longer than the window, so at least one centred window fits.
            if (data.Length <= med_N)
            {
                case_err = false;
            }

            //滤波窗口太小不需要滤波
            if (med_N <= 1)
            {
                case_err = false;
            }

            //偶数滤波窗口不支持
            if (med_N % 2 == 0)
            {
                case_err = false;
            }

            if (!case_err)
            {
                throw new System.ArgumentException();
            }

            double[] result = new double[data.Length];
            // One buffer is reused for every window, and each pass overwrites it fully before
            // sorting.
            var test_data = new double[med_N];

            // The med_N/2 positions at each end are never written, so they stay 0. For [1,9,2,3]
            // with window 3, the result is [0,2,3,0].
            for (int i = med_N / 2; i < data.Length - med_N / 2; i++)
            {
                for (int j = 0; j < med_N; j++)
                {
                    test_data[j] = data[i + j - (med_N / 2)];
                }

                Array.Sort(test_data);

                result[i] = test_data[med_N / 2];
            }

            return result;
        }
    }
}
