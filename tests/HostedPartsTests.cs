/*
 * Checks that the line chart template and the default theme are supplied both by the resource
 * provider and by the application's XAML declarations. The second test also shows the template in
 * a window. It checks that the chart control built from it takes the view model's provider and
 * viewport and the theme's fill brush, and that the viewport's screen width ends up equal to the
 * window width.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.VisualTree;
using JetBrains.Common.Timeline.Framework.Interface.Charts;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Controls.Charts;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Views;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Xaml;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Transforms;
using JetBrains.UI.Avalonia.Xaml;
using Xunit;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class HostedPartsTests
{
  /// <summary>
  /// The default theme must hold a brush under this key, and the built chart's Fill must be that
  /// same instance.
  /// </summary>
  private const string FillKey = "TimelineFramework.LineChart.Fill";

  private class LineChart : ILineChartViewModel
  {
    /// <summary>
    /// A provider holding the default chart data and a viewport over data 0 to 10; the test only
    /// compares their identity, not their contents.
    /// </summary>
    public IDataProvider<PointsChartViewData> DataProvider { get; } = new TestProvider<PointsChartViewData>(default);
    public IViewport Viewport { get; } = new TestViewport(0, 10);
  }

  [AvaloniaFact]
  public void ResourceProviderLoadsTheChartTemplateAndTheDefaultTheme()
  {
    var resources = new TimelineFrameworkResourceProvider().Resources;
    Assert.True(resources.TryGetResource(typeof(ILineChartViewModel), null, out var template) && template is IDataTemplate);
    Assert.True(resources.TryGetResource(FillKey, null, out var fill) && fill is IBrush);
  }

  [AvaloniaFact]
  public void ApplicationXamlDeclaresTheShellTheChartTemplateAndTheDefaultTheme()
  {
    var application = new TimelineFrameworkApplication();
    Assert.IsType<ShellApplication>(Assert.Single(application.Dependencies));
    var theme = Assert.Single(application.Themes);
    Assert.Equal("Default", theme.Theme);
    var include = Assert.Single(application.DataTemplates);
    Assert.Equal(typeof(ILineChartViewModel), include.Key);

    var model = new LineChart();
    // The template is fetched from the loaded dictionary by the key the include declares, so the
    // window builds the chart for the model set as its content.
    var window = new Window { Content = model, DataTemplates = { (IDataTemplate)include.Loaded[include.Key] } };
    window.Resources.MergedDictionaries.Add(theme.Loaded);
    window.Show();
    var chart = window.GetVisualDescendants().OfType<PointsChartControl>().Single();
    Assert.Equal((model.DataProvider, model.Viewport), (chart.SourceProvider, chart.Viewport));
    Assert.Same(theme.Loaded[FillKey], chart.Fill);
    // After the window is shown and laid out, the test expects the chart to have written the
    // window width into the viewport.
    Assert.Equal(window.Bounds.Width, model.Viewport.ScreenWidth);
  }
}
