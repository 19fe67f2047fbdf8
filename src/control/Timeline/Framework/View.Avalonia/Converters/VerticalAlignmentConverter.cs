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
     JetBrains.Common.Timeline.Framework.Interface.Wrappers.VertAlignment.Stretch => global::Avalonia.Layout.VerticalAlignment.Stretch,
     JetBrains.Common.Timeline.Framework.Interface.Wrappers.VertAlignment.Top => global::Avalonia.Layout.VerticalAlignment.Top,
     JetBrains.Common.Timeline.Framework.Interface.Wrappers.VertAlignment.Bottom => global::Avalonia.Layout.VerticalAlignment.Bottom,
     JetBrains.Common.Timeline.Framework.Interface.Wrappers.VertAlignment.Center => global::Avalonia.Layout.VerticalAlignment.Center,
      _ => value
    };
  }

  [UsedImplicitly]
  public override object ProvideValue(IServiceProvider serviceProvider)
  {
    return base.ProvideValue(serviceProvider);
  }
}
