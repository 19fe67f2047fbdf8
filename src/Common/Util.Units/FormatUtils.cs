using System;

namespace JetBrains.Common.Util.Units
{
  public static class FormatUtils
  {
    private static readonly string[] ourByteUnits = { "B", "KB", "MB", "GB" };

    /// <summary>A byte count that formats as a number in the largest unit it fills, and the unit: "1.50 MB".</summary>
    public static IFormattable FormatByteSize(double bytes)
    {
      var unit = 0;
      while (unit < ourByteUnits.Length - 1 && Math.Abs(bytes) >= 1024)
      {
        bytes /= 1024;
        unit++;
      }
      return new ByteSize(bytes, ourByteUnits[unit]);
    }

    private sealed class ByteSize : IFormattable
    {
      private readonly double myValue;
      private readonly string myUnit;

      public ByteSize(double value, string unit)
      {
        myValue = value;
        myUnit = unit;
      }

      public string ToString(string format, IFormatProvider formatProvider)
      {
        return myValue.ToString(format, formatProvider) + " " + myUnit;
      }
    }
  }
}
