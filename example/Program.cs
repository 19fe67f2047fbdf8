// The host's part, which the JetBrains shell does in the product: start the application, load the library's
// resources, data templates and theme, show a line chart, and zoom it with the mouse wheel through the data rules.
using System;
using System.Linq;
using System.Reactive.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Themes.Simple;
using Avalonia.VisualTree;
using JetBrains.Application.DataContext;
using JetBrains.Common.Timeline.Framework.Interface.Charts;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Views;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Xaml;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Transforms;
using JetBrains.UI.Avalonia.DataRules;
using JetBrains.Util.Media;
using Point = System.Windows.Point;

namespace TimelineFrameworkExample;

public static class Program
{
  [STAThread]
  public static void Main(string[] args) =>
    AppBuilder.Configure<ExampleApplication>().UsePlatformDetect().StartWithClassicDesktopLifetime(args);
}

public class ExampleApplication : Application
{
  public override void Initialize()
  {
    Styles.Add(new SimpleTheme());
    Resources.MergedDictionaries.Add(new TimelineFrameworkResourceProvider().Resources);
    var timelineApplication = new TimelineFrameworkApplication();
    foreach (var theme in timelineApplication.Themes.Where(t => t.Theme == "Default"))
      Resources.MergedDictionaries.Add(theme.Loaded);
    foreach (var include in timelineApplication.DataTemplates)
      DataTemplates.Add((IDataTemplate)include.Loaded[include.Key]);
  }

  public override void OnFrameworkInitializationCompleted()
  {
    var window = new Window { Title = "Timeline framework: line chart (wheel to zoom)", Width = 800, Height = 300, Content = new LineChart() };
    window.AddHandler(InputElement.PointerWheelChangedEvent, OnWheel);
    ((IClassicDesktopStyleApplicationLifetime)ApplicationLifetime).MainWindow = window;
    base.OnFrameworkInitializationCompleted();
  }

  // the shell's zoom action: ask the element under the pointer (the deepest whose area holds it: the chart draws no
  // background, so Avalonia's hit test finds it only where it has drawn) for a zoomer at the pointer's screen point
  private static void OnWheel(object sender, PointerWheelEventArgs e)
  {
    var window = (Window)sender;
    var position = e.GetPosition(window);
    var element = window.GetVisualDescendants().OfType<Control>().LastOrDefault(c => c.GetTransformedBounds()?.Contains(position) == true);
    if (element == null)
      return;
    var pointer = window.PointToScreen(position);
    var rules = new DataRuleSet().With(ApplicationDataConstants.ScreenPoint, new JetScreenPoint(pointer.X, pointer.Y));
    element.RaiseEvent(new GetDataRulesEventArgs(rules));
    rules.GetData(ViewportDataConstants.Zoomer)?.Zoom(e.Delta.Y > 0 ? 1.25 : 0.8);
  }
}

/// <summary>A chart of a few hundred points over a viewport that shows them all.</summary>
public class LineChart : ILineChartViewModel, IDataProvider<PointsChartViewData>
{
  private readonly PointsChartViewData myData = new(100,
    Enumerable.Range(0, 400).Select(x => new Point(x, 50 + 30 * Math.Sin(x / 20.0) + 15 * Math.Sin(x / 3.0))).ToList());

  public IDataProvider<PointsChartViewData> DataProvider => this;
  public IViewport Viewport { get; } = new Viewport(0, 400);
  public IDisposable Subscribe(IObserver<PointsChartViewData> observer) => Observable.Return(myData).Subscribe(observer);
}

/// <summary>The visible data range spread over the screen width.</summary>
public class Viewport : IViewport
{
  private double myScreenWidth;

  public Viewport(double start, double end)
  {
    (VisibleStart, VisibleEnd) = (start, end);
  }

  public double ScreenWidth
  {
    get => myScreenWidth;
    set
    {
      myScreenWidth = value;
      Changed?.Invoke(this, EventArgs.Empty);
    }
  }

  public double VisibleStart { get; private set; }
  public double VisibleEnd { get; private set; }

  public void SetVisibleRange(double start, double end)
  {
    (VisibleStart, VisibleEnd) = (start, end);
    Changed?.Invoke(this, EventArgs.Empty);
  }

  public double DataToScreen(double data) => (data - VisibleStart) / (VisibleEnd - VisibleStart) * ScreenWidth;
  public double ScreenToData(double screen) => VisibleStart + screen / ScreenWidth * (VisibleEnd - VisibleStart);
  public event EventHandler Changed;
}
