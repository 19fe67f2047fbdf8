// Stand-in for the JetBrains Platform's JetBrains.UI.Avalonia: point and size conversions, and the data rules
// through which the shell asks the element under the pointer for data (GetDataRulesEvent).
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using JetBrains.Application.DataContext;

namespace JetBrains.UI.Avalonia
{
  public static class PointConversions
  {
    /// <summary>A point in pixels as Avalonia units at 96 DPI, where a pixel is one unit.</summary>
    public static Point ToAvalonPoint96(this System.Drawing.Point point)
    {
      return new Point(point.X, point.Y);
    }
  }
}

namespace JetBrains.UI.Avalonia.Utils
{
  public static class VisualSizes
  {
    /// <summary>The size, given in the visual's own units, as it shows in its top level's units.</summary>
    public static Size GetScreenSize(this Visual visual, Size size)
    {
      var topLevel = TopLevel.GetTopLevel(visual);
      var transform = topLevel == null ? null : visual.TransformToVisual(topLevel);
      return transform is { } matrix ? new Size(size.Width * matrix.M11, size.Height * matrix.M22) : size;
    }
  }
}

namespace JetBrains.UI.Avalonia.DataRules
{
  /// <summary>Data that the shell hands in (such as the screen point) and the rules gathered from the elements.</summary>
  public class DataRuleSet : IDataContext
  {
    private readonly Dictionary<object, object> myValues = new();
    private readonly Dictionary<object, Func<IDataContext, object>> myRules = new();

    public DataRuleSet With<T>(DataConstant<T> constant, T value)
    {
      myValues[constant] = value;
      return this;
    }

    public void AddRule<T>(string name, DataConstant<T> constant, Func<IDataContext, T> rule)
    {
      myRules[constant] = context => rule(context);
    }

    public T GetData<T>(DataConstant<T> constant)
    {
      if (myValues.TryGetValue(constant, out var value))
        return (T)value;
      return myRules.TryGetValue(constant, out var rule) ? (T)rule(this) : default;
    }
  }

  public class GetDataRulesEventArgs : RoutedEventArgs
  {
    public delegate void GetDataRulesEventHandler(object sender, GetDataRulesEventArgs args);

    public static readonly RoutedEvent<GetDataRulesEventArgs> GetDataRulesEvent =
      RoutedEvent.Register<GetDataRulesEventArgs>("GetDataRules", RoutingStrategies.Bubble, typeof(GetDataRulesEventArgs));

    public GetDataRulesEventArgs(DataRuleSet dataRules)
      : base(GetDataRulesEvent)
    {
      DataRules = dataRules;
    }

    public DataRuleSet DataRules { get; }
  }
}
