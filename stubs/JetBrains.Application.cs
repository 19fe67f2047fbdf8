// Stand-in for the JetBrains Platform's JetBrains.Application: component and zone declarations (read by the
// shell, declarative here) and the data context through which the shell hands data to actions.
using System;
using JetBrains.Application.Parts;
using JetBrains.Util.Media;

namespace JetBrains.Application
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ShellComponentAttribute : Attribute
  {
    // the shell reads how to instantiate the component; nothing here does
    public ShellComponentAttribute(Instantiation instantiation)
    {
    }
  }
}

namespace JetBrains.Application.Parts
{
  public enum Instantiation
  {
    DemandAnyThreadSafe
  }
}

namespace JetBrains.Application.BuildScript.Application.Zones
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ZoneMarkerAttribute : Attribute
  {
  }

  public interface IRequire<TZone>
  {
  }

  public interface IAvaloniaUIEnvZone
  {
  }
}

namespace JetBrains.Application.DataContext
{
  /// <summary>The key of a piece of data of type <typeparamref name="T"/> in a data context.</summary>
  public sealed class DataConstant<T>
  {
  }

  public interface IDataContext
  {
    T GetData<T>(DataConstant<T> constant);
  }

  public static class ApplicationDataConstants
  {
    /// <summary>The point on the screen, in pixels, that an action was called at.</summary>
    public static readonly DataConstant<JetScreenPoint?> ScreenPoint = new DataConstant<JetScreenPoint?>();
  }
}
