// Stand-in for the JetBrains Platform's JetBrains.Util: a dictionary helper, the screen point type and its
// conversion to a WinForms (System.Drawing) point.
using System.Collections.Generic;
using JetBrains.Util.Media;

namespace JetBrains.Util
{
  public static class DictionaryExtensions
  {
    public static TValue GetValueSafe<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
      return dictionary.TryGetValue(key, out var value) ? value : default;
    }
  }
}

namespace JetBrains.Util.Media
{
  /// <summary>A point on the screen in physical pixels.</summary>
  public readonly struct JetScreenPoint
  {
    public JetScreenPoint(int x, int y)
    {
      X = x;
      Y = y;
    }

    public int X { get; }
    public int Y { get; }
  }
}

namespace JetBrains.Util.NetFX.Interop
{
  public static class PointInterop
  {
    public static System.Drawing.Point ToWinFormsPoint(this JetScreenPoint point)
    {
      return new System.Drawing.Point(point.X, point.Y);
    }
  }
}
