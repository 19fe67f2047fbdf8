/*
 * Checks that a format provider loaded from XAML maps a StringKeys value to its text and gives
 * null for an unmapped key. It also checks that the bound text block shows the mapped text for a
 * key and plain number text for a double such as 5.5.
 */
using System;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Formatting;
using Xunit;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class FormattingTests
{
  [AvaloniaFact]
  public void FormatProviderDeclaredInXamlShowsStringKeysThroughItsMap()
  {
    var view = TestApplication.LoadXaml<UserControl>("Formatting.axaml");
    var provider = (FormatProvider)view.Resources["Provider"];
    var formatter = (ICustomFormatter)provider.GetFormat(typeof(StringKeys));
    Assert.Equal("Allocations", formatter.Format(null, (StringKeys)1, provider));
    // Key 2 has no entry, so the formatter gives null rather than any fallback text.
    Assert.Null(formatter.Format(null, (StringKeys)2, provider));

    var text = (TextBlock)view.Content;
    view.DataContext = (StringKeys)1;
    Assert.Equal("Allocations", text.Text);
    view.DataContext = 5.5;
    Assert.Equal("5.5", text.Text);
  }
}
