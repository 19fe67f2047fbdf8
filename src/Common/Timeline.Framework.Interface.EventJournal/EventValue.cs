namespace JetBrains.Common.Timeline.Framework.Interface.EventJournal
{
  /// <summary>How an event's value reads; the default is a plain number.</summary>
  public enum EventValuePresentation
  {
    MemoryAmount = 1,
    Percent = 2
  }

  public readonly struct EventValue
  {
    private readonly long myValue;

    public EventValue(long value)
    {
      myValue = value;
    }

    public long ToInt64() => myValue;

    public int ToInt32() => (int)myValue;
  }
}
