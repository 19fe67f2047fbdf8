/*
 * Tests that the event value converter formats memory amounts, percents and plain numbers with a
 * suffix and passes other values through, and that timeline alignments convert to Avalonia's by
 * member name.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using JetBrains.Common.Timeline.Framework.Interface.EventJournal;
using JetBrains.Common.Timeline.Framework.Interface.Wrappers;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Converters;
using Xunit;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class ConverterTests
{
  /// <summary>
  /// The invariant culture keeps the decimal point a dot, as in "1.50 MB".
  /// </summary>
  private static object Convert(IValueConverter converter, object value) =>
    converter.Convert(value, typeof(string), null, CultureInfo.InvariantCulture);

  [Fact]
  public void EventValueShowsAsMemoryAmountPercentOrNumberWithItsSuffix()
  {
    // 1572864 bytes is 1.5 × 1024 × 1024, so it reads 1.50 MB.
    Assert.Equal("1.50 MB heap", Convert(new EventValueConverter(EventValuePresentation.MemoryAmount, "heap"), new EventValue(1572864)));
    Assert.Equal("42% cpu", Convert(new EventValueConverter(EventValuePresentation.Percent, "cpu"), new EventValue(42)));
    Assert.Equal("7 calls", Convert(new EventValueConverter(default, "calls"), new EventValue(7)));
    // A non-EventValue input comes back unchanged.
    Assert.Equal("text", Convert(new EventValueConverter(EventValuePresentation.Percent), "text"));
  }

  [Fact]
  public void TimelineAlignmentsMapToAvaloniaAlignments()
  {
    // Each member must equal the Avalonia member of the same name.
    foreach (var alignment in Enum.GetValues<HorizontalAlignment>())
      Assert.Equal(Enum.Parse<global::Avalonia.Layout.HorizontalAlignment>(alignment.ToString()), Convert(new HorizontalAlignmentConverter(), alignment));
    foreach (var alignment in Enum.GetValues<VertAlignment>())
      Assert.Equal(Enum.Parse<global::Avalonia.Layout.VerticalAlignment>(alignment.ToString()), Convert(new VerticalAlignmentConverter(), alignment));
  }
}
