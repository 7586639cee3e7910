/*
 * Supplies a fixed list of bar diameters and each bar's circular cross-section area.
 */
using System;

namespace GBConcreteS
{
  public static class BarHelper
  {
    private static readonly int[] _diams = new int[] { 6, 8, 10, 12, 14, 16, 18, 20, 22, 25, 28, 32, 36, 40, 50};

    public static double Area(this int diam)
    {
      // Diameter 10 gives about 78.54.
      return Math.PI / 4 * diam * diam;
    }

    public static int[] GetDiams()
    {
      return _diams;
    }
  }
}
