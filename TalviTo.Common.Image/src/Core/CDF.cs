namespace TalviTo.Common.Image.Core
{
  /// <summary>
  /// Normalised cumulative distribution over a 65536-bin histogram.
  /// </summary>
  public class CDF
  {
    public const int MaxIntensity = 65535;
    public double[] Data;

    public CDF()
    {
      Data = new double[65536];
    }

    /// <summary>
    /// Calculates the cumulative distribution function for an image. Returns a 65536 length array.
    /// </summary>
    /// <param name="hist">The image histogram (will determine maxSaturation)</param>
    /// <returns>Normalized cumulative distribution function</returns>
    public static CDF GetCDF(Histogram hist)
    {
      // An empty histogram gives a zero total and every entry becomes NaN.
      CDF resultCDF = new CDF();

      double totalPixels = 0;
      for(int i=0; i < hist._data.Length; i++)
      {
        totalPixels += hist._data[i];
      }

      double runningCount = 0;
      for(int i=0; i < hist._data.Length; i++)
      {
        runningCount += hist._data[i];
        resultCDF.Data[i] = (double)runningCount / (double)totalPixels;
      }

      return resultCDF;
    }

    /// <summary>
    /// Calculates the cumulative distribution function for an image. Returns a maxIntensity length 
    /// array. Used to return cdf for first up to maxIntensity now for showing calculations.
    /// </summary>
    /// <param name="hist"></param>
    /// <param name="maxIntensity"></param>
    /// <returns></returns>
    public static CDF GetCDF(Histogram hist, int maxIntensity)
    {
      // Only the first maxIntensity bins count toward the total, so Data[maxIntensity-1] is 1 and
      // later entries stay 0; maxIntensity must not exceed the histogram length.
      CDF resultCDF = new CDF();

      double totalPixels = 0;
      for(int i=0; i < maxIntensity; i++)
      {
        totalPixels += hist._data[i];
      }

      double runningCount = 0;
      for(int i=0; i < maxIntensity; i++)
      {
        runningCount += hist._data[i];
        resultCDF.Data[i] = (double)runningCount / (double)totalPixels;
      }

      return resultCDF;
    }
  }

}
