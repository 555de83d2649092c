using System;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Class to validate ranges
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Range<T> where T : IComparable<T>
    {
        /// <summary>
        /// Property to get or set minimum range value
        /// </summary>
        public T Minimum { get; set; }
        /// <summary>
        /// Property to get or set maximum range Value
        /// </summary>
        public T Maximum { get; set; }
        /// <summary>
        /// Convert range to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("[{0} - {1}]", Minimum, Maximum);
        }
        /// <summary>
        /// Return true if maximum value is greater than minimum, otherwise return false
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Equal bounds count as valid.
            return Minimum.CompareTo(Maximum) <= 0;
        }
        /// <summary>
        /// Return true if the value is between Minimum and Maximum, inclusive, otherwise return false
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ContainsValue(T value)
        {
            return (Minimum.CompareTo(value) <= 0) && (value.CompareTo(Maximum) <= 0);
        }
        /// <summary>
        /// Return true if the range is within a specified range, inclusive, otherwise return false
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool IsInsideRange(Range<T> range)
        {
            // Both ranges must be valid. The bounds are inclusive, so a range lies inside itself.
            return (this.IsValid() && range.IsValid() && range.ContainsValue(this.Minimum) && range.ContainsValue(this.Maximum));
        }
        /// <summary>
        /// Return true if the range contains a given range, inclusive, otherwise return false
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool ContainsRange(Range<T> range)
        {
            return (this.IsValid() && range.IsValid() && this.ContainsValue(range.Minimum) && this.ContainsValue(range.Maximum));
        }
    }
}
