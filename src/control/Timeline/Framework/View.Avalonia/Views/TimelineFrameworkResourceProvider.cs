/*
 * Shell component that exposes this assembly's Elements.xaml resource dictionary to the
 * application and contributes no styles or data templates. Resources is expression-bodied, so each
 * read loads the dictionary again.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Markup.Xaml;
using Avalonia.Styling;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.UI.Avalonia.OldResources;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Views
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class TimelineFrameworkResourceProvider : IXamlResourceProvider
  {
    public IResourceDictionary Resources => (IResourceDictionary)AvaloniaXamlLoader.Load(new Uri("avares://JetBrains.Common.Timeline.Framework.View.Avalonia/Src/Views/Elements.xaml"));

    [SuppressMessage("ReSharper", "ReturnTypeCanBeNotNull", Justification = "We do not want to force styles but Avalonia wants us to do it")]
    public Styles Styles => null;

    [SuppressMessage("ReSharper", "ReturnTypeCanBeNotNull", Justification = "We do not want to force styles but Avalonia wants us to do it")]
    public DataTemplates DataTemplates => null;
  }
}
