/*
 * Compares StringKeys values with == and hashes each by its integer value; Instance creates one
 * shared comparer on first access and returns it afterwards.
 */
using System.Collections.Generic;
using JetBrains.Common.Timeline.Framework.Interface;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Formatting
{
  public class StringKeysEqualityComparer : IEqualityComparer<StringKeys>
  {
    private static StringKeysEqualityComparer ourInstance;

    public bool Equals(StringKeys x, StringKeys y)
    {
      return x == y;
    }

    public int GetHashCode(StringKeys obj)
    {
      return (int)obj;
    }

    public static StringKeysEqualityComparer Instance => ourInstance ?? (ourInstance = new StringKeysEqualityComparer());
  }
}
