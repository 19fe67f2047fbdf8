using System.Reactive.Linq;
using System.Reactive.Subjects;
using Avalonia;
using Avalonia.Controls;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Common.UI.Avalonia.Controls
{
  /// <summary>A control that can be made inactive, so that it holds its updates until it is active again.</summary>
  public class ActivateableFrameworkElement : Control
  {
    public static readonly StyledProperty<bool> IsActiveProperty =
      AvaloniaProperty.Register<ActivateableFrameworkElement, bool>("IsActive", true);

    private readonly BehaviorSubject<bool> myIsAttached = new(false);

    public ActivateableFrameworkElement()
    {
      IsActiveAndLoadedProvider = new ObservableDataProvider<bool>(
        this.GetObservable(IsActiveProperty).CombineLatest(myIsAttached, (isActive, isAttached) => isActive && isAttached));
    }

    /// <summary>True while the control is active and in the visual tree.</summary>
    public IDataProvider<bool> IsActiveAndLoadedProvider { get; }

    protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
    {
      base.OnAttachedToVisualTree(e);
      myIsAttached.OnNext(true);
    }

    protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
    {
      base.OnDetachedFromVisualTree(e);
      myIsAttached.OnNext(false);
    }
  }
}
