/*
 * Names tile output formats; each upper-case alias shares the value of its base member.
 */
namespace TalviTo.Common.Image.Data.Enums
{
    public enum TileOutputFormat
    {
        Jpeg = 0,
        Png = 1,
        Tiff = 2,
        Raw = 3,
        JPG = Jpeg,
        JPEG = Jpeg,
        PNG = Png,
        TIFF = Tiff,
        RAW = Raw
    };



}
