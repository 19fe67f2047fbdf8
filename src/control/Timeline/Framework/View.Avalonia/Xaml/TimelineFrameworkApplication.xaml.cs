using Avalonia.Markup.Xaml;
using JetBrains.UI.Avalonia.Xaml;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Xaml
{
  /// <summary>
  /// Application class whose constructor loads its paired XAML into itself.
  /// </summary>
  public class TimelineFrameworkApplication : ApplicationXaml
  {
    public TimelineFrameworkApplication()
    {
      AvaloniaXamlLoader.Load(this);
    }
  }
}
