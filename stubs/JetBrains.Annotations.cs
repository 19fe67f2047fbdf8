// Stand-in for the JetBrains.Annotations package: the code-analysis attributes that the library names.
using System;

namespace JetBrains.Annotations
{
  [AttributeUsage(AttributeTargets.All)]
  public sealed class UsedImplicitlyAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class CanBeNullAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class NotNullAttribute : Attribute
  {
  }
}
