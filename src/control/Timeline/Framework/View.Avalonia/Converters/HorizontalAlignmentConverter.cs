/*
 * Maps the timeline's own horizontal alignment enum to Avalonia's layout enum for bindings.
 * Non-enum inputs and values outside the four named cases come back unchanged.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using JetBrains.Common.Timeline.Framework.Interface.Wrappers;
using JetBrains.UI.Avalonia.Converters;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Converters;

public class HorizontalAlignmentConverter: ValueConverterBase
{
  protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
  {
    // Inputs such as null, or values of other types, skip the mapping.
    if (value is not HorizontalAlignment timelineHorizontalAlignment)
      return value;
    
    return timelineHorizontalAlignment switch
    {
      HorizontalAlignment.Right => global::Avalonia.Layout.HorizontalAlignment.Right,
      HorizontalAlignment.Center => global::Avalonia.Layout.HorizontalAlignment.Center,
      HorizontalAlignment.Left => global::Avalonia.Layout.HorizontalAlignment.Left,
      HorizontalAlignment.Stretch => global::Avalonia.Layout.HorizontalAlignment.Stretch,
      _ => value
    };
  }

  /// <summary>
  /// Overrides only to delegate to the base implementation.
  /// </summary>
  [UsedImplicitly]
  public override object ProvideValue(IServiceProvider serviceProvider)
  {
   return base.ProvideValue(serviceProvider);
  }
}
