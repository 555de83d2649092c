/*
 * True for odd values, negative ones included.
 */
namespace TalviTo.Common.Image.Core
{
  public class Helpers
  {
    public static bool IsOdd(int value)
    {
      return value % 2 != 0;
    }
  }
}
