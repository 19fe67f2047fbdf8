using System;

namespace JetBrains.Common.Timeline.Framework.Interface
{
  /// <summary>Keys of the strings that the timeline shows; their texts come from an <see cref="IStringPresentationMap"/>.</summary>
  public enum StringKeys
  {
  }

  public interface IStringPresentationMap
  {
    string ToString(StringKeys key);
  }

  /// <summary>A label to show at a position along an axis.</summary>
  public class PositionedFormattableContent
  {
    public PositionedFormattableContent(IFormattable content, double position, bool centered)
    {
      Content = content;
      Position = position;
      Centered = centered;
    }

    public IFormattable Content { get; }
    public double Position { get; }
    public bool Centered { get; }
  }

  /// <summary>An event type with a colour modifier; it keys the event's resources.</summary>
  public readonly struct EventTypeWithModifier
  {
    public EventTypeWithModifier(int eventType, int colorModifier)
    {
      EventType = eventType;
      ColorModifier = colorModifier;
    }

    public int EventType { get; }
    public int ColorModifier { get; }
  }

  public interface ITimelineFrameworkZone
  {
  }
}
