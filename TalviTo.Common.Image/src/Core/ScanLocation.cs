using System;

namespace TalviTo.Common.Image.Core
{
    /// <summary>
    /// A representation of a scan file tile location. Abstracts x/y coordinates as col/row
    /// </summary>
    public class ScanLocation
    {
        /// <summary>
        /// Scan column
        /// </summary>
        private int _col;
        /// <summary>
        /// Scan row
        /// </summary>
        private int _row;
        /// <summary>
        /// _visited flag
        /// </summary>
        private bool _visited;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public ScanLocation() { }

        /// <summary>
        /// Constructor by Column, Row types
        /// </summary>
        /// <param name="Col"></param>
        /// <param name="Row"></param>
        public ScanLocation(int Col, int Row)
        {
            _col = Col;
            _row = Row;
            // Visited takes no part in equality or hashing, so it can change while the location is
            // used as a key.
            _visited = false;
        }

        /// <summary>
        /// Property to get scan column
        /// </summary>
        public int Col
        {
            get
            {
                return _col;
            }
        }
        /// <summary>
        /// Property to get scan row
        /// </summary>
        public int Row
        {
            get
            {
                return _row;
            }
        }
        /// <summary>
        /// Property to get or set visited flag
        /// </summary>
        public bool Visited
        {
            get
            {
                return _visited;
            }
            set
            {
                _visited = value;
            }
        }

        /// <summary>
        /// Memberwise comparison of two ScanFov objects, returning TRUE if they are
        /// the same column and row
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            ScanLocation SL = (ScanLocation)obj;
            // Equality uses Col and Row only, matching GetHashCode, so separate instances find the
            // same grid entry.
            return _col == SL.Col && _row == SL.Row;
        }

        public static bool operator ==(ScanLocation a, ScanLocation b)
        {
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // Casting to object avoids calling this operator again recursively.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Col == b.Col && a.Row == b.Row;
        }
        public static bool operator !=(ScanLocation a, ScanLocation b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Convenience accessor to the hashed identity of a location
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // FNV-style mixing of column then row. The unchecked block lets the multiplication
                // wrap on overflow instead of throwing.
                int hash = (int)2166136261;
                hash = (hash * 16777619) ^ _col.GetHashCode();
                hash = (hash * 16777619) ^ _row.GetHashCode();
                return hash;
            }
        }
        /// <summary>
        /// Method to convert ScanLocation to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Col:{0}, Row:{1}", _col, _row);
        }
    }
}
