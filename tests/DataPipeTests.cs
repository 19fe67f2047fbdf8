/*
 * Tests of the data pipes: the proxy, Combine and the activity-gated Subscribe, each recording
 * what a listener gets.
 */
using System;
using System.Collections.Generic;
using JetBrains.Common.Util.DataPipes;
using Xunit;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class DataPipeTests
{
  [Fact]
  public void ProxyFollowsItsSourceAndGivesDefaultForANullSource()
  {
    var (source, values) = (new TestProvider<int>(5), new List<int>());
    var proxy = DataProviders.CreateProxy<int>(true);
    proxy.Subscribe(values.Add);
    proxy.Source = source;
    source.Value.OnNext(6);
    proxy.Source = null;
    source.Value.OnNext(7);
    // 0 from the proxy's initial default, 5 and 6 from the source, 0 on a null source; 7 is never
    // seen once the old source's subscription is disposed.
    Assert.Equal(new[] { 0, 5, 6, 0 }, values);
  }

  [Fact]
  public void CombineFiresWithBothLatestValuesWhenEitherChanges()
  {
    var (first, second, sums) = (new TestProvider<int>(1), new TestProvider<int>(10), new List<int>());
    first.Combine(second, (a, b) => a + b).Subscribe(sums.Add);
    first.Value.OnNext(2);
    second.Value.OnNext(20);
    // 1+10, then 2+10, then 2+20.
    Assert.Equal(new[] { 11, 12, 22 }, sums);
  }

  [Fact]
  public void SubscribeDeliversWhileActiveAndTheLatestValueOnBecomingActive()
  {
    var (values, active, delivered) = (new TestProvider<int>(1), new TestProvider<bool>(false), new List<int>());
    values.Subscribe(active, delivered.Add);
    values.Value.OnNext(2);
    active.Value.OnNext(true);
    values.Value.OnNext(3);
    active.Value.OnNext(false);
    values.Value.OnNext(4);
    // 1 and 2 arrive while inactive; activation delivers only the latest, 2, and 4 is dropped
    // after deactivation.
    Assert.Equal(new[] { 2, 3 }, delivered);
  }
}
