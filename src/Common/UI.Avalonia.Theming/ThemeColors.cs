using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using JetBrains.Common.Timeline.Framework.Interface.Theming;

namespace JetBrains.Common.UI.Avalonia.Theming
{
  public static class ThemeColors
  {
    /// <summary>The colour of the brush that the element's current theme holds for <paramref name="themeColor"/>, else the fallback.</summary>
    public static Color GetColorForCurrentTheme(this StyledElement element, EventTypeThemeColor themeColor, Color? fallbackColor)
    {
      return element.FindResource(element.ActualThemeVariant, themeColor.BrushKey) is ISolidColorBrush brush ? brush.Color : fallbackColor ?? default;
    }
  }
}
