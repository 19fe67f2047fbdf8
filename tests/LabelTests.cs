/*
 * Renders PositionedFormattablesControl alone in a 200-pixel window and finds the bounding box of
 * its dark ink to check label placement. Horizontal labels dock to the top and must be centred on
 * position plus Offset. Vertical labels dock to the left and must sit at a position counted up
 * from the bottom edge.
 */
using System;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Layout;
using JetBrains.Common.Timeline.Framework.Interface;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Controls;
using Xunit;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class LabelTests
{
  private const int Size = 200;

  /// <summary>The left, top, right and bottom of the dark pixels that the labels draw.</summary>
  private static (int, int, int, int) ShowInk(Control labels)
  {
    // LastChildFill is off, so the labels keep their measured size across the docked axis and
    // their Bounds can be compared with the ink.
    var window = new Window { Width = Size, Height = Size, Content = new DockPanel { LastChildFill = false, Children = { labels } } };
    DockPanel.SetDock(labels, labels is PositionedFormattablesControl { Orientation: Orientation.Vertical } ? Dock.Left : Dock.Top);
    window.Show();
    var pixels = TestApplication.Pixels(window.CaptureRenderedFrame());
    // The box starts inverted, so a frame with no ink returns (200, 200, -1, -1).
    var (left, top, right, bottom) = (Size, Size, -1, -1);
    for (var y = 0; y < Size; y++)
    for (var x = 0; x < Size; x++)
    {
      // Each pixel has four bytes, R first and alpha at +3. Pixels that are mostly transparent or
      // have red above 128 count as background, so only dark, opaque ink widens the box.
      var at = (y * Size + x) * 4;
      if (pixels[at + 3] < 128 || pixels[at] > 128)
        continue;
      (left, top, right, bottom) = (Math.Min(left, x), Math.Min(top, y), Math.Max(right, x), Math.Max(bottom, y));
    }
    return (left, top, right, bottom);
  }

  [AvaloniaFact]
  public void HorizontalLabelsAreCentredOnTheirPositionsShiftedByOffset()
  {
    var labels = new PositionedFormattablesControl { Offset = 10, Source = new[] { new PositionedFormattableContent(888, 100, true) } };
    var (left, top, right, bottom) = ShowInk(labels);
    // Position 100 plus Offset 10 puts the label centre at x 110, with two pixels of slack either
    // side.
    Assert.InRange((left + right) / 2.0, 108, 112);
    Assert.InRange(top, 0, bottom);
    Assert.InRange(labels.Bounds.Height, bottom + 1, 2 * (bottom + 1));
    Assert.Equal(Size, labels.Bounds.Width);
  }

  [AvaloniaFact]
  public void VerticalLabelsAreMeasuredFromTheBottom()
  {
    var labels = new PositionedFormattablesControl { Orientation = Orientation.Vertical, Source = new[] { new PositionedFormattableContent(888, 50, false) } };
    var (left, top, right, _) = ShowInk(labels);
    // Position 50 from the bottom is y 150 in a 200-high window, and the ink top may fall up to 6
    // pixels lower.
    Assert.InRange(top, Size - 50, Size - 50 + 6);
    Assert.InRange(left, 0, 3);
    Assert.InRange(labels.Bounds.Width, right + 1, right + 4);
    Assert.Equal(Size, labels.Bounds.Height);
  }
}
