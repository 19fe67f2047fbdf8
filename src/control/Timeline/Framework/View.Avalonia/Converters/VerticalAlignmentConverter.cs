/*
 * Maps the timeline VertAlignment enum to Avalonia's VerticalAlignment for bindings. Other inputs
 * and unnamed enum values pass through unchanged.
 */
using System;
using System.Globalization;
using Avalonia.Layout;
using JetBrains.Annotations;
using JetBrains.Common.Timeline.Framework.Interface.Wrappers;
using JetBrains.UI.Avalonia.Converters;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Converters;

public class VerticalAlignmentConverter : ValueConverterBase
{
  protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
  {
    if (value is not VertAlignment timelineVertAlignment)
      return value;
    
    return timelineVertAlignment switch
    {
      VertAlignment.Stretch => VerticalAlignment.Stretch,
      VertAlignment.Top => VerticalAlignment.Top,
      VertAlignment.Bottom => VerticalAlignment.Bottom,
      VertAlignment.Center => VerticalAlignment.Center,
      _ => value
    };
  }

  /// <summary>
  /// Delegates straight to the base implementation.
  /// </summary>
  [UsedImplicitly]
  public override object ProvideValue(IServiceProvider serviceProvider)
  {
    return base.ProvideValue(serviceProvider);
  }
}
