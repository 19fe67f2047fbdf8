/*
 * Turns an EventValue into display text in the style chosen at construction, then appends a space
 * and the unit suffix. Any other value is returned unchanged.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using JetBrains.Common.Timeline.Framework.Interface.EventJournal;
using JetBrains.Common.Util.Units;
using JetBrains.UI.Avalonia.Converters;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Converters;

[UsedImplicitly]
public class EventValueConverter : ValueConverterBase
{
  private readonly EventValuePresentation myPresentation;
  private readonly string myUnit;

  public EventValueConverter(EventValuePresentation presentation, string suffix)
  {
    myPresentation = presentation;
    myUnit = suffix;
  }

  public EventValueConverter(EventValuePresentation presentation)
    : this(presentation, string.Empty) {
  }

  protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
  {
    if (!(value is EventValue eventValue))
      return value;
    string str;
    switch (myPresentation)
    {
      case EventValuePresentation.MemoryAmount:
        // Memory amounts go through FormatByteSize and are printed with two decimals in the
        // binding's culture.
        str = FormatUtils.FormatByteSize(eventValue.ToInt64()).ToString("N2", culture);
        break;
      case EventValuePresentation.Percent:
        str = eventValue.ToInt64().ToString() + "%";
        break;
      default:
        str = eventValue.ToInt32().ToString();
        break;
    }
    
    // The space is added even when the suffix is empty, so Percent 42 with no unit gives "42% ".
    return str + " " + myUnit;
  }
}
