/*
 * Pairs a StringKeys key with a string value as a settable entry.
 */
using JetBrains.Common.Timeline.Framework.Interface;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Formatting
{
  public class StringEntry
  {
    public StringKeys Key { get; set; }
    public string Value { get; set; }
  }
}
