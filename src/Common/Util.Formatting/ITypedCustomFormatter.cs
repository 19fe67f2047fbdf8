using System;

namespace JetBrains.Common.Util.Formatting
{
  /// <summary>A formatter for the values of one type.</summary>
  public interface ITypedCustomFormatter : ICustomFormatter
  {
    Type FormattableType { get; }
  }
}
