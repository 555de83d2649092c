/*
 * Declares four enumerations of image-related options, each with two or three members.
 */
namespace rennedex
{
    public enum ImageBackground
    {
        BRIGHT, DARK
    }

    public enum ObjectIntensity
    {
        HIGH, LOW
    }

    public enum PhotometricInterpretation
    {
        RGB, SEPARATED
    }

    public enum Depth
    {
        Depth_8u, Depth_16u, Depth_32f
    }
}
