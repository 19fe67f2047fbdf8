/*
 * Draws an area chart: points arrive through two proxies built in the constructor, get their X
 * mapped to screen space through the viewport, and are stored in myData. Render then scales Y to
 * the control height, fills the area under the line with Fill and traces the line with Stroke.
 */
using System;
using System.Linq;
using Avalonia;
using Avalonia.Media;
using JetBrains.Common.Timeline.Framework.Interface.Charts;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Transforms;
using Point = System.Windows.Point;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Controls.Charts;

public class PointsChartControl : TimelineFrameworkElementBase
{
  public static readonly StyledProperty<IDataProvider<PointsChartViewData>> SourceProviderProperty =
    AvaloniaProperty.Register<PointsChartControl, IDataProvider<PointsChartViewData>>(nameof(SourceProvider));

  public static readonly StyledProperty<IViewport> ViewportProperty =
    AvaloniaProperty.Register<PointsChartControl, IViewport>(nameof(Viewport));

  public static readonly StyledProperty<bool> DrawZeroProperty =
    AvaloniaProperty.Register<PointsChartControl, bool>(nameof(DrawZero), true);

  public static readonly StyledProperty<IBrush> FillProperty =
    AvaloniaProperty.Register<PointsChartControl, IBrush>(nameof(Fill), null);
  
  public static readonly StyledProperty<IPen> StrokeProperty =
    AvaloniaProperty.Register<PointsChartControl, IPen>(nameof(Stroke), null);
  
  /// <summary>
  /// OnPropertyChanged swaps these proxies' sources when Viewport or SourceProvider change; the
  /// combined pipeline reads only the proxies.
  /// </summary>
  private readonly ISetProvider<IViewport> myViewportProvider;
  private readonly ISetProvider<PointsChartViewData> mySourceProvider;
  /// <summary>
  /// Latest combined value: X is already in screen coordinates, Y is still in data units.
  /// </summary>
  private PointsChartViewData myData;

  private static void OnSourceProviderChanged(AvaloniaPropertyChangedEventArgs args)
  {
    if (args.Sender is not PointsChartControl control)
      return;
    control.mySourceProvider.Source = args.NewValue as IDataProvider<PointsChartViewData>;
  }

  public IViewport Viewport
  {
    get => GetValue(ViewportProperty);
    set => SetValue(ViewportProperty, value);
  }
  
  private static void OnViewportChanged(AvaloniaPropertyChangedEventArgs args)
  {
    if (args.Sender is not PointsChartControl control)
      return;
    var viewport = args.NewValue as IViewport;
    // A null viewport clears the proxy source rather than wrapping null.
    control.myViewportProvider.Source = viewport?.ToDataProvider();
  }

  public bool DrawZero
  {
    get => GetValue(DrawZeroProperty);
    set => SetValue(DrawZeroProperty, value);
  }
  
  private void OnSourceUpdated(PointsChartViewData newValue)
  {
    myData = newValue;
    InvalidateVisual();
  }

  public IDataProvider<PointsChartViewData> SourceProvider
  {
    get => GetValue(SourceProviderProperty);
    set => SetValue(SourceProviderProperty, value);
  }

  public IBrush Fill
  {
    get => GetValue(FillProperty);
    set => SetValue(FillProperty, value);
  }

  public IPen Stroke
  {
    get => GetValue(StrokeProperty);
    set => SetValue(StrokeProperty, value);
  }
  
  public PointsChartControl()
  {
    IDataProxy<IViewport> viewportProvider = DataProviders.CreateProxy<IViewport>(true);
    IDataProxy<PointsChartViewData> sourceProvider = DataProviders.CreateProxy<PointsChartViewData>(true);
    
    (myViewportProvider, mySourceProvider) = (viewportProvider, sourceProvider);

    // Recomputes whenever either proxy yields a value. Until both a viewport and points exist, it
    // emits default instead of a partial result. Delivery is gated by IsActiveAndLoadedProvider.
    sourceProvider
      .Combine(viewportProvider, (p, v) =>
        v != null && p.Points != null
          ? new PointsChartViewData(p.MaxValue, p.Points.Select(a => new Point(v.DataToScreen(a.X), a.Y)))
          : default)
      .Subscribe(IsActiveAndLoadedProvider, OnSourceUpdated);
  }

  public override void Render(DrawingContext drawingContext)
  {
    if (myData.Points == null)
      return;
    var height = Bounds.Height;
    // Y is scaled so that MaxValue reaches the top edge. With height 100 and MaxValue 50 the scale
    // is 2, so Y 10 is drawn at 100 - 20 = 80. A MaxValue of zero or less gives scale 0, which
    // puts every point on the bottom edge.
    var scale = myData.MaxValue > 0 ? height / myData.MaxValue : 0;
    var line = myData.Points.Select(p => new global::Avalonia.Point(p.X, height - p.Y * scale)).ToList();
    // With DrawZero off, an all-zero series draws nothing, not even the baseline.
    if (line.Count == 0 || !DrawZero && myData.Points.All(p => p.Y == 0))
      return;
    // Closes the fill polygon by dropping to the bottom edge under the first and last points.
    var area = line.Prepend(new global::Avalonia.Point(line[0].X, height)).Append(new global::Avalonia.Point(line[line.Count - 1].X, height));
    drawingContext.DrawGeometry(Fill, null, new PolylineGeometry(area, true));
    // The stroke is drawn after the fill so it stays on top, and it is left open.
    drawingContext.DrawGeometry(null, Stroke, new PolylineGeometry(line, false));
  }

  protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
  {
    base.OnPropertyChanged(change);
    // Changes are forwarded from here rather than through registered callbacks.
    if (change.Property == ViewportProperty)
      OnViewportChanged(change);
    if (change.Property == SourceProviderProperty)
      OnSourceProviderChanged(change);
  }
}
