/*
 * Formats bound values for XAML by picking an ITypedCustomFormatter keyed by each value's exact
 * runtime type. Formatters are supplied either through the params constructor or, in XAML, through
 * the Formatters content collection between BeginInit and EndInit; either path builds the private
 * type-to-formatter dictionary that GetFormat and Convert read. EndInit must run before lookups
 * when the parameterless constructor is used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Avalonia.Metadata;
using JetBrains.Annotations;
using JetBrains.Common.Util.Formatting;
using JetBrains.UI.Avalonia.Converters;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Formatting
{
  /// <summary>XAML markup extension that provides a <see cref="IFormatProvider"/> using <see cref="ITypedCustomFormatter"/> instances.</summary>
  public class FormatProvider : ValueConverterBase, IFormatProvider, ISupportInitialize
  {
    /// <summary>
    /// Filled by XAML content; its items only take effect once EndInit copies them into the lookup
    /// dictionary.
    /// </summary>
    [Content]
    public Collection<ITypedCustomFormatter> Formatters { get; set; }

    public object GetFormat(Type formatType)
    {
      if (!myFormatters.TryGetValue(formatType, out var formatter))
        return null;
      return formatter;
    }

    /// <summary>
    /// Starts each initialization with an empty collection, so XAML content replaces any earlier
    /// list rather than adding to it.
    /// </summary>
    public void BeginInit()
    {
      Formatters = new Collection<ITypedCustomFormatter>();
    }

    public FormatProvider()
    {
    }

    public FormatProvider([NotNull] params ITypedCustomFormatter[] formatters)
    {
      // ToDictionary throws ArgumentException if two formatters report the same FormattableType.
      myFormatters = formatters.ToDictionary(f => f.FormattableType);
    }

    public void EndInit()
    {
      // A null collection yields an empty dictionary, so every Convert call then returns its value
      // unchanged.
      myFormatters = Formatters?.ToDictionary(f => f.FormattableType) ?? new Dictionary<Type, ITypedCustomFormatter>();
    }

    protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
        return null;
      // Lookup matches the exact runtime type only, so a formatter registered for a base type or
      // interface is not used; unmatched values pass through as-is.
      if (!myFormatters.TryGetValue(value.GetType(), out var formatter))
        return value;
      // The converter parameter serves as the format string; a non-string parameter becomes null.
      return formatter.Format(parameter as string, value, this);
    }

    [UsedImplicitly]
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return base.ProvideValue(serviceProvider);
    }

    private IDictionary<Type, ITypedCustomFormatter> myFormatters;
  }
}
