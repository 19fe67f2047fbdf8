/*
 * Resolves an event type and modifier to an EventTypeThemeColor and reads that entry from the
 * element's current theme variant. GetColorForCurrentTheme hands the resolved entry and an
 * optional fallback to the general theming overload; TryGetBrushForCurrentTheme looks up the
 * entry's BrushKey directly.
 */
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using JetBrains.Annotations;
using JetBrains.Common.Timeline.Framework.Interface.Theming;
using JetBrains.Common.UI.Avalonia.Theming;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Theming
{
  public static class FrameworkElementExtensionsForThemingEvents
  {
    public static Color GetColorForCurrentTheme(this StyledElement frameworkElement, int eventType, int modifier = 0, Color? fallbackColor = null)
    {
      var eventTypeThemeColor = EventTypeThemeColor.Resolve(eventType, modifier);
      return frameworkElement.GetColorForCurrentTheme(eventTypeThemeColor, fallbackColor);
    }

    [SuppressMessage("ReSharper", "ReturnTypeCanBeNotNull", Justification = "This wrapper function should mimic the behavior of the UI function, which it does, it can just return null")]
    [CanBeNull]
    public static Brush TryGetBrushForCurrentTheme(this StyledElement frameworkElement, int eventType, int modifier = 0)
    {
      var eventTypeThemeColor = EventTypeThemeColor.Resolve(eventType, modifier);
      // Returns null both when no resource exists and when the resource found is not a Brush.
      if (frameworkElement.FindResource(frameworkElement.ActualThemeVariant, eventTypeThemeColor.BrushKey) is not Brush brush)
        return null;
      return brush;
    }
  }
}
