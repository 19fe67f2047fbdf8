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
    public ShellComponentAttribute(Instantiation instantiation)
    {
      Instantiation = instantiation;
    }

    public Instantiation Instantiation { get; }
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
  public class DataConstant<T>
  {
    public DataConstant(string name)
    {
      Name = name;
    }

    public string Name { get; }
  }

  public interface IDataContext
  {
    T GetData<T>(DataConstant<T> constant);
  }

  public static class ApplicationDataConstants
  {
    /// <summary>The point on the screen, in pixels, that an action was called at.</summary>
    public static readonly DataConstant<JetScreenPoint?> ScreenPoint = new DataConstant<JetScreenPoint?>(nameof(ScreenPoint));
  }
}
