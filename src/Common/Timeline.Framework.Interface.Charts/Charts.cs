using System.Collections.Generic;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Transforms;
using Point = System.Windows.Point;

namespace JetBrains.Common.Timeline.Framework.Interface.Charts
{
  /// <summary>The points of a chart and the value at its top edge; <c>default</c> has no points.</summary>
  public readonly struct PointsChartViewData
  {
    public PointsChartViewData(double maxValue, IEnumerable<Point> points)
    {
      MaxValue = maxValue;
      Points = points;
    }

    public double MaxValue { get; }
    public IEnumerable<Point> Points { get; }
  }

  public interface ILineChartViewModel
  {
    IDataProvider<PointsChartViewData> DataProvider { get; }
    IViewport Viewport { get; }
  }
}
