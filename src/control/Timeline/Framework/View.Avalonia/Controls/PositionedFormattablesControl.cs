/*
 * Lays out formatted labels along one axis and draws them. MeasureOverride does the work: it
 * formats each Source item with FormatProvider and the inherited font settings, computes each
 * position from Orientation, Position, Centered and Offset, caches the results in myContent, and
 * requests a redraw. Render only replays that cache. The desired size is the largest label extent
 * across the axis, with zero along it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Layout;
using Avalonia.Media;
using JetBrains.Common.Timeline.Framework.Interface;

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Controls;

public class PositionedFormattablesControl : Control
{
  /// <summary>
  /// Rebuilt on every measure; Render draws exactly what the last measure stored.
  /// </summary>
  private readonly IList<PositionedText> myContent = new List<PositionedText>();
  
  public static readonly StyledProperty<IEnumerable<PositionedFormattableContent>> SourceProperty =
    AvaloniaProperty.Register<PositionedFormattablesControl, IEnumerable<PositionedFormattableContent>>(nameof(Source));

  public static readonly StyledProperty<Orientation> OrientationProperty =
    AvaloniaProperty.Register<PositionedFormattablesControl, Orientation>(nameof(Orientation));

  public static readonly StyledProperty<double> OffsetProperty =
    AvaloniaProperty.Register<PositionedFormattablesControl, double>(nameof(Offset));

  public static readonly StyledProperty<IFormatProvider> FormatProviderProperty =
    AvaloniaProperty.Register<PositionedFormattablesControl, IFormatProvider>(nameof(FormatProvider));

  public static readonly StyledProperty<IBrush> ForegroundProperty =
    AvaloniaProperty.Register<PositionedFormattablesControl, IBrush>(nameof(Foreground), Brushes.Black);
  
  public IEnumerable<PositionedFormattableContent> Source
  {
    get => GetValue(SourceProperty);
    set => SetValue(SourceProperty, value);
  }

  public Orientation Orientation
  {
    get => GetValue(OrientationProperty);
    set => SetValue(OrientationProperty, value);
  }

  public double Offset
  {
    get => GetValue(OffsetProperty);
    set => SetValue(OffsetProperty, value);
  }

  public IFormatProvider FormatProvider
  {
    get => GetValue(FormatProviderProperty);
    set => SetValue(FormatProviderProperty, value);
  }
  
  public IBrush Foreground
  {
    get => GetValue(ForegroundProperty);
    set => SetValue(ForegroundProperty, value);
  }
  
  static PositionedFormattablesControl()
  {
    // These properties change either the text or the positions, so they rerun MeasureOverride,
    // which rebuilds the cache.
    AffectsMeasure<PositionedFormattablesControl>(SourceProperty, OrientationProperty, OffsetProperty, ForegroundProperty);
  }

  public override void Render(DrawingContext drawingContext)
  {
    foreach (var text in myContent)
      drawingContext.DrawText(text.Text, text.Position);
  }

  protected override Size MeasureOverride(Size availableSize)
  {
    var defaultFontFamily= GetValue(TextElement.FontFamilyProperty);
    var defaultFontStyle = GetValue(TextElement.FontStyleProperty);
    var defaultFontWeight = GetValue(TextElement.FontWeightProperty);
    var defaultSize = GetValue(TextElement.FontSizeProperty);
    
    // Clearing first stops labels from an earlier measure from lingering when Source shrinks or
    // becomes null.
    myContent.Clear();
    var maxSize = 0.0;
    
    if (Source != null)
    {
      foreach (var positionedContent in Source)
      {
        var content = positionedContent.Content;
        // The format string is null, so only FormatProvider shapes the text. Labels are always
        // laid out left to right.
        var text = new FormattedText(content.ToString(null, FormatProvider), 
          System.Globalization.CultureInfo.CurrentUICulture, 
          FlowDirection.LeftToRight, 
          new Typeface(defaultFontFamily, defaultFontStyle, defaultFontWeight, FontStretch.Normal),
          defaultSize, 
          Foreground);
      
        Point position;
        if (Orientation == Orientation.Horizontal)
        {
          var width = text.Width;
          maxSize = Math.Max(maxSize, text.Height);
          // Horizontal: Position is the x coordinate. For Position 100, width 40, Centered and
          // Offset 5, the label starts at 100 - 20 + 5 = 85.
          var textX = positionedContent.Position;
          if (positionedContent.Centered)
            textX -= width / 2.0;
          textX += Offset;
          position = new Point(textX, 0);
        }
        else
        {
          var height = text.Height;
          maxSize = Math.Max(maxSize, text.Width);
          // Vertical: Position counts up from the bottom. With available height 200, Position 50,
          // text height 12 and Centered, the top is at 200 - 50 - 6 = 144 before Offset is added.
          var textY = availableSize.Height - positionedContent.Position;
          if (positionedContent.Centered)
            textY -= height / 2.0;
          textY += Offset;
          position = new Point(0, textY);
        }

        myContent.Add(new PositionedText(text, position));
      }
    }
    
    // Positions may have changed while the size did not, so a redraw is requested explicitly.
    InvalidateVisual();

    // Only the thickness across the axis is requested; the length along it is left to the parent.
    return Orientation == Orientation.Horizontal
      ? new Size(0, maxSize)
      : new Size(maxSize, 0);
  }

  /// <summary>
  /// Pairs a formatted label with its top-left drawing point.
  /// </summary>
  private readonly struct PositionedText
  {
    public readonly FormattedText Text;
    public readonly Point Position;

    public PositionedText(FormattedText text, Point position)
    {
      Text = text;
      Position = position;
    }
  }
}
