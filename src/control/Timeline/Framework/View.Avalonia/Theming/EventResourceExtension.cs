/*
 * Markup extension that looks up a theme resource keyed by an event type and colour modifier taken
 * from a bound value. The bound value and the application's theme variant are declared as the
 * inputs the result depends on; GetValue turns the bound value into an EventTypeWithModifier and
 * uses it directly as the resource key in the target's current theme variant.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Core;
using JetBrains.Annotations;
using JetBrains.Common.Timeline.EventLog.Interface;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.UI.Avalonia.MarkupExtensions;
using JetBrains.Util;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Theming
{
  public class EventResourceExtension : MarkupExtensionBase
  {
    public EventResourceExtension()
    {
    }

    public EventResourceExtension(Binding binding)
      : this()
    {
      Binding = binding;
    }

    private EventTypeWithModifier Extract(object o)
    {
      // Descriptors, plain ints and KnownEventTypes take the extension's Modifier; an
      // EventTypeWithModifier keeps its own modifier. A boxed enum does not match the int case,
      // hence the separate KnownEventTypes case.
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

    /// <summary>
    /// Lists the application theme variant as an input, so the resource is looked up for the active
    /// theme.
    /// </summary>
    protected override IEnumerable<AvaloniaProperty> AffectingProperties
    {
      get { yield return global::Avalonia.Application.ActualThemeVariantProperty; }
    }

    protected override IEnumerable<IBinding> AffectingBindings
    {
      get
      {
        yield return Binding;
      }
    }

    protected override object GetValue(AvaloniaObject targetObject, Type targetPropertyType, IDictionary<object, object> affectingValues)
    {
      // Non-styled targets cannot search resources, so they get null.
      if (!(targetObject is StyledElement styledElement))
        return null;
      var eventTypeWithModifier = Extract(affectingValues[Binding]);
      // The -1 sentinel from Extract, which also covers a null bound value, produces null instead
      // of a lookup.
      if (eventTypeWithModifier.EventType == -1)
        return null;
      return styledElement.FindResource(styledElement.ActualThemeVariant, eventTypeWithModifier);
    }

    [UsedImplicitly]
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return base.ProvideValue(serviceProvider);
    }

    public Binding Binding { get; set; }
    public int Modifier { get; set; }
  }
}
