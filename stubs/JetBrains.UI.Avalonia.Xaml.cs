// Stand-in for the JetBrains Platform's application XAML (JetBrains.UI.Avalonia.Xaml, .OldResources): what a
// component declares for the shell to apply. The shell that applies it is not rebuilt; the example does its part.
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Styling;

namespace JetBrains.UI.Avalonia.Xaml
{
  public class ApplicationXaml
  {
    public List<ApplicationXaml> Dependencies { get; } = new();
    public List<DataTemplateResourceInclude> DataTemplates { get; } = new();
    public List<ThemeInclude> Themes { get; } = new();
  }

  /// <summary>The shell's own application XAML, on which components depend.</summary>
  public class ShellApplication : ApplicationXaml
  {
  }

  /// <summary>A resource dictionary whose entry under <see cref="Key"/> is a data template.</summary>
  public class DataTemplateResourceInclude : ResourceInclude
  {
    public DataTemplateResourceInclude(IServiceProvider serviceProvider)
      : base(serviceProvider)
    {
    }

    public object Key { get; set; }
  }

  /// <summary>A resource dictionary for the theme named <see cref="Theme"/>.</summary>
  public class ThemeInclude : ResourceInclude
  {
    public ThemeInclude(IServiceProvider serviceProvider)
      : base(serviceProvider)
    {
    }

    public string Theme { get; set; }
  }
}

namespace JetBrains.UI.Avalonia.OldResources
{
  public interface IXamlResourceProvider
  {
    IResourceDictionary Resources { get; }
    Styles Styles { get; }
    DataTemplates DataTemplates { get; }
  }
}
