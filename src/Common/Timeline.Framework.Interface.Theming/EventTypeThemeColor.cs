namespace JetBrains.Common.Timeline.Framework.Interface.Theming
{
  /// <summary>The theme colour of an event type: a theme holds its brush under <see cref="BrushKey"/>.</summary>
  public sealed class EventTypeThemeColor
  {
    private EventTypeThemeColor(string brushKey)
    {
      BrushKey = brushKey;
    }

    public string BrushKey { get; }

    /// <summary>The colour of <paramref name="eventType"/> with <paramref name="modifier"/>; its key reads "Event{type}.{modifier}.Brush".</summary>
    public static EventTypeThemeColor Resolve(int eventType, int modifier)
    {
      return new EventTypeThemeColor($"Event{eventType}.{modifier}.Brush");
    }
  }
}
