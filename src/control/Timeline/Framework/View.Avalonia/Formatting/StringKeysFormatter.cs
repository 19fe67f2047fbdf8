/*
 * Formats StringKeys values by looking them up in Map. The direct cast makes other argument types
 * throw, and a null Map gives null.
 */
using System;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Common.Util.Formatting;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Formatting;

public class StringKeysFormatter : ITypedCustomFormatter, ICustomFormatter
{
  public string Format(string format, object arg, IFormatProvider formatProvider)
  {
    return Map?.ToString((StringKeys)arg);
  }

  public Type FormattableType => typeof (StringKeys);

  public IStringPresentationMap Map { get; set; }
}
