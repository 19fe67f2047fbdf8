/*
 * Loads Theming.axaml and checks that event-keyed theme lookups take their values from the current
 * theme variant. The lookups cover a brush, a pen's colour and thickness, a plain colour and an
 * arbitrary resource keyed by event type and modifier. Each one must update when the scope
 * switches to Dark.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.Styling;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Controls.Charts;
using Xunit;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

/// <summary>A target for a colour.</summary>
public class ColorTarget : Control
{
  /// <summary>
  /// Registered as a styled property so XAML can bind a theme colour to it, which the test then
  /// reads back.
  /// </summary>
  public static readonly StyledProperty<Color> ColorProperty = AvaloniaProperty.Register<ColorTarget, Color>(nameof(Color));

  public Color Color
  {
    get => GetValue(ColorProperty);
    set => SetValue(ColorProperty, value);
  }
}

public class ThemingTests
{
  [AvaloniaFact]
  public void EventThemeColorGivesTheThemesBrushColourAndPenAndFollowsAThemeSwitch()
  {
    var view = TestApplication.LoadXaml<ThemeVariantScope>("Theming.axaml");
    var panel = (StackPanel)view.Child;
    var (border, chart, colorTarget) = ((Border)panel.Children[0], (PointsChartControl)panel.Children[1], (ColorTarget)panel.Children[2]);
    // With event type 5 as data, the light theme yields red throughout.
    view.DataContext = 5;

    Assert.Equal(Colors.Red, ((ISolidColorBrush)border.Background).Color);
    // The border's BorderBrush must stay null while its Background is set.
    Assert.Null(border.BorderBrush);
    Assert.Equal((Colors.Red, 3.0), (((ISolidColorBrush)chart.Stroke.Brush).Color, chart.Stroke.Thickness));
    Assert.Equal(Colors.Red, colorTarget.Color);

    view.RequestedThemeVariant = ThemeVariant.Dark;
    Assert.Equal(Colors.Blue, ((ISolidColorBrush)border.Background).Color);
    Assert.Equal(Colors.Blue, colorTarget.Color);

    // Type 6 with modifier 0 finds no brush, so Background clears to null instead of keeping blue.
    view.DataContext = new EventTypeWithModifier(6, 0);
    Assert.Null(border.Background);
  }

  [AvaloniaFact]
  public void EventResourceGivesTheResourceKeyedByTheEventTypeAndModifierAndFollowsAThemeSwitch()
  {
    var view = TestApplication.LoadXaml<ThemeVariantScope>("Theming.axaml");
    // The test adds entries to both variants after loading. The XAML's lookup for DataContext 5
    // must resolve to the key of type 5 and modifier 2.
    var themes = view.Resources.ThemeDictionaries;
    ((ResourceDictionary)themes[ThemeVariant.Light])[new EventTypeWithModifier(5, 2)] = "allocations";
    ((ResourceDictionary)themes[ThemeVariant.Dark])[new EventTypeWithModifier(5, 2)] = "dark allocations";
    var content = (ContentControl)((StackPanel)view.Child).Children[3];
    view.DataContext = 5;
    Assert.Equal("allocations", content.Content);

    view.RequestedThemeVariant = ThemeVariant.Dark;
    Assert.Equal("dark allocations", content.Content);
  }
}
