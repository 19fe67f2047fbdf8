/*
 * Headless tests of the points chart in a 100 by 100 window over data 0 to 100, checking red
 * pixels or the viewport's width.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.Threading;
using JetBrains.Common.Timeline.Framework.Interface.Charts;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Controls.Charts;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Properties;
using JetBrains.Common.Util.ViewModel.Transforms;
using Xunit;
using Point = System.Windows.Point;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class ChartTests
{
  private const int Size = 100;

  // a step: 0 over data [0, 50), half the height over [50, 100]
  private static readonly PointsChartViewData ourStep = new(20, new[] { new Point(0, 0), new Point(50, 0), new Point(50, 10), new Point(100, 10) });

  private static (Window, PointsChartControl, TestViewport, TestProvider<PointsChartViewData>) Show(PointsChartViewData data)
  {
    var viewport = new TestViewport(0, 100);
    var source = new TestProvider<PointsChartViewData>(data);
    var chart = new PointsChartControl { SourceProvider = source, Viewport = viewport, Fill = Brushes.Red };
    AttachedViewportProperty.SetViewport(chart, viewport);
    // Makes the chart write its width into viewport.ScreenWidth, as the first and last tests
    // check.
    AttachedViewportProperty.SetIsViewportScreenWidthProvider(chart, true);
    var window = new Window { Width = Size, Height = Size, Content = chart };
    window.Show();
    return (window, chart, viewport, source);
  }

  private static bool IsFilled(Window window, int x, int y)
  {
    var pixels = TestApplication.Pixels(window.CaptureRenderedFrame());
    // Four bytes per pixel in rows of Size pixels: x 75, y 25 starts at byte 10300.
    var at = (y * Size + x) * 4;
    // Red, opaque paint: high first byte, low third, high fourth.
    return pixels[at] > 200 && pixels[at + 2] < 50 && pixels[at + 3] > 200;
  }

  [AvaloniaFact]
  public void ChartFillsTheAreaUnderItsPointsAndFollowsAZoom()
  {
    var (window, chart, viewport, _) = Show(ourStep);
    Assert.Equal((Size, Size), (chart.ActualWidth, chart.ActualHeight));
    Assert.Equal(Size, viewport.ScreenWidth);
    // MaxValue 20 is the top edge, so value 10 reaches y 50: data 75 is filled below and empty
    // above; data 25 is 0.
    Assert.True(IsFilled(window, 75, 75));
    Assert.False(IsFilled(window, 75, 25));
    Assert.False(IsFilled(window, 25, 75));

    // Anchor 100, factor 2 gives range [50, 100], so screen x 25 shows data 62.5 at value 10.
    new ViewportZoomer(viewport, 100).Zoom(2);
    Assert.True(IsFilled(window, 25, 75));
  }

  [AvaloniaFact]
  public void ChartDrawsNothingWithoutPointsOrForZeroesUnlessDrawZero()
  {
    var zeroes = new PointsChartViewData(0, new[] { new Point(0, 0), new Point(100, 0) });
    var (window, chart, _, source) = Show(zeroes);
    chart.Stroke = new Pen(Brushes.Red, 4);
    chart.DrawZero = false;
    // Zeroes with a 4-pixel stroke leave the bottom row empty until DrawZero; default data, with
    // no points, clears it.
    Assert.False(IsFilled(window, 50, 99));
    chart.DrawZero = true;
    chart.InvalidateVisual();
    Assert.True(IsFilled(window, 50, 99));
    source.Value.OnNext(default);
    Assert.False(IsFilled(window, 50, 99));
  }

  [AvaloniaFact]
  public void HiddenChartCatchesUpWhenShownAgain()
  {
    var (window, chart, _, source) = Show(ourStep);
    chart.IsVisible = false;
    // Flat data at 10, sent while hidden: x 25, empty under the step, is filled once shown again.
    source.Value.OnNext(new PointsChartViewData(20, new[] { new Point(0, 10), new Point(100, 10) }));
    chart.IsVisible = true;
    Assert.True(IsFilled(window, 25, 75));
  }

  [AvaloniaFact]
  public void ScreenWidthProviderKeepsTheViewportWidthAsItResizes()
  {
    var (window, _, viewport, _) = Show(default);
    window.Width = 300;
    // RunJobs runs the pending layout so the new width reaches the viewport.
    Dispatcher.UIThread.RunJobs();
    Assert.Equal(300, viewport.ScreenWidth);
  }
}
