using System;
using System.Reactive.Linq;
using JetBrains.Application.DataContext;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Common.Util.ViewModel.Transforms
{
  /// <summary>Maps the visible data range onto a screen width.</summary>
  public interface IViewport
  {
    double ScreenWidth { get; set; }
    double VisibleStart { get; }
    double VisibleEnd { get; }
    void SetVisibleRange(double start, double end);
    double DataToScreen(double data);
    double ScreenToData(double screen);
    event EventHandler Changed;
  }

  public static class ViewportExtensions
  {
    /// <summary>The viewport now and after each of its changes.</summary>
    public static IDataProvider<IViewport> ToDataProvider(this IViewport viewport)
    {
      var changes = Observable.FromEventPattern(h => viewport.Changed += h, h => viewport.Changed -= h);
      return new ObservableDataProvider<IViewport>(changes.Select(_ => viewport).StartWith(viewport));
    }
  }

  public interface IViewportZoomer
  {
    /// <summary>Shows 1/<paramref name="factor"/> of the visible range: zooms in for a factor over 1, out under 1.</summary>
    void Zoom(double factor);
  }

  public class ViewportZoomer : IViewportZoomer
  {
    private readonly IViewport myViewport;
    private readonly double? myDataPoint;

    /// <param name="dataPoint">The data point that stays where it is; the middle of the visible range when null.</param>
    public ViewportZoomer(IViewport viewport, double? dataPoint)
    {
      myViewport = viewport;
      myDataPoint = dataPoint;
    }

    public void Zoom(double factor)
    {
      var start = myViewport.VisibleStart;
      var end = myViewport.VisibleEnd;
      var anchor = myDataPoint ?? (start + end) / 2;
      myViewport.SetVisibleRange(anchor - (anchor - start) / factor, anchor + (end - anchor) / factor);
    }
  }

  public static class ViewportDataConstants
  {
    public static readonly DataConstant<IViewportZoomer> Zoomer = new DataConstant<IViewportZoomer>();
  }
}
