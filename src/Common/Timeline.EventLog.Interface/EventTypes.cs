namespace JetBrains.Common.Timeline.EventLog.Interface
{
  /// <summary>
  /// ID is the event type id by which the theming extensions look up colors and resources.
  /// </summary>
  public interface IEventTypeDescriptor
  {
    int ID { get; }
  }

  /// <summary>Ids of the event types that the profiler knows.</summary>
  public enum KnownEventTypes
  {
  }
}
