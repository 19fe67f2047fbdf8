/*
 * Horizontal and vertical alignments whose member names match Avalonia's layout alignment names.
 */
namespace JetBrains.Common.Timeline.Framework.Interface.Wrappers
{
  public enum HorizontalAlignment
  {
    Left,
    Center,
    Right,
    Stretch
  }

  public enum VertAlignment
  {
    Top,
    Center,
    Bottom,
    Stretch
  }
}
