/*
 * Holds a stage number with its grid row and column as public mutable fields.
 */
using System.Diagnostics.CodeAnalysis;

using TalviTo.Common.Image.Data.Enums;

namespace TalviTo.Common.Image.Core
{
    public class StageInfo
    {
        public int Stage;
        public int Row;
        public int Col;
    }
}
