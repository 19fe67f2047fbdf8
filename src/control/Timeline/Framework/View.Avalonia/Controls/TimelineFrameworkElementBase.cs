/*
 * Base for timeline elements. It ties activation to visibility and copies each new bounds size
 * into ActualWidth and ActualHeight, so other code can bind to them.
 */
using Avalonia;
using Avalonia.Data;
using JetBrains.Common.UI.Avalonia.Controls;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Controls;

public class TimelineFrameworkElementBase : ActivateableFrameworkElement
{
  public static readonly StyledProperty<double> ActualWidthProperty =
    AvaloniaProperty.Register<TimelineFrameworkElementBase, double>(nameof(ActualWidth));

  public static readonly StyledProperty<double> ActualHeightProperty =
    AvaloniaProperty.Register<TimelineFrameworkElementBase, double>(nameof(ActualHeight));

  public double ActualWidth
  {
    get => GetValue(ActualWidthProperty);
    private set => SetValue(ActualWidthProperty, value);
  }

  public double ActualHeight
  {
    get => GetValue(ActualHeightProperty);
    private set => SetValue(ActualHeightProperty, value);
  }
  
  public TimelineFrameworkElementBase()
  {
    // Binds IsActive to this element's own IsVisible, so hiding the element deactivates it.
    Bind(IsActiveProperty, new Binding(nameof(IsVisible)) {Source = this});
  }

  protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
  {
    base.OnPropertyChanged(change);
    // Only bounds changes update the size properties; their setters are private, so this is their
    // only writer.
    if(change.Property != BoundsProperty)
      return;
    ActualWidth = Bounds.Width;
    ActualHeight = Bounds.Height;
  }
}
