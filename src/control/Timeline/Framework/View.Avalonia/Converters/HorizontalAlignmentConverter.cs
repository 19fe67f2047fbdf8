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
    if (value is not HorizontalAlignment timelineHorizontalAlignment)
      return value;
    
    return timelineHorizontalAlignment switch
    {
      JetBrains.Common.Timeline.Framework.Interface.Wrappers.HorizontalAlignment.Right => global::Avalonia.Layout.HorizontalAlignment.Right,
      JetBrains.Common.Timeline.Framework.Interface.Wrappers.HorizontalAlignment.Center => global::Avalonia.Layout.HorizontalAlignment.Center,
      JetBrains.Common.Timeline.Framework.Interface.Wrappers.HorizontalAlignment.Left => global::Avalonia.Layout.HorizontalAlignment.Left,
      JetBrains.Common.Timeline.Framework.Interface.Wrappers.HorizontalAlignment.Stretch => global::Avalonia.Layout.HorizontalAlignment.Stretch,
      _ => value
    };
  }

  [UsedImplicitly]
  public override object ProvideValue(IServiceProvider serviceProvider)
  {
   return base.ProvideValue(serviceProvider);
  }
}
