/*
 * Keeps the lowest Min and highest Max over all submissions; both start at opposite extremes, so
 * the first call sets them, and they read 0 until then.
 */
namespace TalviTo.Common.Image.Core
{
  public class ChannelMetrics
  {
    private double _min = double.MaxValue;
    private double _max = double.MinValue;

    public ChannelMetrics()
    {
    }
    public void SubmitMinMaxDataPoint(double Min, double Max)
    {
      if(Min < _min) { _min = Min; }
      if(Max > _max) { _max = Max; }
    }

    public double Min
    {
      get { return (_min != double.MaxValue) ? _min : 0D; }
    }

    public double Max
    {
      get { return (_max != double.MinValue) ? _max : 0D; }
    }
  }
}
