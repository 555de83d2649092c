/*
 * Lists stitch kinds; Unknown is 0, so an unset value defaults to it.
 */
namespace TalviTo.Common.Image.Core.Data
{
    public enum StitchType
    {
        Unknown,
        DSP,
        SMI,
        SMIFOV,
        SMIPRO,
    }
}
