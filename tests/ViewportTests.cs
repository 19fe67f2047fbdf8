/*
 * Checks the zoomer that an element marked as a zoomer provider hands out through a data-rules
 * request. The zoomer scales the attached viewport about the data under a given screen point, or
 * about the viewport centre when no point is given, and none is given once the viewport is
 * cleared.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using JetBrains.Application.DataContext;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Properties;
using JetBrains.Common.Util.ViewModel.Transforms;
using JetBrains.UI.Avalonia.DataRules;
using JetBrains.Util.Media;
using Xunit;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class ViewportTests
{
  private static IViewportZoomer RequestZoomer(Control element, DataRuleSet given)
  {
    // Raising the event lets the element add its zoomer to the given set, which is then read back.
    element.RaiseEvent(new GetDataRulesEventArgs(given));
    return given.GetData(ViewportDataConstants.Zoomer);
  }

  [AvaloniaFact]
  public void ZoomerProviderAnswersWithAZoomerAnchoredUnderTheScreenPoint()
  {
    var viewport = new TestViewport(0, 100) { ScreenWidth = 100 };
    var element = new Border { Width = 100, HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Left };
    AttachedViewportProperty.SetViewport(element, viewport);
    AttachedViewportProperty.SetViewportHorizontalOffset(element, 20);
    AttachedViewportProperty.SetIsViewportZoomerProvider(element, true);
    var window = new Window { Width = 200, Height = 100, Content = element };
    window.Show();

    // Window x 80 is element x 80, less offset 20 is viewport x 60, which is data 60. Zoom 2
    // halves the width to 50 and keeps 60 at sixty percent, giving 30 to 80.
    var pointer = window.PointToScreen(new Point(80, 10));
    RequestZoomer(element, new DataRuleSet().With(ApplicationDataConstants.ScreenPoint, new JetScreenPoint(pointer.X, pointer.Y))).Zoom(2);
    Assert.Equal((30.0, 80.0), (viewport.VisibleStart, viewport.VisibleEnd));

    // Without a point, centre data 55 stays put while the width doubles to 100, giving 5 to 105.
    RequestZoomer(element, new DataRuleSet()).Zoom(0.5);
    Assert.Equal((5.0, 105.0), (viewport.VisibleStart, viewport.VisibleEnd));

    AttachedViewportProperty.SetViewport(element, null);
    Assert.Null(RequestZoomer(element, new DataRuleSet()));
  }
}
