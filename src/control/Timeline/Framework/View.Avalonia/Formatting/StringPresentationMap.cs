/*
 * Collects key-to-text entries from markup content. EndInit turns them into a dictionary keyed
 * with StringKeysEqualityComparer, and ToString looks keys up in it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Avalonia.Metadata;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Util;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Formatting;

public class StringPresentationMap: IStringPresentationMap, ISupportInitialize
{
  public void BeginInit()
  {
  }

  public void EndInit()
  {
      if (myMap != null)
        return;

      // Built only once, so later EndInit calls keep the first dictionary. Duplicate keys in Items
      // make ToDictionary throw.
      myMap = Items.ToDictionary(l => l.Key, l => l.Value, StringKeysEqualityComparer.Instance);
  }

  public string ToString(StringKeys key)
  {
    return myMap.GetValueSafe(key);
  }

  [Content]
  public Collection<StringEntry> Items { get; } = new();

  private IDictionary<StringKeys, string> myMap;
}
