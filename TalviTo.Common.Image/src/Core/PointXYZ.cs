namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// Class to manage coordinates on space
    /// </summary>
    public class PointXYZ
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        /// <summary>
        /// Empty and default constructor
        /// </summary>
        public PointXYZ()
        {
            // All coordinates start at the origin.
            X = Y = Z = 0;
        }
        /// <summary>
        /// Constructor overload to create intances with initial coordinates values
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public PointXYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
