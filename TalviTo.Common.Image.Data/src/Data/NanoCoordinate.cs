/*
 * Stores up to four nullable axis values in a fixed array of length
 * Constants.DSP_MAX_AXES_PER_TABLE, with X, Y, Z and W reading and writing slots 0 to 3.
 * Constructors fill the array from four values, an array, another instance or a Position, always
 * copying values into this instance's own array. The operators build new instances and never
 * change their operands, treating a null axis as 0 unless both sides are null. Equality compares
 * slot by slot, where null matches only null.
 */
#nullable enable
using System;
using Newtonsoft.Json;

namespace TalviTo.Common.Image.Data
{


    /// <summary>
    /// Keep track of Region coordinate system conversions.
    /// </summary>
    public class NanoCoordinate
    {


        public double? X { get => this.Coordinate[0]; set => this.Coordinate[0] = value; }

        public double? Y { get => this.Coordinate[1]; set => this.Coordinate[1] = value; }

        public double? Z { get => this.Coordinate[2]; set => this.Coordinate[2] = value; }

        public double? W { get => this.Coordinate[3]; set => this.Coordinate[3] = value; }


        /// <summary>
        /// Serialization goes through X, Y, Z and W rather than this array. The initializer runs
        /// before every constructor body, so those indexers can rely on four slots unless the array
        /// is later replaced.
        /// </summary>
        [JsonIgnore]
        public double?[] Coordinate { get; set; } = new double?[Constants.DSP_MAX_AXES_PER_TABLE];

        /// <summary>
        /// Instantiate the NanoCoordinate. 
        /// </summary>
        /// <param name="x">Value of the x axis.</param>
        /// <param name="y">Value of the y axis.</param>
        /// <param name="z">Value of the z axis.</param>
        /// <param name="w">Value of the w axis.</param>
        public NanoCoordinate(double? x, double? y, double? z, double? w)
        {
            Coordinate[0] = x;
            Coordinate[1] = y;
            Coordinate[2] = z;
            Coordinate[3] = w;
        }

        /// <summary>
        /// Instantiate a default NanoCoordinate with no axes specified.
        /// </summary>
        public NanoCoordinate()
        {
            Coordinate[0] = null;
            Coordinate[1] = null;
            Coordinate[2] = null;
            Coordinate[3] = null;
        }

        /// <summary>
        /// Instantiate a NanoCoordinate based on an array of axis values.
        /// </summary>
        /// <param name="data">Array of the coordinates for the Axes.</param>
        public NanoCoordinate(double?[] data)
        {
            // A null array fails on Length, and any length other than 4 throws, so a three-axis
            // array is rejected rather than leaving W null.
            if (data.Length != Constants.DSP_MAX_AXES_PER_TABLE)
                throw new ArgumentOutOfRangeException("NanoCoordinate param data[] must match Max axes per table.");

            for (int i = 0; i < data.Length; i++)
            {
                Coordinate[i] = data[i];
            }
        }

        /// <summary>
        /// Copies the four values, so later changes to either instance do not affect the other;
        /// Clone relies on this.
        /// </summary>
        public NanoCoordinate(NanoCoordinate nanoCoordinate)
        {
            Coordinate[0] = nanoCoordinate.X;
            Coordinate[1] = nanoCoordinate.Y;
            Coordinate[2] = nanoCoordinate.Z;
            Coordinate[3] = nanoCoordinate.W;
        }

        public NanoCoordinate Clone()
        {
            return new NanoCoordinate(this);
        }

        public NanoCoordinate(Position inPos)
        {
            Coordinate[0] = inPos.X;
            Coordinate[1] = inPos.Y;
            Coordinate[2] = inPos.Z;
            // A Position supplies only X, Y and Z, so W starts out absent.
            Coordinate[3] = null;
        }

        public override string ToString()
        {

            // A null axis prints as "null", so (1.5, null, 0, null) gives "X: 1.5, Y: null, Z: 0,
            // W: null".
            string Xresult = X.HasValue ? X.Value.ToString() : "null";
            string Yresult = Y.HasValue ? Y.Value.ToString() : "null";
            string Zresult = Z.HasValue ? Z.Value.ToString() : "null";
            string Wresult = W.HasValue ? W.Value.ToString() : "null";

            return $"X: {Xresult}, Y: {Yresult}, Z: {Zresult}, W: {Wresult}";
        }

