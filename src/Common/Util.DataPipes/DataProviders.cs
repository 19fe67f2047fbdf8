using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace JetBrains.Common.Util.DataPipes
{
  /// <summary>A value that can be listened to: a listener gets the current value, then each change.</summary>
  public interface IDataProvider<out T> : IObservable<T>
  {
  }

  public interface ISetProvider<T>
  {
    IDataProvider<T> Source { set; }
  }

  /// <summary>A provider that follows the provider set as its source.</summary>
  public interface IDataProxy<T> : IDataProvider<T>, ISetProvider<T>
  {
  }

  public static class DataProviders
  {
    /// <summary>A proxy; with <paramref name="defaultOnNullSource"/>, a null source gives <c>default(T)</c>.</summary>
    public static IDataProxy<T> CreateProxy<T>(bool defaultOnNullSource)
    {
      return new DataProxy<T>(defaultOnNullSource);
    }

    /// <summary>Combines the latest values of both providers when either of them changes.</summary>
    public static IDataProvider<TResult> Combine<T1, T2, TResult>(this IDataProvider<T1> first, IDataProvider<T2> second, Func<T1, T2, TResult> combine)
    {
      return new ObservableDataProvider<TResult>(first.CombineLatest(second, combine));
    }

    /// <summary>Delivers the values while <paramref name="active"/> is true; on becoming active, the latest value.</summary>
    public static IDisposable Subscribe<T>(this IDataProvider<T> provider, IDataProvider<bool> active, Action<T> action)
    {
      return active.DistinctUntilChanged()
        .CombineLatest(provider, (isActive, value) => (isActive, value))
        .Where(pair => pair.isActive)
        .Subscribe(pair => action(pair.value));
    }

    private sealed class DataProxy<T> : IDataProxy<T>
    {
      private readonly bool myDefaultOnNullSource;
      private readonly ISubject<T> myValue;
      private IDisposable mySourceSubscription;

      public DataProxy(bool defaultOnNullSource)
      {
        myDefaultOnNullSource = defaultOnNullSource;
        myValue = defaultOnNullSource ? new BehaviorSubject<T>(default) : new ReplaySubject<T>(1);
      }

      public IDataProvider<T> Source
      {
        set
        {
          mySourceSubscription?.Dispose();
          mySourceSubscription = value?.Subscribe(myValue.OnNext);
          if (value == null && myDefaultOnNullSource)
            myValue.OnNext(default);
        }
      }

      public IDisposable Subscribe(IObserver<T> observer) => myValue.Subscribe(observer);
    }
  }

  internal sealed class ObservableDataProvider<T> : IDataProvider<T>
  {
    private readonly IObservable<T> myValues;

    public ObservableDataProvider(IObservable<T> values)
    {
      myValues = values;
    }

    public IDisposable Subscribe(IObserver<T> observer) => myValues.Subscribe(observer);
  }
}
