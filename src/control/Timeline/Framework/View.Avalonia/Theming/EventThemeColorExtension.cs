/*
 * Markup extension that resolves an event type's theme colour into a Color, IBrush or IPen
 * depending on the target property's declared type. A bound value is normalised to an event type
 * plus modifier, as in the resource variant, then passed to the theming extension methods on the
 * target element. Pens are built from the themed brush with the configured Thickness.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Core;
using Avalonia.Media;
using JetBrains.Annotations;
using JetBrains.Common.Timeline.EventLog.Interface;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Common.UI.Avalonia.Theming;
using JetBrains.UI.Avalonia.MarkupExtensions;
using JetBrains.Util;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Theming
{
  public class EventThemeColorExtension : MarkupExtensionBase
  {
    public EventThemeColorExtension()
    {
      // Pens default to a thickness of 1 unless Thickness is set in XAML.
      Thickness = 1;
    }

    public EventThemeColorExtension(Binding binding)
      : this()
    {
      Binding = binding;
    }

    /// <summary>
    /// An EventTypeWithModifier keeps its own modifier; other recognised inputs use Modifier.
    /// Anything else, including null, maps to event type -1.
    /// </summary>
    private EventTypeWithModifier Extract(object o)
    {
      int eventType;
      int modifier;
      switch (o)
      {
        case IEventTypeDescriptor descriptor:
          eventType = descriptor.ID;
          modifier = Modifier;
          break;
        case EventTypeWithModifier etwm:
          eventType = etwm.EventType;
          modifier = etwm.ColorModifier;
          break;
        case int number:
          eventType = number;
          modifier = Modifier;
          break;
        case KnownEventTypes knownTypes:
          eventType = (int)knownTypes;
          modifier = Modifier;
          break;
        default:
          // In case we have no event type return the invalid type (colors for this type should not exist)
          return new EventTypeWithModifier(-1, 0);
      }

      return new EventTypeWithModifier(eventType, modifier);
    }

    protected override IEnumerable<AvaloniaProperty> AffectingProperties
    {
      get
      {
        yield return global::Avalonia.Application.ActualThemeVariantProperty;
      }
    }

    protected override IEnumerable<IBinding> AffectingBindings
    {
      get
      {
        yield return Binding;
      }
    }

    /// <summary>
    /// Dispatch compares the declared property type exactly, so a property typed as Brush or
    /// ISolidColorBrush rather than IBrush gets null.
    /// </summary>
    protected override object GetValue(AvaloniaObject targetObject, Type targetPropertyType, IDictionary<object, object> affectingValues)
    {
      if (targetObject is not StyledElement styledElement)
        return null;
      var eventTypeWithModifier = Extract(affectingValues[Binding]);
      if (eventTypeWithModifier.EventType == -1)
        return null;
      if (targetPropertyType == typeof(IBrush))
        return CreateBrush(eventTypeWithModifier, styledElement);
      if (targetPropertyType == typeof(Color))
        return CreateColor(eventTypeWithModifier, styledElement);
      if (targetPropertyType == typeof(IPen))
        return CreatePen(eventTypeWithModifier, styledElement);
      return null;
    }

    private static object CreateColor(EventTypeWithModifier e, StyledElement targetObject)
    {
      // No fallback colour is passed, so the result depends solely on what the theme defines for
      // this event type.
      return targetObject.GetColorForCurrentTheme(e.EventType, e.ColorModifier);
    }

    private object CreatePen(EventTypeWithModifier e, StyledElement targetObject)
    {
      var brush = targetObject.TryGetBrushForCurrentTheme(e.EventType, e.ColorModifier);
      // A missing brush yields null rather than a pen with no brush.
      if (brush == null)
        return null;
      return new Pen(brush, Thickness);
    }

    private static object CreateBrush(EventTypeWithModifier e, StyledElement targetObject)
    {
      return targetObject.TryGetBrushForCurrentTheme(e.EventType, e.ColorModifier);
    }

    [UsedImplicitly]
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return base.ProvideValue(serviceProvider);
    }

    public double Thickness { get; set; }
    public Binding Binding { get; set; }
    public int Modifier { get; set; }
  }
}