        public static NanoCoordinate operator +(NanoCoordinate a, NanoCoordinate b)
        {
            var newNano = new NanoCoordinate();

            for (int i = 0; i < a.Coordinate.Length; i++)
            {
                // A slot stays null only when both sides are null; for example, (1, null, null,
                // null) + (2, 3, null, null) gives (3, 3, null, null).
                if(a.Coordinate[i] != null || b.Coordinate[i] != null)
                    newNano.Coordinate[i] = a.Coordinate[i].GetValueOrDefault() + b.Coordinate[i].GetValueOrDefault();
            }


            return newNano;
        }

        public static NanoCoordinate operator +(NanoCoordinate a, Position b)
        {
            var newNano = new NanoCoordinate(b.X, b.Y, b.Z, null);

            newNano.X = newNano.X + a.X.GetValueOrDefault();
            newNano.Y = newNano.Y + a.Y.GetValueOrDefault();
            newNano.Z = newNano.Z + a.Z.GetValueOrDefault();
            // W is copied from the NanoCoordinate, null included, so Position (1,2,3) + (10, null,
            // 5, 7) gives (11, 2, 8, 7).
            newNano.W = a.W;

            return newNano;
        }
        /// <summary>
        /// Gives the same result as the overload above, so mixed addition does not depend on
        /// operand order.
        /// </summary>
        public static NanoCoordinate operator +(Position b, NanoCoordinate a)
        {
            var newNano = new NanoCoordinate(b.X, b.Y, b.Z, null);

            newNano.X = newNano.X + a.X.GetValueOrDefault();
            newNano.Y = newNano.Y + a.Y.GetValueOrDefault();
            newNano.Z = newNano.Z + a.Z.GetValueOrDefault();
            newNano.W = a.W;

            return newNano;
        }

        public static NanoCoordinate operator -(NanoCoordinate a, NanoCoordinate b)
        {
            var newNano = new NanoCoordinate();
            for (int i = 0; i < a.Coordinate.Length; i++)
            {
                // For example, (5, null, null, null) - (null, 2, null, null) gives (5, -2, null,
                // null).
                if (a.Coordinate[i] != null || b.Coordinate[i] != null)
                    newNano.Coordinate[i] = a.Coordinate[i].GetValueOrDefault() - b.Coordinate[i].GetValueOrDefault();
            }

            return newNano;
        }


        public static NanoCoordinate operator -(NanoCoordinate a, Position b)
        {

            // Starting from the negated Position and adding the NanoCoordinate gives a minus b per
            // axis: (10, null, 5, 7) - Position (1,2,3) gives (9, -2, 2, 7).
            var newNano = new NanoCoordinate(-b.X, -b.Y, -b.Z, null);

            newNano.X = newNano.X + a.X.GetValueOrDefault();
            newNano.Y = newNano.Y + a.Y.GetValueOrDefault();
            newNano.Z = newNano.Z + a.Z.GetValueOrDefault();
            if (a.W != null)
                newNano.W = a.W.Value;

            return newNano;
        }

        public static NanoCoordinate operator -(Position b, NanoCoordinate a)
        {

            var newNano = new NanoCoordinate(b.X, b.Y, b.Z, null);

            newNano.X = newNano.X - a.X.GetValueOrDefault();
            newNano.Y = newNano.Y - a.Y.GetValueOrDefault();
            newNano.Z = newNano.Z - a.Z.GetValueOrDefault();
            // Here W is negated: Position (1,2,3) - (10, null, 5, 7) gives (-9, 2, -2, -7).
            if (a.W != null)
                newNano.W = -a.W.Value;

            return newNano;
        }

        public static bool operator ==(NanoCoordinate a, NanoCoordinate b)
        {

            var ret = false;
            // Using "is null" avoids calling this operator recursively.
            bool a_null = a is null;
            bool b_null = b is null;

            // Two nulls are equal and one null is not; for two instances, ret stays true until a
            // slot differs.
            ret = a_null == b_null;

            if(!a_null && !b_null)
                //We know neither object is null, proceed with deep comparison
                for (int i = 0; i < a.Coordinate.Length; i++)
                {
                    // Lifted comparison makes null equal only to null, so null and 0 differ;
                    // Equals is not overridden here, so only these operators compare values.
                    if (a.Coordinate[i] != b.Coordinate[i])
                    {
                        ret = false;
                        break;
                    }
                }

            return ret;
        }


        public static bool operator !=(NanoCoordinate a, NanoCoordinate b) => !(a == b);
    }
}
