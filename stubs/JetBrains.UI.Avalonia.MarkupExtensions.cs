// Stand-in for the JetBrains Platform's converter and markup extension bases (JetBrains.UI.Avalonia).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Avalonia;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;

namespace JetBrains.UI.Avalonia.Converters
{
  /// <summary>A one-way converter that XAML can name as a markup extension.</summary>
  public abstract class ValueConverterBase : MarkupExtension, IValueConverter
  {
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    protected abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return Convert(value, targetType, parameter, culture);
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return BindingOperations.DoNothing;
    }
  }
}

namespace JetBrains.UI.Avalonia.MarkupExtensions
{
  /// <summary>
  /// A markup extension whose value is computed by <see cref="GetValue"/> from the values of its affecting bindings
  /// and of the target's affecting properties, and computed again when any of them changes.
  /// </summary>
  public abstract class MarkupExtensionBase : MarkupExtension
  {
    protected abstract IEnumerable<AvaloniaProperty> AffectingProperties { get; }

    protected abstract IEnumerable<IBinding> AffectingBindings { get; }

    protected abstract object GetValue(AvaloniaObject targetObject, Type targetPropertyType, IDictionary<object, object> affectingValues);

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      var target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
      var targetObject = target.TargetObject as AvaloniaObject;
      var targetPropertyType = (target.TargetProperty as AvaloniaProperty)?.PropertyType ?? typeof(object);
      var keys = AffectingBindings.Cast<object>().Concat(AffectingProperties).ToList();
      var bindings = AffectingBindings.Concat(AffectingProperties.Select(p => targetObject.GetObservable(p).ToBinding()));
      return new MultiBinding
      {
        Bindings = bindings.ToList(),
        Converter = new FuncMultiValueConverter<object, object>(values =>
          GetValue(targetObject, targetPropertyType, keys.Zip(values, (k, v) => (k, v)).ToDictionary(p => p.k, p => p.v)))
      };
    }
  }
}
