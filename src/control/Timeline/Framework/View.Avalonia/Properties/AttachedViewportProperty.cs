/*
 * Attached properties that connect a control to an IViewport. Viewport and
 * ViewportHorizontalOffset inherit down the visual tree, so descendants see an ancestor's values.
 * A control flagged as a zoomer provider answers data-rule requests with a ViewportZoomer anchored
 * at the screen point in the data context. A control flagged as a screen-width provider pushes its
 * measured width into the viewport when the flag is set, when its Viewport changes and whenever
 * its Bounds change.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using JetBrains.Annotations;
using JetBrains.Application.DataContext;
using JetBrains.Common.Util.ViewModel.Transforms;
using JetBrains.UI.Avalonia;
using JetBrains.UI.Avalonia.DataRules;
using JetBrains.UI.Avalonia.Utils;
using JetBrains.Util;
using JetBrains.Util.Media;
using JetBrains.Util.NetFX.Interop;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Properties
{
  public static class AttachedViewportProperty
  {
    /// <summary>
    /// Subscribes to each property's change stream once per type, so setting a flag in XAML is
    /// enough to start the matching behaviour.
    /// </summary>
    static AttachedViewportProperty()
    {
      IsViewportZoomerProviderProperty.Changed.Subscribe(OnIsViewportZoomerProviderChanged);
      ViewportProperty.Changed.Subscribe(OnViewportUpdate);
      IsViewportScreenWidthProviderProperty.Changed.Subscribe(OnIsViewportScreenWidthProviderChanged);
    }

    [UsedImplicitly]
    public static void SetViewportHorizontalOffset(Control element, double value)
    {
      element.SetValue(ViewportHorizontalOffsetProperty, value);
    }

    [UsedImplicitly]
    public static double GetViewportHorizontalOffset(Control element)
    {
      return element.GetValue(ViewportHorizontalOffsetProperty);
    }

    private static void OnIsViewportZoomerProviderChanged(AvaloniaPropertyChangedEventArgs<bool> args)
    {
      if (args.Sender is not Control avaloniaObject)
        return;
      // The rule builds its zoomer from the sender at request time, so it always uses that
      // control's current Viewport and offset.
      GetDataRulesEventArgs.GetDataRulesEventHandler eventHandler = (sender, dataRulesEventArgs) =>
      {
        dataRulesEventArgs.DataRules.AddRule(
          "Provide Viewport Zoomer", ViewportDataConstants.Zoomer, context => BuildZoomer(context, sender as Control));
      };

      if (args.NewValue.Value)
      {
        avaloniaObject.AddHandler(GetDataRulesEventArgs.GetDataRulesEvent, eventHandler);
      }
      else
      {
        avaloniaObject.RemoveHandler(GetDataRulesEventArgs.GetDataRulesEvent, eventHandler);
      }
    }

    [CanBeNull]
    private static IViewportZoomer BuildZoomer(IDataContext context, Control uiElement)
    {
      // With no Viewport on the control there is nothing to zoom, and the rule yields null.
      var viewport = GetViewport(uiElement);
      if (viewport == null)
        return null;
      var point = context.GetData(ApplicationDataConstants.ScreenPoint);
      // Without a screen point, the zoomer is created with no anchor data point.
      if (point == null)
        return new ViewportZoomer(viewport, null);
      var wpfPoint = point.Value.ToWinFormsPoint().ToAvalonPoint96();
      // The converted point is truncated to whole pixels before mapping into client coordinates.
      var screenPoint = uiElement.PointToClient(new PixelPoint((int)wpfPoint.X, (int)wpfPoint.Y));
      // The horizontal offset is removed before converting to data space, e.g. client X 150 with
      // offset 50 gives ScreenToData(100).
      var dataPoint = viewport.ScreenToData(screenPoint.X - GetViewportHorizontalOffset(uiElement));
      return new ViewportZoomer(viewport, dataPoint);
    }


    [UsedImplicitly]
    public static void SetIsViewportZoomerProvider(Control element, bool value)
    {
      element.SetValue(IsViewportZoomerProviderProperty, value);
    }

    [UsedImplicitly]
    public static bool GetIsViewportZoomerProvider(Control element)
    {
      return element.GetValue(IsViewportZoomerProviderProperty);
    }

    private static void OnViewportUpdate(AvaloniaPropertyChangedEventArgs<IViewport> args)
    {
      // Viewport changes only resync width on controls that are screen-width providers.
      if (!IsViewportProvider(args.Sender))
        return;
      if (args.Sender is not Control uiElement)
        return;
      UpdateViewportScreenWidth(uiElement);
    }

    private static bool IsViewportProvider(AvaloniaObject dependencyObject)
    {
      return dependencyObject.GetValue(IsViewportScreenWidthProviderProperty);
    }

    public static void SetViewport(Control element, IViewport value)
    {
      element.SetValue(ViewportProperty, value);
    }

    public static IViewport GetViewport(Control element)
    {
      return element.GetValue(ViewportProperty);
    }


    private static void OnIsViewportScreenWidthProviderChanged(AvaloniaPropertyChangedEventArgs<bool> args)
    {
      if (args.Sender is not Control uiElement)
        return;
      if (args.NewValue.Value)
      {
        UpdateViewportScreenWidth(uiElement);
        // Syncs immediately so the viewport is correct before the first Bounds change arrives.
        uiElement.PropertyChanged += OnSizeChanged;
      }
      else
      {
        // Removing the static method group matches the handler added earlier, so the subscription
        // is detached.
        uiElement.PropertyChanged -= OnSizeChanged;
      }
    }

    private static void OnSizeChanged(object sender, [NotNull] AvaloniaPropertyChangedEventArgs args)
    {
      // PropertyChanged fires for every property; only Bounds changes can change the width.
      if (args.Property != Visual.BoundsProperty || sender is not Control uiElement)
        return;
      UpdateViewportScreenWidth(uiElement);
    }

    private static void UpdateViewportScreenWidth(Control element)
    {
      var viewport = GetViewport(element);
      if (viewport == null)
        return;
      var actualWidth = viewport.ScreenWidth;
      var measuredWidth = element.Bounds.Width;
      // Skips the write when the widths differ by 1e-5 or less, e.g. 300 vs 300.000001, so
      // repeated Bounds notifications do not reassign an unchanged width.
      if (!(Math.Abs(actualWidth - measuredWidth) > 1.0E-05))
        return;
      // The stored width comes from GetScreenSize on the bounds, not the raw Bounds width used in
      // the comparison.
      viewport.ScreenWidth = element.GetScreenSize(element.Bounds.Size).Width;
    }

    [UsedImplicitly]
    public static void SetIsViewportScreenWidthProvider(Control element, bool value)
    {
      element.SetValue(IsViewportScreenWidthProviderProperty, value);
    }

    [UsedImplicitly]
    public static bool GetIsViewportScreenWidthProvider(Control element)
    {
      return element.GetValue(IsViewportScreenWidthProviderProperty);
    }

    #region Attached Properties

    /// <summary>
    /// Registered with inheritance, so a container can set the offset once for all its descendants.
    /// </summary>
    public static readonly AttachedProperty<double> ViewportHorizontalOffsetProperty =
      AvaloniaProperty.RegisterAttached<Control, double>(
        "ViewportHorizontalOffset", typeof(AttachedViewportProperty), 0d, true);

    public static readonly AttachedProperty<bool> IsViewportZoomerProviderProperty =
      AvaloniaProperty.RegisterAttached<Control, bool>(
        "IsViewportZoomerProvider", typeof(AttachedViewportProperty));

    /// <summary>
    /// Also inherited, letting child controls read the viewport set on an ancestor through
    /// GetViewport.
    /// </summary>
    public static readonly AttachedProperty<IViewport> ViewportProperty =
      AvaloniaProperty.RegisterAttached<Control, IViewport>("Viewport", typeof(AttachedViewportProperty),
        null, true
#pragma warning disable CS8625
      );
#pragma warning restore CS8625

    public static readonly AttachedProperty<bool> IsViewportScreenWidthProviderProperty =
      AvaloniaProperty.RegisterAttached<Control, bool>("IsViewportScreenWidthProvider", typeof(AttachedViewportProperty));

    #endregion
  }
}
