/*
 * Zone marker declaring that this assembly requires both the Avalonia UI environment zone and the
 * timeline framework zone.
 */
using JetBrains.Annotations;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Timeline.Framework.Interface;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IAvaloniaUIEnvZone>, IRequire<ITimelineFrameworkZone>
  {
  }
}
