// Stand-in for WPF's System.Windows.Point (WindowsBase): a point with double coordinates.
namespace System.Windows
{
  /// <summary>
  /// X and Y have public setters here, as in WPF, so a Point can be changed after it is built.
  /// </summary>
  public struct Point
  {
    public Point(double x, double y)
    {
      X = x;
      Y = y;
    }

    public double X { get; set; }
    public double Y { get; set; }
  }
}
