/*
 * Contract for any builder that produces the StitchGrid used to place tiles.
 */
namespace TalviTo.Common.Image.Core
{
    public interface IStitchGridCreator
    {
        StitchGrid CreateGrid();
    }
}
